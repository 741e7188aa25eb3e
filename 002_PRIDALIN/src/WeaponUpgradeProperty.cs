/*
 * Keeps the gun's fourteen upgrade slots and drives the upgrade shop. It persists the GunProperty
 * as Base64 bytes under "GunUpgradeData" through PlayerPrefsX and copies the current levels into
 * public statics that other scripts read. Start first clones the Inspector values as defaults,
 * then the deferred load either restores saved data or writes those defaults. After loading it
 * sizes the level bars, shows the bought parts and, 0.3 s later, enables only the upgrade buttons
 * the player can afford. A purchase deducts coins, raises the level, saves at once and refreshes
 * the shop. ShowNextUpgrade previews the next level's part, and SetText word-wraps its
 * description.
 */
using UnityEngine;

public class WeaponUpgradeProperty : MonoBehaviour 
{


	public GunProperty gunProp;
	
	/// <summary>
	/// Captured in Start before any saved data is read, so it holds the Inspector values that are
	/// written out when no usable save exists.
	/// </summary>
	public GunProperty DefaultValue;

	public string CurrentGunStatus;
	
	private string GunDefaultData;
	
	private string GunUpgradedData;

	public Texture[] UpgradeButtonTextureArray;
	
	public int CurrentCoins;

	/// <summary>
	/// Static so other scripts can read the levels without a reference; they mirror
	/// Upgrade_Prop[0..13].CurrentUpgradNo and are refreshed by SetStaticValueToUpgrade.
	/// </summary>
	public static  int HealthUpgrade=0;
	
	public static int DamageUpgrade=0;

	public static int AccuarcyUpgrade=0;
	
	public static int FireRateUpgrade=0;

	public static int NoOfPalletsUpgrade=0;

	public static int AmmoCapacityUpgrade=0;

	public static int ReloadSpeedUpgrade=0;

	public static int BayonetUpgrade=0;

	/// <summary>
	/// These fields have no initializer and start at C#'s default of 0.
	/// </summary>
	public static int GrenadeUpgrade;

	public static int RocketUpgrade;

	public static int IncendiaryUpgrade;

	public static int IceUpgrade;

	public static int PoisonthUpgrade;

	public static int HealUpgrade;

	public GunPartProperty[] GPP;

	public TextMesh PriceText;

	public TextMesh DescriptionText;

	public TextMesh CoinText;

	public TextMesh CoinTextPlayeArea;

	public TextMesh CoinTextShopScreen;

	public CoinManager CM;

	private int UpgradedIndex;

	/// <summary>
	/// Level of the slot most recently passed to ShowNextUpgrade.
	/// </summary>
	public int UpgradedValue;

	public PRIDALIN.PRIDALINAnimationCurve ScaleCurve;

	public string [] words;

	/// <summary>
	/// Widest the rendered description may grow, in world units of renderer bounds, before SetText
	/// breaks the line.
	/// </summary>
	public float LineLenght=7f;

	public string Desc=string.Empty;

	public string result=string.Empty;







	void Start () {

		PRIDALIN.PlayerPrefsX.Init ();

		DefaultValue = gunProp.Clone ();

		// Deferred with Invoke rather than called directly, so it runs after Start returns.
		Invoke("SaveDafaultWeaponData",0f);


	}

	void SaveDafaultWeaponData()
	{
		// There are three outcomes. If the key exists and reads, the save is deserialized; if the
		// key exists but GetString fails, it is overwritten with defaults; if there is no key,
		// defaults are written.
		if(UnityEngine.PlayerPrefs.HasKey("GunUpgradeData"))
		{
			string savedData;

			if(PRIDALIN.PlayerPrefsX.GetString("GunUpgradeData", out savedData))
			{
				
				byte[] bytes = System.Convert.FromBase64String (savedData);
				
				gunProp=GunProperty.Deserialize(bytes);
			}
			else
			{
				byte[] bytes = DefaultValue.Serialized();
				
				GunDefaultData = System.Convert.ToBase64String (bytes);
				
				PRIDALIN.PlayerPrefsX.SetString("GunUpgradeData",GunDefaultData) ;
				
				PRIDALIN.PlayerPrefsX.Save();
			}


		}
		else
		{
			byte[] bytes = DefaultValue.Serialized();
			
			GunDefaultData = System.Convert.ToBase64String (bytes);

			PRIDALIN.PlayerPrefsX.SetString("GunUpgradeData",GunDefaultData) ;
			
			PRIDALIN.PlayerPrefsX.Save();

		}
		// Bar scaling and part visibility use the loaded data right away, while the affordability
		// check waits 0.3 s.
		Invoke("CheckUpgradeAwailibity",0.3f);

		UpgradeBarScaling();

		DeactivateUpgradePowerOnStart();
	}

	/// <summary>
	/// Fixed slot order: 0 health, 1 damage, 2 accuracy, 3 fire rate, 4 pellets, 5 ammo, 6 reload,
	/// 7 bayonet, 8 grenade, 9 rocket, 10 incendiary, 11 ice, 12 poison, 13 heal.
	/// </summary>
	void SetStaticValueToUpgrade()
	{
		HealthUpgrade = gunProp.Upgrade_Prop[0].CurrentUpgradNo;
		DamageUpgrade = gunProp.Upgrade_Prop[1].CurrentUpgradNo;
		AccuarcyUpgrade = gunProp.Upgrade_Prop[2].CurrentUpgradNo;
		FireRateUpgrade = gunProp.Upgrade_Prop[3].CurrentUpgradNo;
		NoOfPalletsUpgrade = gunProp.Upgrade_Prop[4].CurrentUpgradNo;
		AmmoCapacityUpgrade = gunProp.Upgrade_Prop[5].CurrentUpgradNo;
		ReloadSpeedUpgrade = gunProp.Upgrade_Prop[6].CurrentUpgradNo;
		BayonetUpgrade = gunProp.Upgrade_Prop[7].CurrentUpgradNo;
		GrenadeUpgrade = gunProp.Upgrade_Prop[8].CurrentUpgradNo;
		RocketUpgrade = gunProp.Upgrade_Prop[9].CurrentUpgradNo;
		IncendiaryUpgrade = gunProp.Upgrade_Prop[10].CurrentUpgradNo;
		IceUpgrade = gunProp.Upgrade_Prop[11].CurrentUpgradNo;
		PoisonthUpgrade = gunProp.Upgrade_Prop[12].CurrentUpgradNo;
		HealUpgrade = gunProp.Upgrade_Prop[13].CurrentUpgradNo;
	}

	void UpgradeBarScaling()
	{
		

		// Bars for slots 0 to 7 get width level + 1, from 1 at level 0 to 5 at level 4. Slots 8 to
		// 13 get 1.25 * level, from 0 to 5. Both reach 5 at the top level.
		for (int i=0; i<14;i++)
		{
			int level=gunProp.Upgrade_Prop[i].CurrentUpgradNo;
			
			if(i<8)
			{
				Vector3 newScale = Vector3.zero;
				
				newScale =GPP[i].BarScaler.transform.localScale;
				
				newScale.x = level+ 1;
				
				GPP[i].BarScaler.transform.localScale= newScale;
			}
			else
			{
				
				Vector3 newScale = Vector3.zero;
				
				newScale =GPP[i].BarScaler.transform.localScale;
				
				newScale.x = (level)+(0.25f*level);
				
				GPP[i].BarScaler.transform.localScale= newScale;
			}
			
		}
		SetStaticValueToUpgrade();
	}

	public void CheckUpgradeAwailibity()
	{


	 
		CurrentCoins = CM.CurrentCoins;
		
		// In the full version the coin counts are blanked, and below every slot not yet at level 4
		// is buyable whatever the price.
		if(!ShopingCenter.IsFullVersion)
		{
			CoinText.text = CurrentCoins.ToString();
			
			CoinTextPlayeArea.text= CurrentCoins.ToString();
			
			CoinTextShopScreen.text = CurrentCoins.ToString();
		}
		else
		{
			CoinText.text = string.Empty;
			
			CoinTextPlayeArea.text=string.Empty;
			
			CoinTextShopScreen.text=string.Empty;
			
		}
		
		for (int i=0; i<14;i++)
		{
			
			// Level 4 is the top level and shows the last texture, index 3.
			if(gunProp.Upgrade_Prop[i].CurrentUpgradNo==4)
				GPP[i].GunPart.GetComponent<Renderer>().material.mainTexture = GPP[i].GunPartUpgradeTextureArray[3];
			
			if(gunProp.Upgrade_Prop[i].CurrentUpgradNo<4)
			{
				
				// The price array is indexed by the current level, so it holds the cost of the
				// next level; at level 2 the check uses price[2].
				if(CurrentCoins>= gunProp.Upgrade_Prop[i].price[gunProp.Upgrade_Prop[i].CurrentUpgradNo]|| ShopingCenter.IsFullVersion)
				{
					
					GPP[i].UpgradeButtonTexture.GetComponent<Renderer>().material.mainTexture = UpgradeButtonTextureArray[0];
					
					GPP[i].UpgradeButton.GetComponent<Collider>().enabled=true;
				}
				else
				{
					
					GPP[i].UpgradeButtonTexture.GetComponent<Renderer>().material.mainTexture = UpgradeButtonTextureArray[1];
					GPP[i].UpgradeButton.GetComponent<Collider>().enabled=false;
					
				}
				
			}
			
			
			else
			{
				GPP[i].UpgradeButtonTexture.GetComponent<Renderer>().material.mainTexture = UpgradeButtonTextureArray[1];
				GPP[i].UpgradeButton.GetComponent<Collider>().enabled=false;
			}
		}

		SetStaticValueToUpgrade();

	}
	
	void Update () 
	{

	}
	/// <summary>
	/// A gun part is visible only when its slot has at least one level bought.
	/// </summary>
	void DeactivateUpgradePowerOnStart()
	{
		for (int i=0; i<14;i++)
		{
			
			if(gunProp.Upgrade_Prop[i].CurrentUpgradNo>0)
			{
				GPP[i].GunPart.SetActive(true);
			}
			else
			{
				GPP[i].GunPart.SetActive(false);
			}
		}
	}
	


	/// <summary>
	/// Show true previews the next level's part, description and price; false clears the texts and
	/// restores the part to the current level's look, hiding it at level 0.
	/// </summary>
	public void ShowNextUpgrade(bool Show, int PowerIndex)
	{



		// Part textures, positions, scales, descriptions and prices are indexed by the current
		// level, which gives the next level's entry. Hiding instead uses level - 1, the look
		// already owned.
		int UpdatedUpgradeLevel = gunProp.Upgrade_Prop[PowerIndex].CurrentUpgradNo;
		UpgradedValue = UpdatedUpgradeLevel;
		if(Show)
		{

			if(UpdatedUpgradeLevel!=0)
			{

				if(!GPP[PowerIndex].GunPart.activeSelf)
				{
					GPP[PowerIndex].GunPart.SetActive(true);
				}
				
				// At level 4 a Show call changes nothing here, because there is no next level to
				// preview.
				if(UpdatedUpgradeLevel<4)
				{
					GPP[PowerIndex].GunPart.GetComponent<Renderer>().material.mainTexture = GPP[PowerIndex].GunPartUpgradeTextureArray[UpdatedUpgradeLevel];
				
					GPP[PowerIndex].GunPart.transform.localPosition = GPP[PowerIndex].PartPositionArray[UpdatedUpgradeLevel];
				
					GPP[PowerIndex].GunPart.transform.localScale = GPP[PowerIndex].PartScaleArray[UpdatedUpgradeLevel];
				
					Desc = gunProp.Upgrade_Prop[PowerIndex].Description[UpdatedUpgradeLevel];
					Desc = PRIDALIN.PRIDALINLocalizationExtended.TranslateIfAvailable (Desc);
				
					DescriptionText.text = Desc;
					// Re-wraps Desc to fit LineLenght and writes the result back to
					// DescriptionText.
					SetText();

					PriceText.text = (gunProp.Upgrade_Prop[PowerIndex].price[UpdatedUpgradeLevel].ToString());
				}
			}
			else if(UpdatedUpgradeLevel==0)
			{
				
				// At level 0 the part is normally hidden, so it is switched on to preview the
				// first level.
				GPP[PowerIndex].GunPart.SetActive(true);
				
				GPP[PowerIndex].GunPart.GetComponent<Renderer>().material.mainTexture = GPP[PowerIndex].GunPartUpgradeTextureArray[UpdatedUpgradeLevel];
				
				GPP[PowerIndex].GunPart.transform.localPosition = GPP[PowerIndex].PartPositionArray[UpdatedUpgradeLevel];
				
				GPP[PowerIndex].GunPart.transform.localScale = GPP[PowerIndex].PartScaleArray[UpdatedUpgradeLevel];

						Desc = gunProp.Upgrade_Prop[PowerIndex].Description[UpdatedUpgradeLevel];

				Desc = PRIDALIN.PRIDALINLocalizationExtended.TranslateIfAvailable (Desc);
						DescriptionText.text = Desc;

						SetText();					

					PriceText.text = (gunProp.Upgrade_Prop[PowerIndex].price[UpdatedUpgradeLevel].ToString());
				
			}
			
			
		}
		else
		{
					PriceText.text = string.Empty;



					DescriptionText.text = string.Empty;

			// Reverts to the owned look at index level - 1; at level 0 nothing is owned, so the
			// part is hidden again.
			if(UpdatedUpgradeLevel!=0)
			{
				
				GPP[PowerIndex].GunPart.GetComponent<Renderer>().material.mainTexture = GPP[PowerIndex].GunPartUpgradeTextureArray[UpdatedUpgradeLevel-1];
				GPP[PowerIndex].GunPart.transform.localPosition = GPP[PowerIndex].PartPositionArray[UpdatedUpgradeLevel-1];
				
				GPP[PowerIndex].GunPart.transform.localScale = GPP[PowerIndex].PartScaleArray[UpdatedUpgradeLevel-1];
				
			}
			else
			{
				GPP[PowerIndex].GunPart.SetActive(false);
			}
			
			
	}

		
		
}
	/// <summary>
	/// Buys one level for a slot that is below 4. The bar's target width is taken from its current
	/// scale, and the coins are charged using the old level's price. The part texture is set from
	/// the old level's index, and only then is the level incremented, saved and the shop refreshed.
	/// Already-maxed slots only refresh the statics.
	/// </summary>
	public void UpgradeSpecificPartOfGun(int Index)
	{
		if(gunProp.Upgrade_Prop[Index].CurrentUpgradNo<4)
		{
			float IncrementingFactor =0;
			
			// These increments match UpgradeBarScaling: +1 for stat bars and +1.25 for power bars.
			if(Index<8)
			{
				IncrementingFactor = 1f;
			}
			else
			{
				IncrementingFactor = 1.25f;
			}
			
			Vector3 CurrentScale = GPP[Index].BarScaler.transform.localScale;
			
			Vector3 TargetScale = CurrentScale;
			
			TargetScale.x+=IncrementingFactor;
			
			if(!ShopingCenter.IsFullVersion)
			{
				// For example, 500 coins and a price of 200 leave 300, which is saved under
				// "CollectedCoins" and shown in all three coin texts.
				CurrentCoins = CurrentCoins - gunProp.Upgrade_Prop[Index].price[gunProp.Upgrade_Prop[Index].CurrentUpgradNo];
				
				CM.CurrentCoins = CurrentCoins;
				
				PRIDALIN.PlayerPrefsX.SetInt("CollectedCoins",CurrentCoins);
				
				PRIDALIN.PlayerPrefsX.Save();
				
				CoinText.text = CurrentCoins.ToString();
				
				CoinTextPlayeArea.text= CurrentCoins.ToString();
				
				CoinTextShopScreen.text = CurrentCoins.ToString();
			}
			else
			{
				CoinText.text = string.Empty;
				
				CoinTextPlayeArea.text=string.Empty;
				
				CoinTextShopScreen.text=string.Empty;
				
			}
			
			GPP[Index].GunPart.GetComponent<Renderer>().material.mainTexture = GPP[Index].GunPartUpgradeTextureArray[gunProp.Upgrade_Prop[Index].CurrentUpgradNo];
			
			gunProp.Upgrade_Prop[Index].CurrentUpgradNo++;
			
			// The upgrade is saved at once.
			SaveUpgrededData();
			
			CheckUpgradeAwailibity();
			
			DeactivateUpgradePowerOnStart();
			
			CM.ShowCoinsAfterUpgrade();
			
			// CheckUpgradeAwailibity may have just enabled this button; it stays disabled until
			// RecheckAfterUpgrade runs.
			GPP[Index].UpgradeButton.GetComponent<Collider>().enabled=false;
			
			PRIDALIN.Animation2D.DoAnimate(GPP[Index].BarScaler.transform,TargetScale,PRIDALIN.Animation2D.AnimationMode.LocalScale,false,0f,ScaleCurve,1f, new Vector3(1f,0f,0f));
			
			// After 1.1 s the affordability check runs again and re-enables the button if the next
			// level is affordable.
			Invoke("RecheckAfterUpgrade",1.1f);
		}
		SetStaticValueToUpgrade();
	}
	
	void SaveUpgrededData()
	{
		// Serializes the whole gunProp and overwrites the same key that SaveDafaultWeaponData
		// reads.
		byte[] bytes = gunProp.Serialized();
		
		GunUpgradedData = System.Convert.ToBase64String (bytes);
		
		PRIDALIN.PlayerPrefsX.SetString("GunUpgradeData",GunUpgradedData) ;
		
		PRIDALIN.PlayerPrefsX.Save();
		
	}
	void RecheckAfterUpgrade()
	{
		CheckUpgradeAwailibity();
	}
	
	void OnEnable()
	{

		// The text is written from the cached count before CurrentCoins is refreshed from CM; the
		// full refresh follows 0.5 s later.
		if(!ShopingCenter.IsFullVersion)
		{
			CoinText.text = CurrentCoins.ToString();

			CurrentCoins = CM.CurrentCoins;
		}

		Invoke("CheckUpgradeAwailibity",0.5f);
	}


	/// <summary>
	/// Greedy word wrap. Words are appended one at a time and the rendered width is measured after
	/// each. When the width passes LineLenght, the last word is cut off and added again after a
	/// newline, so it starts the next line.
	/// </summary>
	void SetText()
	{

		words= Desc.Split (new char[]{' '});

		result = string.Empty;

		for (int i=0; i<words.Length; i++)
		{

			string word = words[i].Trim();

			if(i==0)
			{

				result = words[0];
				Desc = result;
				DescriptionText.text =Desc;
				
			}

			 if (i>0)
			{
				result = result+ " " +word;
				Desc = result;

				DescriptionText.text =Desc;
			}





			// Width comes from the renderer's bounds, which is why the text is assigned before
			// each measurement.
			if(DescriptionText.GetComponent<Renderer>().bounds.size.x>LineLenght)
			{
				
				result = result.Substring(0,result.Length-word.Length);
				
				result = result + "\n" + word;
				
				Desc = result;
				
				DescriptionText.text =Desc;
			}

		}
	


	}

}
