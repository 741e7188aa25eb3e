/*
 * Turns taps on the in-game buttons into player actions, tracks ammo and reload, and runs pause
 * and resume. Each frame with InputX enabled, touch starts and mouse releases are raycast from
 * ControllerCam and dispatched by the hit object's name; touch handles only FireButton, JumpButton
 * and MilleAttackButton, while mouse releases also reach the pause, menu, sound and exit buttons.
 * Pausing disables the joystick and sets IsGamePaused; resuming locks InputX through the resume
 * animation before restoring both.
 */
using UnityEngine;

public class UIController : MonoBehaviour {
	
	public PRIDALIN.PRIDALINAnimationCurve ScaleCurve;
	
	[HideInInspector]
	public float ReloadTimeUpgrade = 3f;
	
	[HideInInspector]
	public int AmmoCapacity = 4;
	
	public PlayerController PC;

	
	[HideInInspector]
	public string HittedButton;
	public Camera ControllerCam ;
	
	[HideInInspector]
	public	Transform HittedObj;
	public Rect validButtonAreaArea;

	[HideInInspector]
	public int BulletCounter;

	[HideInInspector]
	public bool IsReloading;
	
	[HideInInspector]
	public WeaponController WC;
	[HideInInspector]
	public PlayerAnimationManager PAM;
	
	[HideInInspector]
	public LaunchersFromMainGun[] Launcher;
	
	[HideInInspector]
	public PauseTheGame PTG;
	[HideInInspector]
	public SoundManager SM;
	
	public TextMesh AmmoText;
	
	[HideInInspector]
	public Transform RectAdsQuad;
	
	[HideInInspector]
	public GameControllerX GC;

	[HideInInspector]
	public LevelManager LM;
	
	public Transform Jumpbtn;

	public static bool IsGamePaused;

	/// <summary>
	/// Set to "Menu" or "Home" when those buttons are pressed; being static, it outlives this
	/// component.
	/// </summary>
	public static string InputCommand = null;

	[HideInInspector]
	public MobileJoystick CJS;
	
	public GameObject ZombieParent;
	
	
	
	void Start ()
	{
		IsGamePaused = false;
		CJS.enabled = true;
	}
	
	/// <summary>
	/// Pairs with OnDisable so the bug reporter stops calling this controller once it is disabled;
	/// only the open event has an effect, pausing the game.
	/// </summary>
	void OnEnable ()
	{
		PRIDALIN.PRIDALINBugReporter.Instance.onPridalinBugReportedOpen += onPridalinBugReportedOpen;
		PRIDALIN.PRIDALINBugReporter.Instance.onPridalinBugReportedClosed += onPridalinBugReportedClosed;
	}

	void OnDisable ()
	{
		PRIDALIN.PRIDALINBugReporter.Instance.onPridalinBugReportedOpen -= onPridalinBugReportedOpen;
		PRIDALIN.PRIDALINBugReporter.Instance.onPridalinBugReportedClosed -= onPridalinBugReportedClosed;
	}

	void onPridalinBugReportedOpen ()
	{
		PauseTheGameNow();
	}

	void onPridalinBugReportedClosed ()
	{
	}

	void MouseInput()
	{
	
			if( PRIDALIN.InputX.GetMouseButtonUp( 0 ) )
			{
				
				ClickedButtons();
				
			}
	
	}
	
	public void PauseTheGameNow()
	{
		PTG.GamePaused();
		SM.PlayButtonClickSound();
		SetGameToPauseState();
	}

	void TouchInput()
	{
	
		foreach (Touch touch in PRIDALIN.InputX.touches)
		{
			if( touch.phase == TouchPhase.Began)
			{
				
				Ray ray = ControllerCam.ScreenPointToRay( touch.position );

				RaycastHit hit = new RaycastHit();

				if( Physics.Raycast( ray,out hit ) )
				{
					Debug.DrawLine(transform.position, ray.direction*1000f, Color.yellow );
					HittedButton = hit.transform.name;
					HittedObj = hit.transform;
					// Firing needs no reload in progress and at least one bullet; with
					// AmmoCapacity 4, four taps take BulletCounter from 4 to 0, the fourth starts
					// the reload, and OnReloadComplete refills it to 4 after ReloadTimeUpgrade
					// plus 0.01 seconds, 3.01 by default.
					if( HittedButton == "FireButton" &&  IsReloading == false  )
					{
							if( BulletCounter > 0 )
							{
								PC.Firing();
								Launcher[0].IncrementFireCounter();
								Launcher[1].IncrementFireCounter();
								SM.PlayPlayerShootingSound();
								PAM.PlayAttackAnimationByDoAnimate();
								HittedObj.SendMessage( "ButtonClickEffect" );
								BulletCounter --;
								AmmoText.text = BulletCounter.ToString();

								if( BulletCounter ==  0 ) 
								{
									IsReloading = true;
									WC.ShowReloading();
									Invoke( "OnReloadComplete", ReloadTimeUpgrade + 0.01f );
								}
							}
					}
					else if( HittedButton == "JumpButton" )
					{
						PC.Jumping();
						SM.PlayJumpSound();
						HittedObj.SendMessage( "ButtonClickEffect" );
					}
					else if( HittedButton == "MilleAttackButton" )
					{
						PC.MilleAtacking();
						SM.PlayMileeAttackSound();
						HittedObj.SendMessage( "ButtonClickEffect" );
					}
					
				}
			}
		}
	}

	/// <summary>
	/// Ends the reload started when BulletCounter reaches zero: clearing IsReloading lets fire taps
	/// through again.
	/// </summary>
	void OnReloadComplete ()
	{
		IsReloading = false;

		BulletCounter = AmmoCapacity;
		AmmoText.text = BulletCounter.ToString();
	
		WC.HideReloading();
	}

	/// <summary>
	/// Same fire, jump and MilleAttackButton handling as TouchInput but driven by a mouse release,
	/// plus the screen buttons; the hit object's name must match a button string exactly, and the
	/// reload here waits exactly ReloadTimeUpgrade.
	/// </summary>
	void ClickedButtons()
	{
		Ray ray = ControllerCam.ScreenPointToRay( PRIDALIN.InputX.mousePosition );
		RaycastHit hit = new RaycastHit();
		if( Physics.Raycast( ray,out hit ) )
			{
				Debug.DrawLine(transform.position, ray.direction*1000f, Color.yellow );
				HittedButton = hit.transform.name;
				HittedObj = hit.transform;
				if( HittedButton == "FireButton" && IsReloading == false  )
				{
						if( BulletCounter >0 )
						{
							PC.Firing();
							Launcher[0].IncrementFireCounter();
							Launcher[1].IncrementFireCounter();
							SM.PlayPlayerShootingSound();
							PAM.PlayAttackAnimationByDoAnimate();
							
							HittedObj.SendMessage( "ButtonClickEffect" );
							BulletCounter --;
							AmmoText.text = BulletCounter.ToString();

							if( BulletCounter ==  0 ) 
							{
								IsReloading = true;
								WC.ShowReloading();
								Invoke( "OnReloadComplete", ReloadTimeUpgrade );
							}
						}
				}
				else if( HittedButton == "JumpButton" )
				{
					
					PC.Jumping();
					HittedObj.SendMessage( "ButtonClickEffect" );
					SM.PlayJumpSound();
				}
				else if( HittedButton == "MilleAttackButton" )
				{
					
					PC.MilleAtacking();
					HittedObj.SendMessage( "ButtonClickEffect" );
					SM.PlayMileeAttackSound();
				
				}
				else if( HittedButton == "PauseButton" )
				{
					
					HittedObj.SendMessage( "ButtonClickEffect" );
					PauseTheGameNow();
					
				}
				
				else if( HittedButton == "ResumeButton" )
				{
					SM.PlayButtonClickSound();
					HittedObj.SendMessage( "ButtonClickEffect" );
					SetGameToResumeState();
					
				}
				
				else if( HittedButton == "MenuButton" )
				{
					InputCommand = "Menu";
					SM.PlayButtonClickSound();
					HittedObj.SendMessage( "ButtonClickEffect" );
					PTG.ExitConfirmDownAnimation();
					AndroidHardwareBackManager.PlayAreaStatus = "HomeOrLevel";
				}
				
				
				else if( HittedButton == "SoundButton" )
				{
					SM.PlayButtonClickSound();
					// The click sound plays before the toggle, so it is heard even when turning
					// sound off.
					if( SoundManager.IsSoundOn ==  true  )
					{
						SM.OffTheSound();
					}
					
					else
					{
						SM.OnTheSound();
					}

				}
				
				else if( HittedButton == "HomeButton" )
				{
					InputCommand = "Home";
					SM.PlayButtonClickSound();
					HittedObj.SendMessage( "ButtonClickEffect" );
					PTG.ExitConfirmDownAnimation();
					AndroidHardwareBackManager.PlayAreaStatus = "HomeOrLevel";
				}
	
				else if( HittedButton == "NoToExit" )
				{
					SM.PlayButtonClickSound();
					HittedObj.SendMessage( "ButtonClickEffect" );
					PTG.ExitUpAnimation();
				}
				
				else if( HittedButton == "YesToExit" )
				{
					SM.PlayButtonClickSound();
					HittedObj.SendMessage( "ButtonClickEffect" );
					PTG.GameResumedAnimation();
					PTG.ExitUpAnimation();
					// Waits one second so the resume and exit-up animations can play before
					// PTG.ExitTheGame runs.
					Invoke( "ExitTheGameFromPauseScreen", 1f );
				}
				
				else if( HittedButton == "HomeButtonOnGC" )
				{
					GoToHomeOnGameComp();
					HittedObj.SendMessage( "ButtonClickEffect" );
				}
			}
	}

	public void GoToHomeOnGameComp ()
	{
		SM.PlayButtonClickSound();
		// Input stays off through the 0.5 second wait, so no second tap can queue another scene
		// load.
		PRIDALIN.InputX.enabled = false;
		Invoke( "GoToHomeScreenAfterGameFinish", 0.5f );
		LM.PlayGameCompletedDropUpAnimation();
	}

	void GoToHomeScreenAfterGameFinish ()
	{
		// SceneIndex tells the loading scene, build index 2, to go on to scene 0.
		LoadingManager.SceneIndex = 0;
		Application.LoadLevel( 2 );
	}

	void GoToHomeScreenAfterAnimation ()
	{

	}


	private void ExitTheGameFromPauseScreen()
	{
		
		PTG.ExitTheGame();
	}
	
	void Update ()
	{
		if( PRIDALIN.InputX.enabled == true )
		{
			TouchInput();
			MouseInput();
		}
		
		// W jumps only while the jump button's collider is enabled, so the key obeys the same lock
		// as the button; Q pauses only when not already paused.
		if( PRIDALIN.InputX.GetKeyDown( KeyCode.W ) && Jumpbtn.GetComponent<Collider>().enabled == true )
		{
			PC.Jumping();
			Jumpbtn.SendMessage( "ButtonClickEffect" );
		}
		
		if( PRIDALIN.InputX.GetKeyUp( KeyCode.Q ) )
		{
			if( IsGamePaused == false )
				PauseTheGameNow();
		}
	}
	
	public void DisableThis()
	{
		this.enabled = false;
	}
	
	public void EnableThis()
	{
		this.enabled = true;
	}
	
	void SetGameToPauseState()
	{
		CJS.enabled = false;
		IsGamePaused = true;
	}
	
	/// <summary>
	/// Input stays off for 1.1 seconds while the resume animation plays;
	/// SetResumeLevelAfterAnimation then restores the joystick, IsGamePaused and input and
	/// broadcasts to ZombieParent and all its children.
	/// </summary>
	public void SetGameToResumeState()
	{
		PTG.GameResumedAnimation();
		PRIDALIN.InputX.enabled = false;
		Invoke( "SetResumeLevelAfterAnimation", 1.1f );
		
	}
	
	void SetResumeLevelAfterAnimation ()
	{
		CJS.enabled = true;
		IsGamePaused = false;
		PRIDALIN.InputX.enabled = true;
		ZombieParent.BroadcastMessage("RedropDownZombieResumeTimeOnly");
		ZombieParent.BroadcastMessage("PlayWalkAnimation");
	}
	
	/// <summary>
	/// Pauses when the app goes to the background, but only if input is live and the game is not
	/// already paused.
	/// </summary>
	void OnApplicationPause ( bool pause )
	{
		if( pause == true )
		{
			if( PRIDALIN.InputX.enabled == true )
			{
				if( IsGamePaused == false )
					PauseTheGameNow();
			}
		}
	}
}
