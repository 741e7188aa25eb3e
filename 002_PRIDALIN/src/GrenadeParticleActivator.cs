/*
 * Receives ActivateGrenadeExplosionParticle, plays the blast and its sound, hides the grenade and
 * starts the zombie distance checks. After 1.2 seconds it stops both and deactivates itself.
 */
using UnityEngine;

public class GrenadeParticleActivator : MonoBehaviour {
  public ParticleSystem PS;
  public GrenadeDistanceManager GDM;
  public SoundManager SM;

	void Start () {
	}
	
	void Update () {
	}

  private void ActivateGrenadeExplosionParticle() {
    PS.Play();
    SM.PlayPowerExplosionSound();
    GDM.GetAllGroundedZombies();
    this.gameObject.GetComponent<Renderer>().enabled = false;
    GDM.CanCalculateDistance = true;
    GDM.DistanceCalculation();
    

   this.Invoke("DisableAfterParticleComplete",1.2f);
  }

  private void DisableAfterParticleComplete() {
    PS.Stop();
    GDM.CanCalculateDistance = false;
    this.gameObject.SetActive(false);
  }
}
