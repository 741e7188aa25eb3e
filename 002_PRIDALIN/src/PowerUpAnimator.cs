/*
 * Floats an effect sprite upward while it fades out. GoUpAnimationWithAlpha moves the sprite to a
 * position, animates it 2 units up over 1 second and turns on the fade in Update.
 * OnAnimationComplete hides it 1.1 seconds later and moves it back to the start point.
 */
using UnityEngine;
using PRIDALIN;

public class PowerUpAnimator : MonoBehaviour 
{
	public GameObject PowerUP_T,PowerUP_I;
	public PRIDALINAnimationCurve UPCurve;
	public bool CanStartFadeOut=false;
	private Color TempColor;
	
	void Start () 
	{
	TempColor=transform.GetComponent<Renderer>().material.color;
	}
	void Update () 
	{
		// Alpha drops by 1 per second, so a fade from 1 takes about a second, matching the
		// 1-second rise.
		if(CanStartFadeOut && TempColor.a >0)
		{
			TempColor.a -= Time.deltaTime;
			transform.GetComponent<Renderer>().material.color=TempColor;
		}
	}
	
	
	void GoUpAnimationWithAlpha(Vector3 NewPosition)
	{
	// PowerUP_I keeps the start point for the later reset, and PowerUP_T becomes the target 2
	// units above it.
	PowerUP_I.transform.localPosition=PowerUP_T.transform.localPosition=transform.localPosition=NewPosition;
	Vector3 OffTarget=PowerUP_T.transform.localPosition;
	OffTarget.y+=2;
	
	PowerUP_T.transform.localPosition=OffTarget;
	TempColor=transform.GetComponent<Renderer>().material.color;
	TempColor.a=1;
	transform.GetComponent<Renderer>().material.color=TempColor;
	
	Animation2D.DoAnimate(transform,
		PowerUP_T.transform.localPosition,
		Animation2D.AnimationMode.LocalPosition,
		false,
		0,
		UPCurve,
		1,
		new Vector3(1,1,1)); 
		transform.GetComponent<Renderer>().enabled = true;
		CanStartFadeOut=true;
		Invoke("OnAnimationComplete",1.1f);
	}
	void OnAnimationComplete()
	{
		CanStartFadeOut=false;
		transform.localPosition=PowerUP_I.transform.localPosition;
		transform.GetComponent<Renderer>().enabled = false;
	}
}
