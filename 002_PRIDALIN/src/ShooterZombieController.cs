/*
 * Makes a zombie fire periodically. Start schedules the first ShootThePlayer at 15 to 25 seconds,
 * and every call reschedules itself 5 to 10 seconds later whether or not it fired. A shot needs
 * the zombie unfrozen, moving and on the ground, and the game running; it fires a grenade, rocket
 * or bullet chosen by the object's name, then resumes walking after 1 second. The static
 * CanRestartShooting is cleared by the first instance whose Update sees it, so that one zombie
 * shoots at once.
 */
using UnityEngine;

public class ShooterZombieController : MonoBehaviour 
{
public ZombieController ZC;
public PlayerController PC;
public float TempSpeed;
public float RandomFireTime;
public ShooterZombieBulletPoolManager SZBPM;
public ShooterZombieGrenadePoolManager SZGPM;
public ShooterZombieRocketPoolManager SZRPM;
public static bool CanRestartShooting;
public bool IsWalkPending;
public SoundManager SM;
	void Start () 
	{
		RandomFireTime=Random.Range(15f,25f);
		Invoke("ShootThePlayer",RandomFireTime);
	}
	void Update () 
	{
	if(CanRestartShooting)
		{
		CanRestartShooting=false;
		ShootThePlayer();
		}		
	}
	
	public void ShootThePlayer()
	{
		// IsWalkPending stays true after a shot, so the next call restores the saved speed and
		// walk pose first. This matters because a skipped ResumeWalkAnimation leaves ZC.Speed at
		// 0, which would block the Speed>0 check below.
		ResumePendingWalkAnimation();
		if(!ZC.IsFreezed && !UIController.IsGamePaused && PC.IsPlayerAlive && ZC.Speed>0)
		{
			if(transform.localPosition.y==0)
			{
				// TempSpeed keeps the walking speed so both resume paths can restore it after the
				// firing pause.
				TempSpeed=ZC.Speed;
				ZC.Speed=0;
				IsWalkPending=true;
			
				if(gameObject.name.Contains ("_Grenade"))
					{			
						// The sign of the local x scale gives the firing direction.
						SZGPM.FireGrenadeFromPool(transform.localPosition.x,transform.localScale.x);
						SM.PlayPlayerShootingSound();
					}
				else if(gameObject.name.Contains ("_Rocket"))
					{
						SZRPM.FireRocketFromPool(transform.localPosition.x,transform.localScale.x);
						SM.PlayPlayerShootingSound();
					}
				else
					{
						SZBPM.FireBulletFromPool(transform.localPosition.x,transform.localScale.x);		
						SM.PlayPlayerShootingSound();
					}
			

			ZC.MainZombie.transform.localScale=ZC.Attack2Scale;
			Invoke("ResumeWalkAnimation",1);
		}
	}
		// Runs on every call, even when no shot fired, so the firing loop never stops on its own.
		RandomFireTime=Random.Range(5f,10f);
		Invoke("ShootThePlayer",RandomFireTime);
	}
	
	void ResumePendingWalkAnimation()
	{
		if(IsWalkPending && !ZC.IsFreezed && !UIController.IsGamePaused )
		{
		ZC.MainZombie.transform.localScale=ZC.Walk1Scale;
		ZC.Speed=TempSpeed;
		ZC.PlayWalkAnimation();
		IsWalkPending=false;
		}
		
	}
	
	void ResumeWalkAnimation()
	{
		if(!ZC.IsFreezed && !UIController.IsGamePaused )
		{
		ZC.MainZombie.transform.localScale=ZC.Walk1Scale;
		ZC.Speed=TempSpeed;
		ZC.PlayWalkAnimation();
		}	
	}
}
