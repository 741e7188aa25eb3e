using UnityEngine;
using PRIDALIN;

/// <summary>
/// The main screen's panels: help, bug report, share and reset. Closing one slides it back to its
/// initial place with input off meanwhile. ColliderMain covers the screen while an alert is over it.
/// </summary>
public class SplashScreenManager : MonoBehaviour {

	public static SplashScreenManager Instance;

	public GameObject ColliderMain;
	public Camera MainCam;
	public PRIDALINAnimationCurve PanelCurve;

	public Transform HelpScreen;
	public Transform HelpScreenInitial;
	public Transform BRScreen;
	public Transform BRScreenInitial;
	public Transform ShareScreen;
	public Transform ShareScreenInitial;
	public Transform ResetScreen;
	public Transform ResetScreenInitial;

	void Awake () {
		Instance = this;
	}

	void Update () {
		// A tap on a button named BackFromShare or 8ResetNo calls its Action_ method.
		ButtonXExtension.ProcessInput(this, MainCam);
	}

	public void PlayHelpOutAnimation () {
		PanelOut(HelpScreen, HelpScreenInitial);
	}

	public void PlayBRScreenOutAnimation () {
		PanelOut(BRScreen, BRScreenInitial);
	}

	public void Action_BackFromShare () {
		PanelOut(ShareScreen, ShareScreenInitial);
	}

	public void Action_8ResetNo () {
		PanelOut(ResetScreen, ResetScreenInitial);
	}

	void PanelOut (Transform panel, Transform initial) {
		InputX.enabled = false;
		Animation2D.DoAnimate(panel, initial.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, PanelCurve, 0.5f, new Vector3(1f, 1f, 1f));
		Invoke("EnableInput", 0.6f);
	}

	void EnableInput () {
		InputX.enabled = true;
	}
}
