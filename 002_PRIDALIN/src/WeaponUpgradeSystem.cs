/*
 * Runs the weapon upgrade screen. Start preloads an interstitial ad and shows it 1.5 seconds
 * later, and each frame input is passed to ButtonXExtension.ProcessInput along with this component
 * and UpgradeCam. Button handlers start a transition on USA and use delayed Invoke calls, so
 * screen changes and ads happen after the animation has had time to play. Coin and ad purchases go
 * to SC, upgrades go to WUP by part index, and screen changes go to GC.
 */
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;
using System;
public class WeaponUpgradeSystem : MonoBehaviour {


public Camera UpgradeCam;
public UpgradeScreenAnimation USA;
public GameControllerX GC;
public int CurrentCoins;
public int DefaultCoin;
public WeaponUpgradeProperty WUP;
public ShopingCenter SC;
	// Use this for initialization
	void Start () {
	
		// Loading first gives the ad 1.5 seconds before ShowFullScreenAds asks for it to be shown.
		PRIDALINAdManager.LoadGoogleInterstisialDelay ();
		// Invoke finds the method by its string name, so renaming ShowFullScreenAds would break
		// this delay without a compile error.
		Invoke ("ShowFullScreenAds",1.5f);
	}
	
	// Update is called once per frame
	void Update () {
		ButtonXExtension.ProcessInput(this, UpgradeCam);
	}

	public void Action_1Button_Menu()
	{
		USA.PlayButtonOutAnimation();
		// The one-second delay lets the out animation play before GC switches screens.
		Invoke("GoToSplashScreen",1f);
	}

	void Action_2Button_Shop()
	{//Shop

		USA.PlayShopScreenInAnimation();
	}

	void ShowFullScreenAds()
	{
		PRIDALINAdManager.ShowGoogleLoadGoogleInterstisial ();
	}

	void Action_Button_BackFromShop()
	{

		USA.PlayShopScreenOutAnimation();
		Invoke ("ShowFullScreenAds", 0.75f);
	}


	void Action_Button_Coins10000()
	{
		SC.Purchase10000Coins ();
	}
	void Action_Button_Coins40000()
	{
		SC.Purchase40000Coins ();
	}
	void Action_Button_Coins100000()
	{

		SC.Purchase100000Coins ();
	}
	void Action_Button_Coins220000()
	{

		SC.Purchase220000Coins ();
	}

	void Action_Button_FullVersion()
	{

		USA.PlayFullVersionPopUpAnimation ();
	}
	void Action_Button_RemoveAd()
	{

		SC.PurchaseRemoveAd ();
	}
	void Action_Button_RestorePurchase()
	{
		SC.RestorePurchesedItem ();
	}


	void Action_3Button_Play()
	{

		//Play
		Debug.Log ("Upgrade Screen Play Button");
		USA.PlayButtonOutAnimation ();
		// After the out animation, LetTheGameBegin starts the game and hides this object.
		Invoke ("LetTheGameBegin", 1f);

		}

	void GoToSplashScreen()
	{
		GC.GotoSplashScreen();
	}

	public void LetTheGameBegin()
	{
		GC.StartTheGame();
		// Deactivating this object also stops Update, so this screen processes no input during
		// play.
		this.gameObject.SetActive(false);

	}
	#region IN_APP_Purchase_Popup

	/// <summary>
	/// Set to true for 0.6 seconds after No is chosen on the full version popup, which covers the
	/// popdown animation.
	/// </summary>
	public bool IsYesNoClicked = false;
	
		void ResetYesNo()
	{
		IsYesNoClicked = false;
	}

		void Action_YesToFullVersion()
		{
			SC.PurchaseFullVersion();
			USA.PlayFullVersionPopDownAnimation();
			InputX.enabled = false;
		}
	
		void Action_NoToFullVersion()
		{
			USA.PlayFullVersionPopDownAnimation();
			IsYesNoClicked = true;
			Invoke("ResetYesNo",0.6f);
		}

	#endregion





	#region Weapns_Button

	void OnEnable()
	{
	}
	void DisableInput()
	{
		InputX.enabled = false;
	}

	void EnableInput()
	{
		InputX.enabled = true;
	}
	void Action_1Button_Add_Health()
	{
		// Input stays off for 1.2 seconds so repeated taps cannot stack upgrades. The argument, 0
		// to 13, is the button number minus one.
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(0);
	}
	
	void Action_2Button_Add_Damage()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(1);
	}
	
	void Action_3Button_Add_Accuracy()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(2);
	}
	void Action_4Button_Add_FireRate()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(3);
	}
	void Action_5Button_Add_No_Of_Pellets()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(4);
	}
	void Action_6Button_Add_AmmoCapacity()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(5);
	}
	void Action_7Button_Add_Reload_Speed()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(6);
	}
	void Action_8Button_Add_Bayonet()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(7);
	}
	
	void Action_9Button_Add_Grenade_Launcher()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(8);
	}
	void Action_10Button_Add_RocketLauncher()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(9);
	}
	void Action_11Button_Incendiary_Upgrade()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(10);
	}
	
	void Action_12Button_Add_Ice_Pellets()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(11);
	}
	
	void Action_13Button_Add_Poison_Pellets()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(12);
	}
	
	void Action_14Button_Add_Healing_Pellets()
	{
		DisableInput();
		Invoke("EnableInput",1.2f);
		WUP.UpgradeSpecificPartOfGun(13);
	}
	#endregion

	

}
