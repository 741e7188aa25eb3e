/*
 * Pools power pickup particle objects: the first inactive entry is moved to the given position,
 * enabled, made visible and told to play. If every entry is active, no particle shows.
 */
using UnityEngine;

public class PowerParticleManager : MonoBehaviour 
{
public GameObject[] PowerParticleArray;
	void Start () 
	{
	}
	void Update () 
	{
	}
	public void ActivatePowerParticleFromPool(Vector3 SpawnPosition)
	{
	for(int i=0;i<PowerParticleArray.Length;i++)
		if(!PowerParticleArray[i].activeSelf)
			{
			PowerParticleArray[i].transform.localPosition=SpawnPosition;
			PowerParticleArray[i].SetActive(true);
			PowerParticleArray[i].SendMessage("ShowPowerParticle");
			PowerParticleArray[i].GetComponent<Renderer>().enabled=true;
			break;
			}
	}
}
