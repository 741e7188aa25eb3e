/*
 * Plays a missile's explosion after a delay: it starts the particles, plays the power explosion
 * sound and hides the missile's renderer, then stops the particles two seconds later.
 */
using UnityEngine;

public class MissileParticles : MonoBehaviour {
	public ParticleSystem PS;
	public SoundManager SM; 

	// Use this for initialization
	void Start () 
	{
		PS.Stop();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
 
	public void ActivateExplosionParticles(float Delay)
	{
		Invoke("ShowExplosion",Delay);
	}

	void ShowExplosion()
	{
		PS.Play();
		Invoke ("PlayExplostionSoundDelayed",0f);
		this.gameObject.GetComponent<Renderer>().enabled = false;
		Invoke ("FinishExplosion",2f);
	}

	void PlayExplostionSoundDelayed()
	{
		SM.PlayPowerExplosionSound();
	}

	void FinishExplosion()
	{
		PS.Stop();
	}

}
