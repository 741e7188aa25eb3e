/*
 * Holds per-pellet settings and active flags. Each Show method marks its pellet active at a fixed
 * index: 0 incendiary, 1 ice, 2 poison, 3 healing. It then reschedules itself every RepeatInterval
 * seconds for that index.
 */
using UnityEngine;

[System.Serializable]
public class PelletsDataProperty  
{
 	public string Name;
	public int UpgradeNo;
	public bool[] CanUseThisPower;
 
	public int[] Interval;
	
}


public class PelletsController : MonoBehaviour 
{ 
 
	public PelletsDataProperty[] PDP;

	public string[] PowerName;
	public int[] UpgradeLevel;
 
	public int[] RepeatInterval;
	/// <summary>
	/// The Show methods write indices 0 to 3, so this array and RepeatInterval need at least four
	/// entries.
	/// </summary>
	public bool[] CurrentActivePellets;



	public void ShowIncendiaryPellets()
	{
		CurrentActivePellets[0] = true;
		Invoke ("ShowIncendiaryPellets",RepeatInterval[0]);
	}
	public void ShowIcePellets()
	{
		CurrentActivePellets[1] = true;
		Invoke ("ShowIcePellets",RepeatInterval[1]);
	}
	public void ShowPoisonPellets()
	{
		CurrentActivePellets[2] = true;
		Invoke ("ShowPoisonPellets",RepeatInterval[2]);
	}
	public void ShowHealingPellets()
	{
		CurrentActivePellets[3] = true;
		Invoke ("ShowHealingPellets",RepeatInterval[3]);
	}

	void Start()
{

 
 

}

 
}
