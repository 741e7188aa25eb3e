/*
 * Fills UniqueRandomList with distinct values from Random.Range(min, max). It adds one value per
 * call, removes repeats and recurses until the list holds eight entries. The int overload is used,
 * so values run from min to max minus one, and that range must hold at least eight values for the
 * recursion to end.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomNumberController : MonoBehaviour 
{
	public List<float> UniqueRandomList = new List<float>();
	private float TestNumber;
	private float Counter;
	public int min;
	public int max;

	void Start () 
	{
	}

	public void GenerateRandomNumer()
	{
		for(int i=0;i<1;i++)
		{	
			TestNumber = Random.Range(min,max);
		
			UniqueRandomList.Add(TestNumber);
			for(int j=0;j<UniqueRandomList.Count;j++)
			{
				float Checker=UniqueRandomList[j];		
				Counter=0;
				for(int k=0;k<UniqueRandomList.Count;k++)
				{
					
					if(Checker==UniqueRandomList[k])
						{
							Counter++;
							if(Counter>1)
								{
									UniqueRandomList.Remove(UniqueRandomList[k]);
								}
						}
				}
			}
		}
		
		if(UniqueRandomList.Count <8)
		{
			GenerateRandomNumer();
		}
	}
}
