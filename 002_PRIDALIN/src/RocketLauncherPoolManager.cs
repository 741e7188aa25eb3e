/*
 * Fires player rockets from a pool. LaunchTheRocket takes the first inactive rocket, places it at
 * the spawn point minus OffSet, mirrors it against RefDirection, animates it over 1.5 seconds and
 * starts its RocketActivator hit checks. Each launch queues its index, and StopRocketOnFinish
 * removes indices in launch order 1.51 seconds later. ResetRocketLauncherOnReload deactivates
 * every rocket.
 */
using UnityEngine;
using PRIDALIN;
using System.Collections.Generic;

public class RocketLauncherPoolManager : MonoBehaviour 
{
public GameObject[] RocketArray;
public Vector3 RocketTargetPosition,RocketSpawnPosition,OffSet;
public PRIDALINAnimationCurve RocketCurve;
public Transform PlayerReferencePosition,RefDirection;
public PlayerController PC;
public Transform PlayerJumpReferencePosition;
/// <summary>
/// First-in, first-out list of launched indices. Every launch waits the same 1.51 seconds, so each
/// timed StopRocketOnFinish removes the index of the launch that scheduled it.
/// </summary>
private Queue<int> indexes=new Queue<int>();
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Fires the first inactive rocket, or none if all are busy. While the player is jumping, the
	/// spawn of the previous launch is reused and the target is 15 from it.
	/// </summary>
	public void LaunchTheRocket()
	{
	for(int i=0;i<RocketArray.Length;i++)
		if(!RocketArray[i].activeSelf)
			{
			if(PC.isJump)
				{
				RocketTargetPosition=RocketSpawnPosition;
				}
				else
				{
				RocketTargetPosition=RocketSpawnPosition=PlayerReferencePosition.position;	
				}
			// An x scale below 1 sends the target to +x, otherwise to -x. Example: a spawn at x=4
			// with scale 1 targets x=-11.
			if(RefDirection.localScale.x<1)
			{
			RocketTargetPosition.x+=15f;
			}
			else
			{
			RocketTargetPosition.x-=15f;
			}
			
			
			RocketArray[i].transform.localPosition=RocketSpawnPosition-OffSet;
			RocketArray[i].SetActive(true);
			RocketArray[i].GetComponent<Renderer>().enabled=true;
			indexes.Enqueue(i);
			
			Vector3 TempDirection=RocketArray[i].transform.localScale;
			// Sets the rocket's x scale to the negative of RefDirection's x scale; the rocket's y
			// and z scale are kept.
			TempDirection.x=RefDirection.localScale.x*-1f;
			RocketArray[i].transform.localScale=TempDirection;
			
			Animation2D.DoAnimate(
			RocketArray[i].transform,
			RocketTargetPosition,
			Animation2D.AnimationMode.LocalPosition,
			false,
			0,
			RocketCurve,
			1.5f,
			new Vector3(1,1,0));
			
			RocketActivator RA=RocketArray[i].GetComponent<RocketActivator>();
			
			// The flag must be set before DistanceCalculation, which does nothing without it. The
			// zombie list is taken once, at launch.
			RA.CanCalculateDistance=true;
			RA.GetAllGroundedZombies();
			RA.DistanceCalculation();
			// 1.51 seconds is just past the 1.5-second flight, so a rocket that hit nothing is
			// stopped once it reaches its target.
			Invoke("StopRocketOnFinish",1.51f);
			break;
			}
	}
	
	void StopRocketOnFinish()
	{
		int index=indexes.Dequeue();
		if(RocketArray[index].activeSelf)
		{
		RocketArray[index].SendMessage("StopRocketOnFinish");
		}
	}
	
	public void ResetRocketLauncherOnReload()
	{
	for(int i=0;i<RocketArray.Length;i++)
		if(RocketArray[i].activeSelf)
			{
				// Pending StopRocketOnFinish calls stay queued, but they message only rockets that
				// are still active.
				RocketArray[i].SetActive(false);
			}		
	}
}
