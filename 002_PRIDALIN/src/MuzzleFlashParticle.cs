/*
 * Plays the muzzle flash particles when ShowMuzleParticle runs and stops them after the system's
 * duration.
 */
using UnityEngine;
using PRIDALIN;
public class MuzzleFlashParticle : MonoBehaviour 
{
	public ParticleSystem PS;
	public GameObject Player;
	public Vector3 Rotation;
	// Use this for initialization
	void Start () 
	{
		PS.Stop();
	}
	
 	void ShowMuzleParticle()
	{
 		Rotation = this.transform.localEulerAngles;
		PS.Play();
		Invoke ("StopMuzzleFlash",PS.duration+0f);

	}

	void StopMuzzleFlash ()
	{
		PS.Stop();
	}
}
