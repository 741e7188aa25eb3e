/*
 * Handles the Escape key, which Unity reports for the Android back button, according to the loaded
 * scene index. In scene 1 it closes whichever screen SplashStatus names, and in scene 2 it runs
 * the upgrade menu action. In scene 3 it closes the screen named by PlayAreaStatus, or else
 * toggles pause. Each status string is cleared after it is acted on, so one press handles one
 * screen.
 */
using UnityEngine;
using PRIDALIN;

public class AndroidHardwareBackManager : MonoBehaviour {
	public SplashScreenManager SSM;
	public static string SplashStatus;
	public static string PlayAreaStatus;
	public WeaponUpgradeSystem WUS;
	public UIController UIC;
	/// <summary>
	/// Pause cooldown: cleared on each pause or resume and restored by EnableCanPause 1.2 s later,
	/// so presses inside that window are ignored.
	/// </summary>
	public bool CanPause = true;
	public PauseTheGame PTG;
	// Use this for initialization
	void Start () {
	}
	void EnableCanPause(){
		
		CanPause = true;
	}
	// Update is called once per frame
	void Update () {
		if(InputX.GetKeyUp(KeyCode.Escape)){
			
			if(Application.loadedLevel == 1){
				if(SplashStatus == "BugReportScreen"){
					SSM.PlayBRScreenOutAnimation();
					SplashStatus = "";
				}else if(SplashStatus == "HelpScreen"){
					SSM.PlayHelpOutAnimation();
					SplashStatus = "";
				}else if(SplashStatus == "ShareScreen"){
					SSM.Action_BackFromShare();
					SplashStatus = "";
				}else if(SplashStatus == "ResetScreen"){
					SSM.Action_8ResetNo();
					SplashStatus = "";
				}
				
			}else if(Application.loadedLevel == 2){
				WUS.Action_1Button_Menu();
			}else if(Application.loadedLevel == 3){
				if(PlayAreaStatus == "HomeOrLevel"){
					PTG.ExitUpAnimation();
					PlayAreaStatus = "";
					
				}else if(PlayAreaStatus == "GameCompleted"){
					UIC.GoToHomeOnGameComp();
					PlayAreaStatus = "";

				}else{
					// IsGamePaused picks pause or resume; both branches share the same CanPause
					// cooldown.
					if(UIController.IsGamePaused == false){
						if(CanPause){
							UIC.PauseTheGameNow();
							CanPause = false;
							Invoke("EnableCanPause",1.2f);
						}
					}else{
						if(CanPause){
							UIC.SetGameToResumeState();
							CanPause = false;
							Invoke("EnableCanPause",1.2f);
						}
					}
				}
			}
		}
	
	}
}
