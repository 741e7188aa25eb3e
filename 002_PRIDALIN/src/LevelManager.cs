/*
 * Loads the saved level number, takes that level's line from the LevelData text and keeps only the
 * zombie types the line lists. Kills are counted against the line's kill limit. Reaching the limit
 * sets the static IsLevelCompleted and resets and grants powers. Eight seconds later the coins are
 * saved and the next level number is stored. From level 25 on, the game-completed screen is also
 * shown.
 */
using PRIDALIN;
using UnityEngine;

public class LevelManager : MonoBehaviour {
  public TextAsset LevelData;
  public int CurrentLevelNo;
  public int KillLimit;
  public static bool IsLevelCompleted = false;
  public TextMesh KillLimitText;
  public int KilledCounter;
  public int ZombiesComeCounter;
  public string[] LevelDataArray;
  public string CurrentLevelFullString;
  public string[] CurrentLevelArray;
  public string[] CurrentLevelZombieArray;
  
  public GameObject[] AllTypesZombie;
  public GameObject[] CoinPowerArray;
  public GameObject[] AllPowerArray;
  public TextMesh LevelNoPlayArea;
  public GameObject PowerPerent;
  public GameObject PauseButton;

  public CoinManager CM;
  public GameControllerX GC;
  public GameObject GameCompletedScreen;
  public GameObject GameCompletedScreenInitial;
  public GameObject GameCompletedScreenTarget;
  public GameObject GameCompletedScreenBG;
  public PRIDALINAnimationCurve GameCompletedCurve;
  public MobileJoystick CJS;
  public bool IsLevelCompleted2;
  public int TestLevel2 = 25;

	void Start () {
    // Less than one second since the app started means this scene was opened directly, so the main
    // screen is loaded instead.
    if(Time.realtimeSinceStartup < 1f) {
      Application.LoadLevel("1MainScreenScene");
    }
    
    if(LevelDataArray.Length == 0) {
      // Each line of LevelData is one level; the text is split only when the array has no entries
      // yet.
      LevelDataArray = LevelData.ToString().Split('\n');
    }
    GetCurrentLevel();
    for(int i=0; i < CoinPowerArray.Length; i++) {
      CoinPowerArray[i].SetActive(false);
    }
	}

  /// <summary>
  /// "CompletedLevels" holds the level to play next. A missing key or a failed read both store 1
  /// and start level 1.
  /// </summary>
  void GetCurrentLevel() {
    if(PlayerPrefs.HasKey("CompletedLevels") == true) {
      int CompletedLevelValue = 0;
      if(PlayerPrefsX.GetInt("CompletedLevels", out CompletedLevelValue) == true) {
        CurrentLevelNo = CompletedLevelValue;
        SetLevelNoToPlayAreaAndUpgradeScreen();
        LoadCurrentLevel();
      }
      else {
        PlayerPrefsX.SetInt("CompletedLevels", 1);
        PlayerPrefsX.Save();
        CurrentLevelNo = 1;
        SetLevelNoToPlayAreaAndUpgradeScreen();
        LoadCurrentLevel();
      }
    }
    else {
      print ("Data Not Found");
      PlayerPrefsX.SetInt("CompletedLevels", 1);
      PlayerPrefsX.Save();
      
      CurrentLevelNo = 1;
      SetLevelNoToPlayAreaAndUpgradeScreen();
      LoadCurrentLevel();
    }
  }

  public void IncrementKilledCounter() {
    // Kills past the limit are ignored, so the counter stops at KillLimit.
    if(KilledCounter < KillLimit) {
      KilledCounter ++;
      // Shows what remains; a limit of 20 with 17 kills shows 3.
      KillLimitText.text =  (KillLimit -KilledCounter).ToString();
      
      if(KilledCounter == KillLimit && KillLimit >0 && KilledCounter > 0) {
        IsLevelCompleted = true;
        PowerPerent.BroadcastMessage("ResetPowerAfterLevelCompleted");
        for(int i=0; i< AllPowerArray.Length; i++) {
          AllPowerArray[i].SendMessage("ResetRemianingPower");
        }
        for(int i=0; i < CoinPowerArray.Length; i++) {
          CoinPowerArray[i].SetActive(true);
          CoinPowerArray[i].GetComponent<PowerController>().BonusPowerAfterLevelCompleted();
          // The pause button's collider is turned off once the level is won, and nothing in
          // LevelCompleted turns it back on.
          PauseButton.GetComponent<Collider>().enabled = false;
        }
          this.Invoke("LevelCompleted", 8f);
      }
    }
  }

  private void LevelCompleted() {
     // The round is over: the coins left uncollected are cleared and their bursts are free again.
     CoinPowerArray[0].GetComponent<PowerController>().CPM.ResetUnCollectedCoins();
     // Below 25 the level advances quietly. From 25 on it still increments and saves, so the
     // stored value can exceed 25, and the completion screen slides in.
     if(CurrentLevelNo < 25) {
      CM.SaveCoinAfterGameOverOrLevelCompleted();
      CurrentLevelNo ++;
      CM.CurrLevelNo = CurrentLevelNo;
      CM.ShowCurrentLevel();
      SetLevelNoToPlayAreaAndUpgradeScreen();
      PlayerPrefsX.SetInt("CompletedLevels", CurrentLevelNo);
      PlayerPrefsX.Save();
      int CheckValue = 0;
      PlayerPrefsX.GetInt("CompletedLevels", out CheckValue);
      ZombiesComeCounter = 0;
    }
    else {
      CM.SaveCoinAfterGameOverOrLevelCompleted();
      CurrentLevelNo ++;
      CM.CurrLevelNo = CurrentLevelNo;
      CM.ShowCurrentLevel();
      SetLevelNoToPlayAreaAndUpgradeScreen();
      PlayerPrefsX.SetInt("CompletedLevels", CurrentLevelNo);
      PlayerPrefsX.Save();
      int CheckValue = 0;
      PlayerPrefsX.GetInt("CompletedLevels", out CheckValue);
      ZombiesComeCounter = 0;
     
      GameCompletedScreenBG.SetActive(true);
      Animation2D.DoAnimate(GameCompletedScreen.transform,GameCompletedScreenTarget.transform.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f,GameCompletedCurve, 0.5f,new Vector3(1f,1f,1f));
      // Input stays off for 0.7 seconds, just past the 0.5-second slide.
      DisableInput();
      this.Invoke("EnableInput", 0.7f);
      CJS.enabled = false;
      AndroidHardwareBackManager.PlayAreaStatus = "GameCompleted";
    }
  }
  void DisableInput() {
    InputX.enabled = false;
  }

  void EnableInput() {
    InputX.enabled = true;
  }

  /// <summary>
  /// Slides the completion screen back to its initial position, hides its background and blocks
  /// input through the slide.
  /// </summary>
  public void PlayGameCompletedDropUpAnimation() {
      Animation2D.DoAnimate(GameCompletedScreen.transform,GameCompletedScreenInitial.transform.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f,GameCompletedCurve, 0.5f,new Vector3(1f,1f,1f));
    GameCompletedScreenBG.GetComponent<Renderer>().enabled = false;
    DisableInput();
    this.Invoke("EnableInput", 0.7f);
  }

  /// <summary>
  /// A level line holds fields split by '@': index 1 is the kill limit and index 2 a comma list of
  /// zombie type names. For example, "x@20@A,B" gives a limit of 20 with types A and B.
  /// CurrentLevelNo is 1-based.
  /// </summary>
  public void LoadCurrentLevel() {
     KilledCounter = 0 ;
     ZombiesComeCounter = 0;
     CurrentLevelFullString = LevelDataArray[CurrentLevelNo-1];
     CurrentLevelArray = CurrentLevelFullString.Split('@');
     KillLimit = int.Parse(CurrentLevelArray[1]);
     KillLimitText.text = KillLimit.ToString();
     CurrentLevelZombieArray = CurrentLevelArray[2].Split(',');
     ActivateLevelWiseZombie();
  }

  /// <summary>
  /// Every type is first deactivated, then each one whose object name matches a listed name is
  /// activated, and whatever is still inactive is destroyed, so unlisted types are gone for the
  /// rest of the scene.
  /// </summary>
  void ActivateLevelWiseZombie() {
    for(int i=0; i < AllTypesZombie.Length; i++) {
      AllTypesZombie[i].SetActive(false);
    }
    for(int i = 0; i < CurrentLevelZombieArray.Length; i++) {
      for(int j=0; j < AllTypesZombie.Length; j ++) {
        if(CurrentLevelZombieArray[i] == AllTypesZombie[j].name) {
          AllTypesZombie[j].SetActive(true);
        }
      }
    }

    for(int i=0; i < AllTypesZombie.Length; i++) {
      if(AllTypesZombie[i].activeSelf == false) {
        Destroy(AllTypesZombie[i]);
      }
    }
  }

  void SetLevelNoToPlayAreaAndUpgradeScreen() {
    // The shown number is capped at 25, so after the last level the display stays at 25 while the
    // stored number is higher.
    LevelNoPlayArea.text = CM.LevelNoUpgrade.text = Mathf.Min(CurrentLevelNo, 25).ToString();
  }

  void Update () {
    // Copies the static flag into a public instance field every frame.
    IsLevelCompleted2 = IsLevelCompleted;
	}
}
