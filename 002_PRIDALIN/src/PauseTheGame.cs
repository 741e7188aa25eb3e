/*
 * Drives the pause menu. GamePaused stops shooter zombies from restarting fire, cancels any
 * pending resume and slides each button to its target. GameResumedAnimation slides the buttons
 * back and allows shooting again once the animation ends. The exit window scales in over a black
 * overlay and scales out, and the overlay is hidden 0.6 seconds later.
 */
using UnityEngine;
using PRIDALIN;
public class PauseTheGame : MonoBehaviour 
{


	public PRIDALINAnimationCurve DownCurve;
	public PRIDALINAnimationCurve UpCurve;
	//Animating the Pause and Resume Buttons
	public Transform[] MainButtons;
	public Transform[] ButtonsInitials;
	
	public Transform[] MainButtonsTarget;

	public float AnimationLength;

	public GameControllerX GC;
	 	
	//Animating Exit window confirmation
	public Transform ExitWindowTR;
	public Transform ExitWindowInitial;
	public Transform ExitWindowTarget;

	public GameObject BlackGO;

	// Use this for initialization
	void Start () 
	{
	
	}
	
 
	public 	void GamePaused()
	{

		ShooterZombieController.CanRestartShooting = false;
		// Cancelling stops a resume scheduled just before this pause from turning shooting back on
		// while paused.
		CancelInvoke("ResumeShooterZombiesShooting");
		for(int i=0;i<MainButtons.Length;i++)
		Animation2D.DoAnimate(MainButtons[i],MainButtonsTarget[i].localPosition,Animation2D.AnimationMode.LocalPosition,false,0f,DownCurve,AnimationLength,new Vector3(1,1,1));
		
	}

	public 	void GameResumedAnimation()
	{


 			for(int i=0;i<MainButtons.Length;i++)
			Animation2D.DoAnimate(MainButtons[i],ButtonsInitials[i].localPosition,Animation2D.AnimationMode.LocalPosition,false,0f,UpCurve,AnimationLength,new Vector3(1,1,1));

 
			// Delaying by AnimationLength keeps shooting off until the buttons have finished
			// moving back.
			Invoke("ResumeShooterZombiesShooting",AnimationLength);

		

	}
	void ResumeShooterZombiesShooting()
	{
		ShooterZombieController.CanRestartShooting = true;
	}


// EXIT CONFIRMATION WINDOW RELATED CODES AS FLLOWINGS
	public void ExitTheGame()
	{
		GC.GoToUpgradeScreenFromPauseScreen();
		UIController.IsGamePaused =false;
	}

	public void ExitConfirmDownAnimation()
	{
		BlackGO.SetActive(true);
		Animation2D.DoAnimate(ExitWindowTR,ExitWindowTarget.localScale,Animation2D.AnimationMode.LocalScale,false,0f,DownCurve,0.5f,new Vector3(1,1,1));
	}

	
	public void ExitUpAnimation()
	{
		
		Animation2D.DoAnimate(ExitWindowTR,ExitWindowInitial.localScale,Animation2D.AnimationMode.LocalScale,false,0f,UpCurve,0.5f,new Vector3(1,1,1));
		// 0.6 seconds is longer than the 0.5-second scale animation, so the overlay stays until
		// the window has shrunk.
		Invoke("FromExitConfrmToPauseScreen",0.6f);
		
	}

	void FromExitConfrmToPauseScreen()
	{
		BlackGO.SetActive(false);
	}
}
