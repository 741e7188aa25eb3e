/*
 * Maps the loaded scene index to a status name on start, and on each Escape release opens the exit
 * popup through EPM when InputX is enabled and the status allows it.
 */
using UnityEngine;
using PRIDALIN;

public class AndroidHardwareBack : MonoBehaviour
{
    /// <summary>
    /// Shared with ExitPopManager and ExitPopUpSelecton, which change it while the exit popup opens
    /// and closes.
    /// </summary>
    public static string CurrentGameStatus;
    public string Temp;

	public ExitPopManager EPM;


    void Start()
    {
		if (Application.loadedLevel == 0){
            CurrentGameStatus = "SplashScreen";}
		else if (Application.loadedLevel == 1){
            CurrentGameStatus = "MainGame";}
		else if(Application.loadedLevel == 2){
			CurrentGameStatus = "FaceMask";
		}
        
    }

    void Update()
    {
        Temp = CurrentGameStatus;
        if (InputX.GetKeyUp(KeyCode.Escape) && InputX.enabled)
        {
            // YesNoConfirm and the empty string set by the popup are not listed, so Escape is
            // ignored while the popup is open.
            if (
                (CurrentGameStatus == "SplashScreen")
                || (CurrentGameStatus == "CharactorSelection")
                || (CurrentGameStatus == "MainGame")
                || (CurrentGameStatus == "ShareScreenUI")
                || (CurrentGameStatus == "FaceMask")
                || (CurrentGameStatus == "PhotoSelection")
                )
            {
                EPM.PopUpExit();
            }
        }

    }
}
