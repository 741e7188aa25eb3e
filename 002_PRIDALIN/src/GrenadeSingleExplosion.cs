/*
 * Spins a scattered grenade while it flies, then blows it up after a further random delay. At
 * landing the spin stops and grounded zombies are collected. The blast runs the distance checks
 * for two seconds, after which the grenade is hidden and moved back to zero.
 */
using UnityEngine;

public class GrenadeSingleExplosion : MonoBehaviour {
  public ParticleSystem PS;
  public bool CanRotate;
  float RotationSpeed;
  public GrenadeDistanceManager GDM;
  public SoundManager SM;

	void Start () {
    PS.Stop();
	}
	
	void Update () {
    if(CanRotate == true) {
      transform.Rotate(Vector3.forward * RotationSpeed * Time.deltaTime);
     }
	}

  void ExplsoionTimeReciever(float Delay) {
    CanRotate = true;
    this.Invoke("StopRotation",Delay);
    RotationSpeed = Random.Range(600f,900f);
    // For example, a flight of 1.1 seconds stops spinning at 1.1 and explodes between 2.1 and 2.6
    // seconds.
    Delay = Delay + Random.Range(1f, 1.5f);
    this.Invoke("ShowExplosion",Delay);
  }

  void StopRotation() {
    CanRotate = false;
    transform.localEulerAngles = Vector3.zero;
    GDM.GetAllGroundedZombies();
  }

  void ShowExplosion() {
    GDM.CanCalculateDistance = true;
    GDM.DistanceCalculation();
    PS.Play();
    SM.PlayPowerExplosionSound();
    this.gameObject.GetComponent<Renderer>().enabled = false;
    
    
    this.Invoke("DisableExplosionAfterCompleted", 2f);
  }
  
  void DisableExplosionAfterCompleted() {
    PS.Stop();
    GDM.CanCalculateDistance = false;
    this.gameObject.SetActive(false);
    this.transform.localPosition = Vector3.zero;
  }
}
