/*
 * Moves a grenade to a target position, explodes it one second later, then repeatedly checks the
 * player's horizontal distance. ActivateGrenade starts a chain of Invoke calls, and the object
 * deactivates itself two seconds after the explosion.
 */
using UnityEngine;
using PRIDALIN;

public class GrenadeDistanceFromPlayer : MonoBehaviour
{
	public PRIDALINAnimationCurve GrenadeCurve;
	public ParticleSystem PS;
	public bool CanCalculateDistance ;
	public float MinimumDistance = 1;
	public float Distance;
	public GameObject MainPlayerToGetDistance;
	public bool IsSendOnce = false;
	public PlayerController PC;
	public float PlayerOldDamageFactor;
	public float PlayerGrenadeDamageFactor;
	public SoundManager SM;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	void ActivateGrenade (Vector3 TargetPosi)
	{
		Animation2D.DoAnimate (
			this.transform,
			TargetPosi,
			Animation2D.AnimationMode.LocalPosition,
			false, 0,
			GrenadeCurve, 
			1, 
			new Vector3 (1, 1, 1));
		Invoke ("ShowExplosion", 1);
	}
	void ShowExplosion ()
	{
		SM.PlayPowerExplosionSound();
		PS.Play ();
		this.gameObject.GetComponent<Renderer>().enabled = false;
		IsSendOnce = false;
		Invoke("StartToCalculateDistanceFromPlayer",0);
		Invoke("DisableGrenadeOnFinish",2f);
	}
	void StartToCalculateDistanceFromPlayer ()
	{
		
		// Reschedules itself every 0.3 s while the object is active. The check below still runs on
		// the call that finds it inactive.
		if (this.gameObject.activeSelf) {
			Invoke ("StartToCalculateDistanceFromPlayer", 0.3f);
		}
		Distance = Mathf.Abs(this.transform.localPosition.x - MainPlayerToGetDistance.transform.localPosition.x);
		
		if (Distance < MinimumDistance && !IsSendOnce && !PlayerPowerPickUpManager.IsShielded) {
			// DamageFactor is raised by 0.3 only for the ChangeToWhite call, then restored; for
			// example, 1.0 becomes 1.3 and then 1.0 again. IsSendOnce allows one such call per
			// explosion, and ShowExplosion resets it.
			PlayerOldDamageFactor  = PlayerGrenadeDamageFactor = PC.DamageFactor;
			PlayerGrenadeDamageFactor += 0.3f;
			PC.DamageFactor = PlayerGrenadeDamageFactor;
			PC.ChangeToWhite();
			PC.DamageFactor = PlayerOldDamageFactor;
			IsSendOnce = true;
		}
	
	}
	
	void DisableGrenadeOnFinish(){

		CanCalculateDistance = false;
		Distance = 100;
		this.gameObject.SetActive(false);
	}
}
