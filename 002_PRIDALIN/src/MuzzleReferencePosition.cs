/*
 * Each frame, places MuzzleFlash at this object's world position and sets its local y rotation to
 * zero. Both branches of the facing check set y to zero; that check is based on the sign of
 * MainPlayerDirection's x scale.
 */
using UnityEngine;
using PRIDALIN;

public class MuzzleReferencePosition : MonoBehaviour {

	public Transform MuzzleFlash;
	public Vector3 ReferencePosition;
	public Transform MainPlayerDirection;
	public float ReferenceDirection;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		ReferenceDirection = MainPlayerDirection.localScale.x;
		ReferencePosition = transform.position;
		MuzzleFlash.localPosition = ReferencePosition;

		if(ReferenceDirection <0)
		{
			Vector3 newDir = MuzzleFlash.localEulerAngles;
			newDir.y = 0;
			MuzzleFlash.localEulerAngles = newDir;

		}
		else
		{
 
			Vector3 newDir = MuzzleFlash.localEulerAngles;
			newDir.y = 0;
			MuzzleFlash.localEulerAngles = newDir;

		}

 
	}
}
