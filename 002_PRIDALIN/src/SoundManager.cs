/*
 * Plays game sounds through this object's AudioSource and owns the global sound toggle. The
 * zombie-down, power-explosion, zombie-attack and zombie-explosion sounds are rate-limited. Each
 * clears its own flag when played, and an Invoke sets the flag back after a short delay, so calls
 * inside that window are ignored. OffTheSound and OnTheSound set AudioListener.volume and the
 * static IsSoundOn, which SoundChecker reads 0.25 seconds after Start to show the matching button
 * texture.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public AudioClip ClickSound,CountDownTimeSound,PZPDownSound,
					 ZombieExplositionSound,PlayerDeathSound,
					 ZombieAttackingSound, PlayerShootingSound,
					 MileeAttackSound, ShieldSound, ExplosionSound,
					 CoinCollectedSound,JumpSound,WheelSound,
					 MenuSlidingSound,ZombieDownSound1,
					 ZombieDownSound2,ButtonPlayClickSound,
					 ReloadingSound,PlayerHurtSound,RadiationSound,
					 FreezeSound,RIPSound,TitleSound;
    
					 /// <summary>
					 /// Index 0 is the sound-off texture and index 1 the sound-on texture.
					 /// </summary>
					 public Texture[] SoundButtonTexture;
	public GameObject SoundButton;
	public GameObject SoundButtonPlayArea;
	/// <summary>
	/// Static, so the setting outlives scene loads and is shared by every instance.
	/// </summary>
	public static bool IsSoundOn=true;
	public Color[] SoundColor;
	/// <summary>
	/// Only index 2 is read, by PlayRIPSound.
	/// </summary>
	public AudioClip[] ASArray;
	public bool CanZombieExplosionSound=true,CanZombieAttackSound=true,CanPlayZombiDownSound=true,CanPowerExplosionSound=true;
		void Start () 
		{
			
			// Skipped when scene index 1 is loaded; in any other scene the button texture is
			// synced after 0.25 seconds.
			if(Application.loadedLevel!=1)
			{
		Invoke("SoundChecker",0.25f);
			}
		}

private void FindObjIfRequired()
{
if(!SoundButton)
{
}
}
		
		public void PlayRIPSound()
		{
		// Setting the clip and calling Play restarts the source's main clip; one-shot sounds
		// already playing carry on.
		GetComponent<AudioSource>().clip=ASArray[2];
		GetComponent<AudioSource>().Play();
		}

		public void PlayFreezeSound()
		{
		GetComponent<AudioSource>().PlayOneShot(FreezeSound);
		}
		public void PlayRadiationSound()
		{
		GetComponent<AudioSource>().PlayOneShot(RadiationSound);
		}
		
		public void PlayPlayerHurtSound()
		{
		GetComponent<AudioSource>().PlayOneShot(PlayerHurtSound);
		}
		
		public void PlayReloadingSound()
		{
		GetComponent<AudioSource>().PlayOneShot(ReloadingSound);
		}
		
		public void PlayZombieDownSound()
		{
			if(CanPlayZombiDownSound)
			{
		// Getting Random Sound
		int DSound=Random.Range(1,100)%2;
		
		if(DSound==0)
		GetComponent<AudioSource>().PlayOneShot(ZombieDownSound1);
			else
			GetComponent<AudioSource>().PlayOneShot(ZombieDownSound2);
			// Further zombie-down sounds are ignored for 1 second.
			CanPlayZombiDownSound=false;
			Invoke("EnableZombieDownSound",1);			
		}
		}
		void EnableZombieDownSound()
		{
		CanPlayZombiDownSound=true;
		}
		
		public void PlayButtonClickSound()
		{
		GetComponent<AudioSource>().PlayOneShot(ButtonPlayClickSound);
		}
		public void PlayWheelSound()
		{
		GetComponent<AudioSource>().PlayOneShot(WheelSound);
		}
		
		public void PlayJumpSound()
		{
		GetComponent<AudioSource>().PlayOneShot(JumpSound);
		}
		
		public void PlayCoinCollectedSound()
		{
		GetComponent<AudioSource>().PlayOneShot(CoinCollectedSound);
		}
		
		public void PlayPowerExplosionSound()
		{
			// Overlapping power explosions play once per second at most.
			if(CanPowerExplosionSound)
			{
		GetComponent<AudioSource>().PlayOneShot(ExplosionSound);
			CanPowerExplosionSound=false;
			Invoke("EnablePowerExplosionSound",1);	
			}
		}
		void EnablePowerExplosionSound()
		{
		CanPowerExplosionSound=true;
		}
		
		public void PlayShieldedSound()
		{
		GetComponent<AudioSource>().PlayOneShot(ShieldSound);
		}
		public void PlayMileeAttackSound()
		{
		GetComponent<AudioSource>().PlayOneShot(MileeAttackSound);
		}
		
		public void PlayPlayerShootingSound()
		{
		GetComponent<AudioSource>().PlayOneShot(PlayerShootingSound);
		}
		
		public void PlayZombieAttackingSound()
		{
			// Further attack sounds are ignored for 0.8 seconds.
			if(CanZombieAttackSound)
			{
		CanZombieAttackSound=false;
		GetComponent<AudioSource>().PlayOneShot(ZombieAttackingSound);
		Invoke("EnableZombieAttackSound",.8f);
			}
		}
		void EnableZombieAttackSound()
		{
		CanZombieAttackSound=true;
		}
		
		public void PlayCountDownSound()
		{
		GetComponent<AudioSource>().PlayOneShot(CountDownTimeSound);
		}
		
		public void PlayPlayerZombiePowerDownSound()
		{
		GetComponent<AudioSource>().PlayOneShot(PZPDownSound);
		}
		
		public void PlayZombieExplosionSound()
		{
			// Further zombie explosions are ignored for 0.75 seconds.
			if(CanZombieExplosionSound)
			{
		GetComponent<AudioSource>().PlayOneShot(ZombieExplositionSound);
			CanZombieExplosionSound=false;
			Invoke("EnableExplosionSound",.75f);
			}
		}
		void EnableExplosionSound()
		{
		CanZombieExplosionSound=true;
		}
		
		public void PlayPlayerDeathSound()
		{
		GetComponent<AudioSource>().PlayOneShot(PlayerDeathSound);
		}
		
		public void OffTheSound()
		{
		
		// Both buttons get the off texture. Setting AudioListener.volume to 0 mutes all audio in
		// the scene, not just this source.
		Material SoundButtonMaterial=SoundButtonPlayArea.GetComponent<Renderer>().material;
		Texture TempTexture=SoundButtonTexture[0];
		SoundButton.GetComponent<Renderer>().material.mainTexture=TempTexture;
		SoundButtonMaterial.mainTexture=TempTexture;
		AudioListener.volume=0;
		IsSoundOn=false;
		}
		
		public void OnTheSound()
		{
		// Mirror of OffTheSound: index 1 texture, full listener volume.
		Material SoundButtonMaterial=SoundButtonPlayArea.GetComponent<Renderer>().material;
		Texture TempTexture=SoundButtonTexture[1];
		SoundButton.GetComponent<Renderer>().material.mainTexture=TempTexture;
		SoundButtonMaterial.mainTexture=TempTexture;
		AudioListener.volume=1;
		IsSoundOn=true;
		}
		
		public void PlayTitleSound()
		{
		GetComponent<AudioSource>().PlayOneShot(TitleSound);
		}
		
			/// <summary>
			/// Scene index 3 updates only SoundButtonPlayArea, and every other scene updates only
			/// SoundButton, so the button used by the loaded scene must be assigned.
			/// </summary>
			public void SoundChecker()
				{

					FindObjIfRequired();

						if(IsSoundOn)
							{

								if(Application.loadedLevel==3)						
									{				
										SoundButtonPlayArea.GetComponent<Renderer>().material.mainTexture=SoundButtonTexture[1];
									}
									else
									{
										SoundButton.GetComponent<Renderer>().material.mainTexture=SoundButtonTexture[1];
									}								
							}	
							else
							{

								if(Application.loadedLevel==3)						
									{				
										SoundButtonPlayArea.GetComponent<Renderer>().material.mainTexture=SoundButtonTexture[0];
									}
									else
									{
										SoundButton.GetComponent<Renderer>().material.mainTexture=SoundButtonTexture[0];
									}
							}
				}
		
		public void PlayMenuSlidingSound()
		{
		GetComponent<AudioSource>().PlayOneShot(MenuSlidingSound);
		}
		
		void Awake()
		{
		}
}
