using UnityEngine;

/// <summary>
/// Shows the next upgrade for PowerIndex while the pointer is over this object's collider and hides
/// it on leave.
/// </summary>
public class TouchOverButton : MonoBehaviour {

	public WeaponUpgradeProperty WUProp;
	public int PowerIndex;

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnMouseEnter ()
	{
		WUProp.ShowNextUpgrade ( true, PowerIndex );
	}

	void OnMouseExit ()
	{
		WUProp.ShowNextUpgrade ( false, PowerIndex );
	}
}
