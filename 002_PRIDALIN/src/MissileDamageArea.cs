/*
 * Sweeps a damage line from MissileSource to a moving MissileTarget. StartLineCast turns per-frame
 * line casts on and slides the target along LineCastCurve for 0.7 seconds. Two seconds later it
 * turns casting off and snaps the target back to MissileTargetInitial. While casting, the first
 * hit tagged Zombies gets ShowZombieExplosion.
 */
using UnityEngine;
using PRIDALIN;
public class MissileDamageArea : MonoBehaviour {

	public GameObject MissileSource;
	public GameObject MissileTarget;
	RaycastHit hit;
	public PRIDALINAnimationCurve LineCastCurve;
	public GameObject MissileTargetInitial;
	public GameObject MissileTargetTarget;
	public bool CanLineCast;
	Transform ZombieTargeted;
	public LayerMask PowerToMask;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (CanLineCast) {
			Damaging();
		}
		
	}
	public void Damaging()
	{
		// The mask is inverted, so layers in PowerToMask are ignored and all other layers can stop
		// the line.
		if(Physics.Linecast(MissileSource.transform.position,MissileTarget.transform.position,out  hit, ~PowerToMask))
		{
			string TargetedTag =string.Empty;
			TargetedTag = hit.transform.tag;
			ZombieTargeted = hit.transform;
			if(TargetedTag =="Zombies")
			{
				ZombieTargeted.SendMessage("ShowZombieExplosion");
			}
		}
	}
	 public void StartLineCast()
    {

        CanLineCast = true;
        Animation2D.DoAnimate(MissileTarget.transform, MissileTargetTarget.transform.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f, LineCastCurve, 0.7f, new Vector3(1f, 0f, 0f));


        Invoke("DisableLineCast", 2.0f);

    }

	void DisableLineCast()
	{
		CanLineCast = false;
		MissileTarget.transform.localPosition = MissileTargetInitial.transform.localPosition;
	}
}
