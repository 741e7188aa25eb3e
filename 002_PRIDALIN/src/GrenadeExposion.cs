/*
 * Scatters a cluster of grenades from a spawn point. Each grenade is animated toward its paired
 * target over a random 1 to 1.2 seconds with a small sideways jitter, and is sent that same
 * duration so it knows when it lands.
 */
using UnityEngine;
using PRIDALIN;

public class GrenadeExposion : MonoBehaviour {
  public GameObject[] Grenades;
  public GameObject[] GrenadesTarget;
  public PRIDALINAnimationCurve ExplosionCurve;

	void Start () {
    
	}
	
	void Update () {
	}

  public void ShowExplosion(Vector3 SpawnPosition) {
    this.transform.localPosition = SpawnPosition;
    for(int i =0; i< Grenades.Length; i++) {
      float RotationDuration = Random.Range(1f, 1.2f);
      
      Grenades[i].GetComponent<Renderer>().enabled = true;
      Grenades[i].SetActive(true);
      Vector3 GrenadeTargetPosition = GrenadesTarget[i].transform.localPosition;
      // Spawn heights above -0.5 lower the target by 1.4, so a target at y 0 becomes -1.4.
      if(SpawnPosition.y > -0.5f) {
        GrenadeTargetPosition.y = GrenadesTarget[i].transform.localPosition.y - 1.4f;
      }
      GrenadeTargetPosition.x = GrenadeTargetPosition.x + Random.Range(0f,0.5f);
      Animation2D.DoAnimate(Grenades[i].transform,GrenadeTargetPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, ExplosionCurve, RotationDuration,new Vector3(1f, 1f, 1f));
      Grenades[i].SendMessage("ExplsoionTimeReciever",RotationDuration);     
   }
  }
}
