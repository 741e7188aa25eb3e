/*
 * Fires one grenade from a fixed pool. The first inactive grenade is placed at the player and
 * animated eight units to the side, down to y -2, in half a second. One second later it is told to
 * explode. Launched indexes wait in a queue so each delayed StartExplosition call triggers
 * grenades in the order they were fired.
 */
using UnityEngine;
using PRIDALIN;
using System.Collections.Generic;

public class GrenadeLauncherPoolManager : MonoBehaviour {
 
  private Queue<int> indexes = new Queue<int>();
  public GameObject[] GrenedArray;
  public Vector3 GrenadeTargetPosition;
  public Vector3 GrenadeSpawnPosition;
  public PRIDALINAnimationCurve GrenadeCurve;
  public Vector3 OffSet;
  public Transform PlayerReferencePosition;
  public Transform RefDirection;
  public PlayerController PC;
  public Transform PlayerJumpReferencePosition;

  void Start () {
   
	}
	
	void Update () {
	}

  public void LaunchTheGrenade() {
    for(int i=0; i<GrenedArray.Length; i++) {
      if(GrenedArray[i].activeSelf == false) {
        // While jumping, only the spawn point is raised to half a unit above the jump reference,
        // and the target's y is overwritten below anyway.
        if(PC.isJump == true) {
          GrenadeTargetPosition = GrenadeSpawnPosition = PlayerReferencePosition.position;
          GrenadeSpawnPosition.y = PlayerJumpReferencePosition.position.y + 0.5f;
        }
        else {
          GrenadeTargetPosition = GrenadeSpawnPosition = PlayerReferencePosition.position;
        }
        // A scale x under 1 adds 8 to x, otherwise 8 is subtracted. For example, player x 2 gives
        // a target x of 10 or -6.
        if(RefDirection.localScale.x < 1f) {
          GrenadeTargetPosition.x +=8f;
          GrenadeTargetPosition.y =-2f;
        }
        else {
          GrenadeTargetPosition.x -=8f;
          GrenadeTargetPosition.y =-2f;
        }
        GrenedArray[i].transform.localPosition = GrenadeSpawnPosition - OffSet;
        GrenedArray[i].SetActive(true);
        GrenedArray[i].GetComponent<Renderer>().enabled =true;
        // StartExplosition takes this index from the queue one second later, in launch order.
        indexes.Enqueue(i);
        Animation2D.DoAnimate(GrenedArray[i].transform,GrenadeTargetPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, GrenadeCurve, 0.5f,new Vector3(1f, 1f, 0f));
   		  this.Invoke("StartExplosition",1f);
        // Returning after the first free grenade limits each call to one launch, and a full pool
        // launches and queues nothing.
        return;
      }
    }
	}
  
	private void StartExplosition () {
		GrenedArray[indexes.Dequeue()].SendMessage("ActivateGrenadeExplosionParticle");
	}
  
  public void ResetGrenateOnReload() {
    for(int i=0; i<GrenedArray.Length; i++) {
      if(GrenedArray[i].activeSelf == true) {
      GrenedArray[i].SetActive(false);
      }
    }
  }
}
