/*
 * Opens and closes the exit confirmation popup by scaling MainPopUp with Animation2D, and drives
 * CurrentGameStatus and InputX.enabled on timers.
 */
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;
public class ExitPopManager : MonoBehaviour
{
	public PRIDALINAnimationCurve PopUpCurve;
	public PRIDALINAnimationCurve PopDownCurve;
    public static bool shown = false;
	public Transform MainPopUp;
	public GameObject TranspernetBG;
	public Transform TargetScale;
    Vector3 StartPos;
	void Start()
	{
	}
	void EnableInput()
	{
		InputX.enabled = true;
	}
	void OffTheCollider(){
	}

	void OnTheCollider()
	{
	}
	public void PopUpExit()
	{
		OffTheCollider ();
		TranspernetBG.SetActive(true);
		Animation2D.DoAnimate (MainPopUp, TargetScale.localScale, Animation2D.AnimationMode.LocalScale, false, 0, PopUpCurve,0.2f,new Vector3(1,1,1));

		// Input stays off for 0.25 s, just past the 0.2 s grow, then SetYesNo sets YesNoConfirm
		// and re-enables it; Invoke finds methods by name, so renaming them breaks these calls.
		Invoke ("SetYesNo", 0.25f);
		InputX.enabled = false;
		OffTheCollider ();
	}
	void SetYesNo()
	{
		AndroidHardwareBack.CurrentGameStatus = "YesNoConfirm";
		InputX.enabled = false;
		EnableInput ();
	}
	public void PopDownExit()
	{
		Animation2D.DoAnimate(MainPopUp, Vector3.zero, Animation2D.AnimationMode.LocalScale, false, 0, PopDownCurve,0.2f,new Vector3(1,1,1));
		// Runs 0.22 s later, after the 0.2 s shrink, hiding the background and restoring
		// SplashScreen status and input.
		Invoke ("DisableTransBG",0.22f);

	}
	void DisableTransBG()
	{
		AndroidHardwareBack.CurrentGameStatus = "SplashScreen";
		TranspernetBG.SetActive (false);
		InputX.enabled = true;
		OnTheCollider ();
	}
	public void ExitTheGame()
	{
		Application.Quit();
		print("Quit");
	}
	public void BackToGame()
	{
		Invoke ("SetSplashScreen", 0.3f);
	}
	void SetSplashScreen()
	{
		AndroidHardwareBack.CurrentGameStatus = "SplashScreen";
	}
}
