/*
 * Throws shooter-zombie grenades from a pool. Like the bullet pool, it moves the first inactive
 * grenade to the given x, but the target also gets the fixed height TargetY before ActivateGrenade
 * is sent. If every grenade is active, nothing is thrown.
 */
using UnityEngine;

public class ShooterZombieGrenadePoolManager : MonoBehaviour 
{
public GameObject[] ZombieGranads;
public Vector3 SpawnPosition;
public float TargetXPoint;
public Vector3 TargetPosition;
public float TargetY;
int BulletIndex;

	void Start () 
	{
	}
	
	public void FireGrenadeFromPool(float XPosi, float Direction)
	{
	for(int i=0;i<ZombieGranads.Length;i++)
		if(!ZombieGranads[i].activeSelf)
			{
			SpawnPosition=ZombieGranads[i].transform.localPosition;
			SpawnPosition.x=XPosi;
			ZombieGranads[i].transform.localPosition=SpawnPosition;
			TargetPosition=SpawnPosition;
			
			TargetPosition.y=TargetY;
			if(Direction>0)
			{
			TargetPosition.x+=TargetXPoint;
			}
			else
			{
			TargetPosition.x-=TargetXPoint;
			}
			// The renderer is switched on as well as the object, so the grenade is visible when it
			// is reused.
			ZombieGranads[i].GetComponent<Renderer>().enabled=true;
			ZombieGranads[i].SetActive(true);
			
			ZombieGranads[i].SendMessage("ActivateGrenade",TargetPosition);
			break;
			}
	}
}
