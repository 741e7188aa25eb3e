/*
 * Fires a volley. LauchTheMissiles moves the launcher to the player's x, then animates each
 * missile down to its target after that missile's own delay. The arrays are matched by index, so
 * each must have at least as many entries as Missiles.
 */
using UnityEngine;
using PRIDALIN;
public class MissileLauncher : MonoBehaviour 
{
	public GameObject[] Missiles;
	public GameObject[] MissilesTarget;
	public GameObject[] MissilesInitials;
	public PRIDALINAnimationCurve DownCurve;
	public Transform PlayerReferece;
	
	public float[] Delays;

	public MissileParticles[] MPs;
	public MissileDamageArea MDA;

	float NewDelay;

	// Use this for initialization
	void Start () 
	{
	
	}


	public void LauchTheMissiles()
	{
		Vector3 newPos = transform.localPosition;
		newPos.x = PlayerReferece.localPosition.x;
		this.transform.localPosition = newPos;

		float LengthTime = 0.7f;
		for(int i=0;i<Missiles.Length;i++)
		{
			Missiles[i].GetComponent<Renderer>().enabled = true;
			Animation2D.DoAnimate(Missiles[i].transform,MissilesTarget[i].transform.localPosition,Animation2D.AnimationMode.LocalPosition,false,Delays[i],DownCurve,LengthTime,new Vector3(0,1,0));
			// The explosion waits for the delay plus the fall; a delay of 0.5 gives 1.2 seconds.
			NewDelay = Delays[i]+LengthTime;
			MPs[i].ActivateExplosionParticles(NewDelay);
		}


		Invoke("ResetMissileParent",3.4f);

		// The damage sweep starts 0.7 seconds in, whatever the per-missile delays are.
		Invoke("StartLineCast",0.7f);
	}

	void StartLineCast()
	{
		MDA.StartLineCast();
	}

	void ResetMissileParent()
	{
		for(int i=0;i<Missiles.Length;i++)
		{
			Missiles[i].transform.localPosition = MissilesInitials[i].transform.localPosition;
		}
	}
}
