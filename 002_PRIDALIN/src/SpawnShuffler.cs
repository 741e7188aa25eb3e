/*
 * Every ten seconds picks ten distinct random indexes in [min, max) and uses them to set the x of
 * each spawn point, its matching power target and any power resting at local y 20 to a value from
 * PossiblePosition. Update starts a cycle whenever AutoChange is false and schedules
 * ShuffleThePosition, which clears the list and regenerates it; GenerateRandomNumer calls
 * SetSpawnAndTargetToRandomPosition once the list is full.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnShuffler : MonoBehaviour {

	private int TestNumber;
	private int Counter;
	public bool AutoChange ;
	public int min;
	public int max;
	public float[] PossiblePosition;
	
	public GameObject[] SpawnPoints;
	public GameObject[] PowerTargets;
	public GameObject[] PowersOriginal;
	public bool IsAnyPowerOnField;
	public List<int> UniqueRandomList = new List<int>();
	void Start () 
	{
		
		
	}
	

	void Update ()
	{
		if(!AutoChange)
		{
			GenerateRandomNumer();
			AutoChange = true;
			Invoke( "ShuffleThePosition", 10f );
		}
			
	}

	private void ShuffleThePosition()
	{
	 	AutoChange = false;
		UniqueRandomList.Clear();
		GenerateRandomNumer();
		
	}

	/// <summary>
	/// Spawn point v and power target v read the same list entry, so each pair always shares one x;
	/// list values are used as PossiblePosition indexes, so min and max must stay inside its
	/// bounds.
	/// </summary>
	private void SetSpawnAndTargetToRandomPosition()
	{
		for(int v = 0; v<SpawnPoints.Length; v++)
		{
			Vector3 SpawnPosition = SpawnPoints[v].transform.localPosition;
			SpawnPosition.x = PossiblePosition[ UniqueRandomList[ v ] ];
			SpawnPoints[v].transform.localPosition = SpawnPosition;	
			
			Vector3 PowerTargetPosition = PowerTargets[v].transform.localPosition;
			PowerTargetPosition.x = PossiblePosition[ UniqueRandomList[ v ] ];
			PowerTargets[v].transform.localPosition = PowerTargetPosition;
			
		}
		
			
		for(int i = 0; i< PowersOriginal.Length; i++)
		{
			if( PowersOriginal[i].transform.localPosition.y == 20f)
			{
				Vector3 PowerPosition = PowersOriginal[i].transform.localPosition;
				PowerPosition.x = PossiblePosition[ UniqueRandomList[ i ] ];
				PowersOriginal[i].transform.localPosition = PowerPosition;
			}
		}
		
	}

	/// <summary>
	/// Each call adds one Random.Range(min, max) value, with max excluded, removes a repeated
	/// value, then calls itself until ten distinct values are held.
	/// </summary>
	private void GenerateRandomNumer()
	{
		for(int i =0; i<1; i++)
		{
			TestNumber = Random.Range( min, max );
			UniqueRandomList.Add( TestNumber );
		
			for(int j=0; j<UniqueRandomList.Count; j++)
			{
				float CheckedValue = UniqueRandomList[j];
				Counter = 0;
				for(int k=0; k<UniqueRandomList.Count; k++)
				{
					if(CheckedValue == UniqueRandomList[k] )
					{
						Counter++;
						if( Counter > 1 )
						{
							UniqueRandomList.Remove( UniqueRandomList[k] );
						}
					}				
				}
			}
		}	
			if(UniqueRandomList.Count<10)
			{
				GenerateRandomNumer();
			}
			if(UniqueRandomList.Count > 9)
			{
				SetSpawnAndTargetToRandomPosition();
			}
		
	}
}
