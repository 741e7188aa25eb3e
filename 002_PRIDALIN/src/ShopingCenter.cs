using UnityEngine;

/// <summary>
/// Holds purchase state flags and shop UI references; the purchase and restore entry points have
/// empty bodies.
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
	}
	
	
	public void Purchase10000Coins ()
	{
	}
	
	
	public void Purchase40000Coins ()
	{
	}
	
	
	public void Purchase100000Coins ()
	{
	}
	
	
	public void Purchase220000Coins ()
	{
	}

	public void PurchaseFullVersion ()
	{
	}

	public void PurchaseRemoveAd ()
	{
	}
	
	
	public void RestorePurchesedItem ()
	{
	}
	
	void HideTheAd ()
	{
	}
	
	void SaveAdPurchesed ()
	{
	}

	public void PurchasedChecking ()
	{
	}



}
