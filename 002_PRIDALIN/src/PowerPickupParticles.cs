/*
 * Plays the particle system when a pool manager sends ShowPowerParticle. After the system's
 * duration it stops the system and deactivates this object, which returns it to the pool.
 */
using UnityEngine;
using PRIDALIN;

public class PowerPickupParticles : MonoBehaviour 
{
	public ParticleSystem PS;
	public GameObject SpecificPowerInitial,SpecificPowerTarget;
	public PRIDALINAnimationCurve UpCurve;
	public CoinParticlesAnimation CPA;
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void ShowPowerParticle()
	{
		PS.Play();
		Invoke("DisablePowerParticle",PS.duration);
	}
	
	void DisablePowerParticle()
	{
		PS.Stop();
		gameObject.SetActive(false);
	}
	
}
