/*
 * Finds active zombies near the ground and, while CanCalculateDistance is true, checks every
 * quarter second how far each one is along x from this object. Any zombie at y 0 that is closer
 * than MinimumDistance explodes. GetAllGroundedZombies must run first so the two lists line up
 * index for index.
 */
using System.Collections.Generic;
using UnityEngine;

public class GrenadeDistanceManager : MonoBehaviour {
  public Transform ZombieRoot;
  public List<float> DistanceFromEachZombie = new List<float>();
  public List<Transform> AllGroundedZombies = new List<Transform>();
  public bool CanCalculateDistance;
  public float MinimumDistance;

	void Start () {
    
	}
	
	void Update () {
	
	}

  public void GetAllGroundedZombies() {
    AllGroundedZombies.Clear();
    DistanceFromEachZombie.Clear();
    foreach(Transform ZombieType in ZombieRoot) {
      if(ZombieType.tag == "ZombyTypes" && ZombieType.gameObject.activeSelf == true) {

        foreach (Transform ZombyVariant in ZombieType) {
          if(ZombyVariant.tag == "Zombies") {
            if (ZombyVariant.localPosition.y <= 1f) {
              AllGroundedZombies.Add (ZombyVariant);
              DistanceFromEachZombie.Add(50f);
            }
          }
        }
      }
    }
  }

  public void DistanceCalculation() {
    if(CanCalculateDistance == true) {
      for(int i=0; i< AllGroundedZombies.Count; i++) {
        // For example, this object at x 3 and a zombie at local x 5.5 give 2.5, which triggers the
        // explosion if MinimumDistance is 3.
        DistanceFromEachZombie[i] = Mathf.Abs (this.transform.position.x - AllGroundedZombies[i].localPosition.x);
        if(DistanceFromEachZombie[i] < MinimumDistance) {
          if(AllGroundedZombies[i].localPosition.y==0) {
            AllGroundedZombies[i].SendMessage("ShowZombieExplosion");
            // Stepping i back stops the entry that shifted into slot i from being skipped.
            AllGroundedZombies.Remove(AllGroundedZombies[i]);
            DistanceFromEachZombie.Remove(DistanceFromEachZombie[i]);
            i--;
          }
        }
      }
      this.Invoke("DistanceCalculation", 0.25f);
    }
  }
}
