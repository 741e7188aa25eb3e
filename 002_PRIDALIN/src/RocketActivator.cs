/*
 * Lets a launched rocket hit zombies. GetAllGroundedZombies snapshots the zombies at or below y=1
 * under ZombieRoot. DistanceCalculation then re-runs every 0.2 seconds while CanCalculateDistance
 * is set, comparing the rocket's world x with each zombie's local x. The first zombie that is
 * closer than MinimumDistance and exactly on the ground is sent ShowZombieExplosion, and the
 * rocket stops and deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class RocketActivator : MonoBehaviour 
{
	/// <summary>
	/// Parallel to AllGroundedZombies: index i holds the distance for zombie i.
	/// </summary>
	public List<float> DistanceFromEachZombie= new List<float>();
	public List<Transform> AllGroundedZombies=new List<Transform>();
	public Transform ZombieRoot;
	public bool CanCalculateDistance;
	public float MinimumDistance;
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	public void GetAllGroundedZombies()
	{
		AllGroundedZombies.Clear();
		DistanceFromEachZombie.Clear();
		foreach (Transform MainChildZomby in ZombieRoot)
			{
				if(MainChildZomby.tag=="ZombyTypes" && MainChildZomby.gameObject.activeSelf==true)
					{
						foreach (Transform SecondChildZomby in MainChildZomby)
							{	
								if(SecondChildZomby.tag=="Zombies")
										{
											
											// zombies near the ground become rocket targets
												if(SecondChildZomby.localPosition.y<=1)
													{		
															AllGroundedZombies.Add(SecondChildZomby);
															// The starting 50 is overwritten on the first
															// DistanceCalculation pass.
															DistanceFromEachZombie.Add(50);
													}

										}								
							}							
					}
			}
	}
	public void DistanceCalculation()
	{
		if(CanCalculateDistance)
		{
		for(int i=0;i<AllGroundedZombies.Count;i++)
			{
				// Example: a rocket at x=3 and a zombie at x=5 give 2, which counts as a hit if
				// MinimumDistance is above 2.
				DistanceFromEachZombie[i]=Mathf.Abs(transform.position.x-AllGroundedZombies[i].localPosition.x);
				
				if(DistanceFromEachZombie[i]<MinimumDistance)
				{
					// Zombies between 0 and 1 stay tracked, but they are hit only once they reach
					// y exactly 0.
					if(AllGroundedZombies[i].localPosition.y==0)
						{
							AllGroundedZombies[i].SendMessage("ShowZombieExplosion");
							AllGroundedZombies.Remove(AllGroundedZombies[i]);
							DistanceFromEachZombie.Remove(DistanceFromEachZombie[i]);
							StopRocketOnFinish();
							break;
						}
				}
			}
			// Rescheduled even after a hit; later calls do nothing while the flag stays false.
			Invoke("DistanceCalculation",0.2f);
		}		
	}
	
	public void StopRocketOnFinish()
	{
		CanCalculateDistance=false;
		gameObject.SetActive(false);
	}
}
