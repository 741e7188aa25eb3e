/*
 * Holds the coin balance, total earned points and completed level number, loads them through
 * PRIDALIN.PlayerPrefsX and mirrors them into the play-area and upgrade-screen text meshes. A
 * missing or unreadable key is written back with a default: DefaultCoin for coins and points, 1
 * for the level. IncreaseCoins changes only the in-memory values, while the two Save methods
 * persist them. When ShopingCenter.IsFullVersion is set, most display paths hide the coin count,
 * and the load path shows InfiniteImageAtPlayArea instead.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
	public int CurrentCoins;
	public TextMesh CoinTextAtPlayAreaScreen;
	public TextMesh CoinTextAtUpgradeScreen;
	public int EarnedPoints = 0;
	public WeaponUpgradeProperty WUP;
	public TextMesh EarnedPointsTextAtPlayArea;
	public TextMesh EarnedPointsAtMainScreen;
	public GameObject PlayButton;
	public ObjectFinder OF;
	public int DefaultCoin = 10;
	
	
	/// <summary>
	/// Shared out-parameter buffer for the GetInt reads in GetEarnedPoints and GetCurrentCoins.
	/// </summary>
	int tempScore = 0;
	public GameObject InfiniteImageAtPlayArea;
	
	public TextMesh LevelNoPlayArea;
	public TextMesh LevelNoUpgrade;
	public int CurrLevelNo;
	
	// Use this for initialization
	void Start ()
	{
		PRIDALIN.PlayerPrefsX.Init ();
		// The three loads run through Invoke rather than inline, after PlayerPrefsX.Init above.
		// Each load writes its default when its key is absent.
		Invoke ("GetCurrentCoins", 0);
		Invoke ("GetCurrentLevelNo", 0);
		Invoke ("GetEarnedPoints", 0);
	}
	void GetEarnedPoints ()
	{
		if (PlayerPrefs.HasKey ("TotalEarnedPoints")) {
			
			// HasKey is checked on Unity's PlayerPrefs, but the value is read through
			// PlayerPrefsX. A false return from GetInt is treated like a missing key and resets
			// the stored points to DefaultCoin.
			if (PRIDALIN.PlayerPrefsX.GetInt ("TotalEarnedPoints", out tempScore)) {
				EarnedPoints = tempScore;
				EarnedPointsTextAtPlayArea.text = EarnedPoints.ToString ();
				if (EarnedPointsAtMainScreen) {
					EarnedPointsAtMainScreen.text = EarnedPoints.ToString ();
				}
				
			} else {
				PRIDALIN.PlayerPrefsX.SetInt ("TotalEarnedPoints", DefaultCoin);
				PRIDALIN.PlayerPrefsX.Save ();
				
				EarnedPoints = DefaultCoin;
				EarnedPointsTextAtPlayArea.text = EarnedPoints.ToString ();
				if (EarnedPointsAtMainScreen) {
					EarnedPointsAtMainScreen.text = EarnedPoints.ToString ();
				}
			}
		} else {
			Debug.Log ("No Points Found");
			PRIDALIN.PlayerPrefsX.SetInt ("TotalEarnedPoints", DefaultCoin);
			PRIDALIN.PlayerPrefsX.Save ();
			
			EarnedPoints = DefaultCoin;
			EarnedPointsTextAtPlayArea.text = EarnedPoints.ToString ();
			if (EarnedPointsAtMainScreen) {
				EarnedPointsAtMainScreen.text = EarnedPoints.ToString ();
			}
		}
	}
	/// <summary>
	/// Adds to the balance only outside the full version, but always adds to EarnedPoints, and
	/// persists nothing. Example: with balance 10 and points 10, IncreaseCoins(5) gives 15 and 15,
	/// or 10 and 15 in the full version.
	/// </summary>
	public void IncreaseCoins (int Coins)
	{
		if(!ShopingCenter.IsFullVersion){
			CurrentCoins += Coins;
			CoinTextAtPlayAreaScreen.text = CurrentCoins.ToString ();
			CoinTextAtUpgradeScreen.text = CurrentCoins.ToString ();
		}
		EarnedPoints += Coins;
		EarnedPointsTextAtPlayArea.text = EarnedPoints.ToString ();
		if (EarnedPointsAtMainScreen) {
			EarnedPointsAtMainScreen.text = EarnedPoints.ToString ();
		}
		
	}
	/// <summary>
	/// Persists both the balance and the earned points, saving after each one, then refreshes their
	/// texts.
	/// </summary>
	public void SaveCoinAfterGameOverOrLevelCompleted ()
	{
		
		PRIDALIN.PlayerPrefsX.SetInt ("CollectedCoins", CurrentCoins);
		PRIDALIN.PlayerPrefsX.Save ();
		if(!ShopingCenter.IsFullVersion){
			CoinTextAtPlayAreaScreen.text = CurrentCoins.ToString ();
			CoinTextAtUpgradeScreen.text = CurrentCoins.ToString ();
		}
		
		PRIDALIN.PlayerPrefsX.SetInt ("TotalEarnedPoints", EarnedPoints);
		PRIDALIN.PlayerPrefsX.Save ();
		EarnedPointsTextAtPlayArea.text = EarnedPoints.ToString ();
		if (EarnedPointsAtMainScreen) {
			EarnedPointsAtMainScreen.text = EarnedPoints.ToString ();
		}
	}
	/// <summary>
	/// Adds coins and saves the balance. Unlike IncreaseCoins, it updates the coin texts even in
	/// the full version and leaves EarnedPoints untouched.
	/// </summary>
	public void SaveCoinsAfterPurchase (int coins)
	{
		CurrentCoins += coins;
		PRIDALIN.PlayerPrefsX.SetInt ("CollectedCoins", CurrentCoins);
		PRIDALIN.PlayerPrefsX.Save ();
		CoinTextAtPlayAreaScreen.text = CurrentCoins.ToString ();
		CoinTextAtUpgradeScreen.text = CurrentCoins.ToString ();
	}
	public void ShowCoinsAfterUpgrade ()
	{
		if(!ShopingCenter.IsFullVersion){
			CoinTextAtUpgradeScreen.text = CurrentCoins.ToString ();
		}else{
			CoinTextAtUpgradeScreen.text = "";
		}
	}
	
	
	public void ShowCurrentLevel ()
	{
		// Above 25, both level texts show 25 and the play button is hidden. Otherwise the
		// play-area text follows the upgrade text one second later through
		// DelayShowLevelNoOnPlayArea.
		if (CurrLevelNo <= 25) {
			LevelNoUpgrade.text = CurrLevelNo.ToString ();
			Invoke ("DelayShowLevelNoOnPlayArea", 1);
		} else {
			LevelNoPlayArea.text = LevelNoUpgrade.text = "25";
			PlayButton.SetActive (false);
		}
	}
	
	void DelayShowLevelNoOnPlayArea ()
	{
		LevelNoPlayArea.text = CurrLevelNo.ToString ();
	}
	public void GetCurrentCoins ()
	{
		if (PlayerPrefs.HasKey ("CollectedCoins")) {
			
			if (PRIDALIN.PlayerPrefsX.GetInt ("CollectedCoins", out tempScore)) {
				CurrentCoins = tempScore;
				if(!ShopingCenter.IsFullVersion){
					CoinTextAtPlayAreaScreen.text = CurrentCoins.ToString ();
					CoinTextAtUpgradeScreen.text = CurrentCoins.ToString ();
					InfiniteImageAtPlayArea.SetActive(false);
				}else{
					CoinTextAtPlayAreaScreen.text = CoinTextAtUpgradeScreen.text = "";
					InfiniteImageAtPlayArea.SetActive(true);
				}
			} else {
				PRIDALIN.PlayerPrefsX.SetInt ("CollectedCoins", DefaultCoin);
				PRIDALIN.PlayerPrefsX.Save ();
				CurrentCoins = DefaultCoin;
				if(!ShopingCenter.IsFullVersion){
					CoinTextAtPlayAreaScreen.text = CurrentCoins.ToString ();
					CoinTextAtUpgradeScreen.text = CurrentCoins.ToString ();
				}
			}
		} else {
			Debug.Log ("Not Found");
			PRIDALIN.PlayerPrefsX.SetInt ("CollectedCoins", DefaultCoin);
			PRIDALIN.PlayerPrefsX.Save ();
			CurrentCoins = DefaultCoin;
			if(!ShopingCenter.IsFullVersion){
				CoinTextAtPlayAreaScreen.text = CurrentCoins.ToString ();
				CoinTextAtUpgradeScreen.text = CurrentCoins.ToString ();
				InfiniteImageAtPlayArea.SetActive(false);
			}else{
				CoinTextAtPlayAreaScreen.text = CoinTextAtUpgradeScreen.text = "";
				InfiniteImageAtPlayArea.SetActive(true);
			}
		}
	}
	void GetCurrentLevelNo(){

		if (PlayerPrefs.HasKey ("CompletedLevels")) {
			int savedLevel = 0;
			if (PRIDALIN.PlayerPrefsX.GetInt ("CompletedLevels", out savedLevel)) {
				CurrLevelNo = savedLevel;
				
				LevelNoUpgrade.text = LevelNoPlayArea.text = CurrLevelNo.ToString ();
			} else {
				PRIDALIN.PlayerPrefsX.SetInt ("CompletedLevels", 1);
				PRIDALIN.PlayerPrefsX.Save ();
				CurrLevelNo = 1;
				LevelNoUpgrade.text = LevelNoPlayArea.text =  CurrLevelNo.ToString ();
			}
		} else {
			PRIDALIN.PlayerPrefsX.SetInt ("CompletedLevels", 1);
			PRIDALIN.PlayerPrefsX.Save ();
			CurrLevelNo = 1;
			LevelNoUpgrade.text = LevelNoPlayArea.text =  CurrLevelNo.ToString ();
		}
		
		
		// Same cap as ShowCurrentLevel: a stored value of 26 or more displays 25 and hides the
		// play button.
		if (CurrLevelNo >= 26) {
			LevelNoUpgrade.text = LevelNoPlayArea.text = "25";
			PlayButton.SetActive (false);
		}
		
	}
	
}
