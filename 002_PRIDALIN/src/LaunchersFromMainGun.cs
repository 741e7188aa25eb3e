/*
 * Counts main-gun shots and fires a grenade or rocket every RepeatInterval shots for the current
 * upgrade level, choosing by this object's name.
 */
using UnityEngine;

public class LaunchersFromMainGun : MonoBehaviour {
  public int[] RepeatInterval;

  public int FireCounter = 0;
  
  public int UpgradeLevel;

  public GrenadeLauncherPoolManager GLPM;
  public RocketLauncherPoolManager RLPM;

  void Start () {

  }

  void Update () {
    
  }
  
  public void IncrementFireCounter() {
    if(UpgradeLevel > 0) {
      FireCounter ++;

      // Level 1 uses RepeatInterval[0]; with an interval of 5, the fifth shot fires and the count
      // resets. Upgrade level 0 never counts.
      if(FireCounter >= RepeatInterval[UpgradeLevel -1]) {
        if(gameObject.name == "01GrenadeLaucher") {
          GLPM.LaunchTheGrenade();
        }
        else {
          RLPM.LaunchTheRocket();
        }
        FireCounter = 0;
      }
    }
  }
}
