/*
 * Drives one power-up pickup: after a random wait it drops the object from its spawn point to a
 * ground target with a 2D animation. When ActivateSpecificPower is called, it applies the effect
 * chosen by the GameObject's exact name and sends the object back to spawn. Timing runs through
 * Invoke: ShowPowerRealesEffect or WelcomePower schedules PowerComes, which reopens CanPowerDown
 * and calls PowerDropDownAnimation. That closes the gate so a fall cannot restart mid-drop, and it
 * schedules the ground handlers. Freeze and radiation walk the zombie hierarchy under
 * ZombieSetRoot and message the zombies standing on the ground.
 */
using UnityEngine;
using PRIDALIN;

public class PowerController : MonoBehaviour 
{
	public KillerWheelManager KWM;
	public GameObject PowerSpawnPosition;
	public GameObject InitialTargetPosition;
	public PlayerController PC;
	public RandomNumberController RNC;
	public CoinManager CM;
	public PowerParticleManager PPM;
	public CoinParticleManager CPM;
	public GameObject PowerUpObject;
	public GameObject ZombieSetRoot;
	public PlayerPowerPickUpManager PlayerPowerPick;
	public MissileLauncher ML;
	public GrenadeExposion GE;
	public SpawnShuffler SSF;
	public PowerAISystem PAIS;
	public SoundManager SM;
	public float RandomDelay;
	/// <summary>
	/// Gate for starting a drop: cleared when a fall begins and set again by PowerComes or a reset,
	/// so one fall runs at a time.
	/// </summary>
	public bool CanPowerDown=true;
	/// <summary>
	/// First character of the object's name, parsed in WelcomePower as a one-based index into
	/// RNC.UniqueRandomList.
	/// </summary>
	public string PowerNumber;
	public  PRIDALINAnimationCurve PowerDownCurve;
	/// <summary>
	/// Fall duration in seconds; it is also the delay before OnReachToGround, so the AI system
	/// starts as the animation ends.
	/// </summary>
	private float AnimLength=0.6f;
	public LevelManager LM;
	public Transform MainPlayer;
	void Start () 
	{
	
	}
	
	 /// <summary>
	 /// Every matched branch ends with ResetPowerToSpawnPosition; a name that matches no branch
	 /// gets only the rescheduled drop from the first call.
	 /// </summary>
	 public void ActivateSpecificPower()
	{
		// Queues the next drop 10 to 20 seconds out before the effect runs, so each collected
		// pickup re-arms itself.
		ShowPowerRealesEffect();
		// Doller Power
		if(gameObject.name=="1DollerPower(1)" || gameObject.name=="1DollerPower(2)" || gameObject.name=="1DollerPower(3)")
		{
			SM.PlayShieldedSound();
			CPM.ActivateCoinParticleFromPool(transform.localPosition);
			ResetPowerToSpawnPosition();
		}
		// Freez
		else if(gameObject.name=="2FreezePower")
		{
			SM.PlayFreezeSound();
			FindZombiesOnField("Freeze");
			ResetPowerToSpawnPosition();
		}
		// GrenadeExplosion
		else if(gameObject.name=="3GrenadePower")
		{
			SM.PlayPowerExplosionSound();
			GE.ShowExplosion(transform.localPosition);
			ResetPowerToSpawnPosition();
		}
		// Life	
		else if(gameObject.name=="4HealPower")
		{
			PC.IncreaseHealth();
			SM.PlayShieldedSound();
			
			ResetPowerToSpawnPosition();
		}	
		// MissileLaunch
		else if(gameObject.name=="5MissilePower")
		{
			ML.LauchTheMissiles();
			ResetPowerToSpawnPosition();
		}
		// PowerUP(Shield)
		else if(gameObject.name=="6SheildPower")
		{
			SM.PlayShieldedSound();
			PlayerPowerPick.ConvertToShield();
			ResetPowerToSpawnPosition();
		}
		// Radiation
		else if(gameObject.name=="7RadiationPower")
		{
			FindZombiesOnField("Radiation");		
			SM.PlayRadiationSound();
			ResetPowerToSpawnPosition();
		}
		// Rubber Wheel
		else if(gameObject.name=="8WheelPower")
		{
			KWM.RealeseWheelPower();
			ResetPowerToSpawnPosition();
		}		
		
		
	}
	
	/// <summary>
	/// Looks two levels below ZombieSetRoot: active children tagged ZombyTypes, then their children
	/// tagged Zombies. A PowerName other than Radiation or Freeze sends nothing.
	/// </summary>
	private void FindZombiesOnField(string PowerName)
		{
			foreach (Transform MainChildZomby in ZombieSetRoot.transform)
				{
					if(MainChildZomby.tag=="ZombyTypes" && MainChildZomby.gameObject.activeSelf==true)
						{
							foreach (Transform SecondChildZomby in MainChildZomby)
								{	
									if(SecondChildZomby.tag=="Zombies")
											{
												
												// only zombies touching the ground are affected
													if(SecondChildZomby.localPosition.y==0)
														{
																if(PowerName=="Radiation")
																	{
																		// SendMessage uses its default require-receiver
																		// option here, so the zombie object needs a matching
																		// method or Unity logs an error.
																		SecondChildZomby.SendMessage("ZombyKilledByRadiationPower");
																	}
																	else if(PowerName=="Freeze")
																		{
																			SecondChildZomby.SendMessage("ZombyStoppedByFreezerPower");	
																		}
																
														}

											}								
								}		
		
		
					}
				}
		}
	
	/// <summary>
	/// The particle is placed before the position changes, so it appears where the power was
	/// collected; only the heal power also starts the floating effect on PowerUpObject.
	/// </summary>
	void ResetPowerToSpawnPosition()
	{
		PPM.ActivatePowerParticleFromPool(transform.localPosition);
	if(gameObject.name=="4HealPower")
	{
	PowerUpObject.SendMessage("GoUpAnimationWithAlpha", transform.localPosition);
	}	
	transform.localPosition=PowerSpawnPosition.transform.localPosition;
	// Reopens the gate so a later PowerComes or bonus drop can start.
	CanPowerDown=true;			
	}
	
	/// <summary>
	/// Unlike ResetPowerToSpawnPosition, this stops any running drop animation before snapping
	/// back, and it shows no particles.
	/// </summary>
	void ResetRemianingPower()
	{
	Animation2D.StopAndRemoveAllAnimations(transform);
	transform.localPosition=PowerSpawnPosition.transform.localPosition;	
	}
	
	void ShowPowerRealesEffect()
	{
	Invoke("PowerComes",Random.Range(10f,20f));	
	}
	
	/// <summary>
	/// Also cancels a pending PowerComes, so no drop fires after the level ends.
	/// </summary>
	void ResetPowerAfterLevelCompleted()
	{
	Animation2D.StopAndRemoveAllAnimations(transform);
	transform.localPosition=PowerSpawnPosition.transform.localPosition;
	CancelInvoke("PowerComes");
	}
	
	/// <summary>
	/// Non-coin powers cancel any pending drop and reschedule it with a delay from the shared list.
	/// For example, the name 3GrenadePower gives PowerNumber "3" and the delay UniqueRandomList[2].
	/// The name must start with a digit, and the list must have at least that many entries.
	/// </summary>
	void WelcomePower()
	{
		// Cancelled for every power, including the three coin objects.
		CancelInvoke("PowerDropDownAnimation");
		
		if(gameObject.name!="1DollerPower(1)" && gameObject.name!="1DollerPower(2)" && gameObject.name!="1DollerPower(3)")
		{
		CancelInvoke("PowerComes");
		PowerNumber=gameObject.name.Substring(0,1);
		
		RandomDelay=RNC.UniqueRandomList[(int.Parse(PowerNumber)-1)];
		
		Invoke("PowerComes",RandomDelay);
		}
	}
	
	void PowerComes()
	{
		CanPowerDown=true;
		PowerDropDownAnimation();
	}
	
	void PowerDropDownAnimation()
	{
	// Every condition must hold: the player is alive, the game is not paused, the object is still
	// above y=1, the gate is open and the kill limit is not reached. Otherwise nothing is
	// scheduled and the power waits for its next PowerComes.
	if( PC.IsPlayerAlive && !UIController.IsGamePaused)
		if(transform.localPosition.y>1 && CanPowerDown && LM.KilledCounter!=LM.KillLimit)
		{
			if(MainPlayer.localPosition.y==0)
			{
				if(!gameObject.name.Contains("DollerPower") && !LevelManager.IsLevelCompleted)
				{
				}
			}
			
		Animation2D.DoAnimate(
			transform,
			InitialTargetPosition.transform.localPosition,
			Animation2D.AnimationMode.LocalPosition,
			false,
			0,
			PowerDownCurve,
			AnimLength,
			new Vector3(0,1,0));
		CanPowerDown=false;
		// OnReachToGround fires at 0.6 seconds, when the fall ends; the landing sound follows at
		// 0.9 seconds.
		Invoke("OnReachToGround",AnimLength);
		Invoke("ActivatePowerOnReachToGround",.9f);
		}
	}
	
	void ActivatePowerOnReachToGround()
	{
		SM.PlayPlayerZombiePowerDownSound();
	}
	
	void OnReachToGround()
	{
		PAIS.StartPowerAISystem();
	}
	
	
	/// <summary>
	/// Drops this object after a random 1 to 5 second wait.
	/// </summary>
	public void BonusPowerAfterLevelCompleted()
	{
		float WaitingPeriod=Random.Range(1f,5f);
		Invoke("DropDownDollerPower",WaitingPeriod);
	}
	void DropDownDollerPower()
	{
	// Same gates as the normal drop but without the kill-limit check. No OnReachToGround is
	// scheduled, so the AI system is not started.
	if( PC.IsPlayerAlive && !UIController.IsGamePaused)
		if(transform.localPosition.y>1 && CanPowerDown)
			{
			CanPowerDown=false;
			if(MainPlayer.localPosition.y==0)
			{
				
			}
			Animation2D.DoAnimate(
			transform,
			InitialTargetPosition.transform.localPosition,
			Animation2D.AnimationMode.LocalPosition,
			false,
			0,
			PowerDownCurve,
			AnimLength,
			new Vector3(0,1,0));
			Invoke("ActivatePowerOnReachToGround",.9f);
			}
	}
	
}
