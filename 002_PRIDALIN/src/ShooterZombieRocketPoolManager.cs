/*
 * Fires shooter-zombie rockets from a pool. The first inactive rocket moves to the given x, is
 * mirrored by direction and is sent ActivateRocket with a target TargetXPoint away along the
 * direction's sign. Nothing fires when every rocket is busy.
 */
using UnityEngine;

public class ShooterZombieRocketPoolManager : MonoBehaviour 
{
public GameObject[] ZombieRocket;
public Vector3 SpawnPosition;
public float TargetXPoint;
public Vector3 TargetPosition;
int RocketIndex;
public Vector3 TargetDirection;
float LeftScale=.67f;
float RightScale=-.67f;
	void Start () 
	{
	}
	
	public void FireRocketFromPool(float XPosi, float Direction)
	{
	for(int i=0;i<ZombieRocket.Length;i++)
		if(!ZombieRocket[i].activeSelf)
			{
			SpawnPosition=ZombieRocket[i].transform.localPosition;
			SpawnPosition.x=XPosi;
			ZombieRocket[i].transform.localPosition=SpawnPosition;
			TargetPosition=SpawnPosition;
						
			if(Direction>0)
			{
			TargetPosition.x+=TargetXPoint;
			}
			else
			{
			TargetPosition.x-=TargetXPoint;
			}
			ZombieRocket[i].GetComponent<Renderer>().enabled=true;
			ZombieRocket[i].SetActive(true);
			
			TargetDirection=ZombieRocket[i].transform.localScale;
			// A negative direction gives an x scale of -0.67; zero or positive gives 0.67. Y and z
			// scale are kept from the rocket.
			if(Direction<0)
			{
			TargetDirection.x=RightScale;
			ZombieRocket[i].transform.localScale=TargetDirection;
			}
			else
			{
			TargetDirection.x=LeftScale;
			ZombieRocket[i].transform.localScale=TargetDirection;
			}

			ZombieRocket[i].SendMessage("ActivateRocket",TargetPosition);

			break;
			}
	}
}
