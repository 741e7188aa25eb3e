/*
 * Fires shooter-zombie bullets from a pool. The first inactive bullet keeps its y and z, moves to
 * the given x and is sent ActivateBullet with a target TargetXPoint away. A positive direction
 * aims at +x, and zero or negative aims at -x.
 */
using UnityEngine;

public class ShooterZombieBulletPoolManager : MonoBehaviour 
{
public GameObject[] ZombieBullets;
public Vector3 SpawnPosition;
public float TargetXPoint;
public Vector3 TargetPosition;
int BulletIndex;

	void Start () 
	{
	}
	
	public void FireBulletFromPool(float XPosi, float Direction)
	{
	for(int i=0;i<ZombieBullets.Length;i++)
		if(!ZombieBullets[i].activeSelf)
			{
			SpawnPosition=ZombieBullets[i].transform.localPosition;
			SpawnPosition.x=XPosi;
			ZombieBullets[i].transform.localPosition=SpawnPosition;
			TargetPosition=SpawnPosition;
						
			if(Direction>0)
			{
			TargetPosition.x+=TargetXPoint;
			}
			else
			{
			TargetPosition.x-=TargetXPoint;
			}
			ZombieBullets[i].SetActive(true);
			
			ZombieBullets[i].SendMessage("ActivateBullet",TargetPosition);
			break;
			}
	}
}
