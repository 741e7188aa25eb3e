using UnityEngine;

/// <summary>
/// Holds purchase state flags and shop UI references; purchases and restore go through the store's
/// billing (StoreBilling.Billing) and grant only what it answers paid or owned.
/// </summary>
public class ShopingCenter : MonoBehaviour {
	
	public CoinManager CM;
	public WeaponUpgradeProperty WUP;
	/// <summary>
	/// Static, so the value is shared across scenes for the whole app session.
	/// </summary>
	public static bool IsFullVersion = false;
	public static bool IsAdRemoved;
	public string[] ProductIDs;
	public static bool IsGameLoadedOnce;
	
	public TextMesh FullVersionText;
	public TextMesh FullVersionTextShadow;

	public TextMesh AdText;
	public TextMesh AdTextShadows;
	
	public Transform RemoveAdButton;
	public Transform FullversionButton;
	
	public GameObject[] Coins;
	public GameObject[] CoinsButtons;
	public TextMesh[] AllCoinText;

	public TextMesh[] InfiniteTextMesh;
	public GameObject[] InfiniteImage;

	// Use this for initialization
	void Start () 
	{
		// Runs on start so the shop texts and buttons follow the stored purchase flags.
		PurchasedChecking();
	}


	void InitiIAPAgain ()
	{
		StoreBilling.Billing.Connect ();
	}
	
	
	// ProductIDs: 0..3 the coin packs below, 4 the full version; remove-ads is PRIDALINInAppConstants.ads.
	public void Purchase10000Coins ()
	{
		StoreBilling.Billing.Purchase (ProductIDs[0], (id, paid) => { if (paid) CM.SaveCoinsAfterPurchase (10000); });
	}
	
	
	public void Purchase40000Coins ()
	{
		StoreBilling.Billing.Purchase (ProductIDs[1], (id, paid) => { if (paid) CM.SaveCoinsAfterPurchase (40000); });
	}
	
	
	public void Purchase100000Coins ()
	{
		StoreBilling.Billing.Purchase (ProductIDs[2], (id, paid) => { if (paid) CM.SaveCoinsAfterPurchase (100000); });
	}
	
	
	public void Purchase220000Coins ()
	{
		StoreBilling.Billing.Purchase (ProductIDs[3], (id, paid) => { if (paid) CM.SaveCoinsAfterPurchase (220000); });
	}

	public void PurchaseFullVersion ()
	{
		StoreBilling.Billing.Purchase (ProductIDs[4], OnPurchased);
	}

	public void PurchaseRemoveAd ()
	{
		StoreBilling.Billing.Purchase (PRIDALINInAppConstants.ads, OnPurchased);
	}
	
	
	public void RestorePurchesedItem ()
	{
		StoreBilling.Billing.Restore (ids => { foreach (string id in ids) OnPurchased (id, true); });
	}

	// The full-version and remove-ads answers; the Yes button turned input off until the store answers.
	void OnPurchased (string id, bool paid)
	{
		if (id == ProductIDs[4]) {
			PRIDALIN.InputX.enabled = true;
			if (paid) {
				IsFullVersion = true;
				PRIDALIN.PlayerPrefsX.SetInt ("FullVersion", 1);
				PRIDALIN.PlayerPrefsX.Save ();
				PurchasedChecking ();
			}
		} else if (id == PRIDALINInAppConstants.ads && paid) {
			HideTheAd ();
			SaveAdPurchesed ();
			PurchasedChecking ();
		}
	}
	
	void HideTheAd ()
	{
		IsAdRemoved = true;
		PRIDALIN.Ads.PRIDALINAdManager.ShowAds (false);
	}
	
	void SaveAdPurchesed ()
	{
		PRIDALIN.Ads.PRIDALINAdManager.isAdRemoved = true;
		PRIDALIN.PlayerPrefsX.Save ();
	}

	public void PurchasedChecking ()
	{
		int full;
		IsFullVersion = PRIDALIN.PlayerPrefsX.GetInt ("FullVersion", out full) && full == 1;
		IsAdRemoved = PRIDALIN.Ads.PRIDALINAdManager.isAdRemoved;
		if (IsFullVersion) {
			FullVersionText.text = FullVersionTextShadow.text = "Purchased";
		}
		FullversionButton.GetComponent<Collider> ().enabled = !IsFullVersion;
		if (IsAdRemoved) {
			AdText.text = AdTextShadows.text = "Purchased";
		}
		RemoveAdButton.GetComponent<Collider> ().enabled = !IsAdRemoved;
		// The full version has endless coins: the packs give way to the infinite images.
		for (int i = 0; i < Coins.Length; i++)
			Coins[i].SetActive (!IsFullVersion);
		for (int i = 0; i < CoinsButtons.Length; i++)
			CoinsButtons[i].GetComponent<Collider> ().enabled = !IsFullVersion;
		for (int i = 0; i < AllCoinText.Length; i++)
			AllCoinText[i].gameObject.SetActive (!IsFullVersion);
		for (int i = 0; i < InfiniteTextMesh.Length; i++)
			InfiniteTextMesh[i].gameObject.SetActive (IsFullVersion);
		for (int i = 0; i < InfiniteImage.Length; i++)
			InfiniteImage[i].SetActive (IsFullVersion);
	}



}
