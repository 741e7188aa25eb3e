using UnityEngine;
using PRIDALIN;

public class ButtonClickValidation : MonoBehaviour {
	/// <summary>
	/// When a player presses a button in the game, this class will execute to prevent multiple clicks.
	/// </summary>
	public float Dealy;
	public Vector3 DefaultScale;
	public Vector3 TouchedScale;
	private float ScaleFactor = 1.125f;
	// Use this for initialization
	void Start () {
		DefaultScale = this.transform.localScale;
		// With the 1.125 factor, a scale of 2 grows to 2.25 while pressed.
		TouchedScale = DefaultScale * ScaleFactor;
	}
	void ButtonClickEffect(){
		// Turning the collider off blocks further clicks until Dealy seconds pass.
		this.gameObject.GetComponent<Collider>().enabled = false;
		Invoke("ReEnableThisButton",Dealy);
	}
	void ReEnableThisButton(){
		this.gameObject.GetComponent<Collider>().enabled = true;
	}
	void OnMouseDown(){
		// Scale changes only while InputX is enabled, so disabled input shows no press feedback.
		if(InputX.enabled){
			this.transform.localScale = TouchedScale;
		}
	}
	void OnMouseUp(){
		if(InputX.enabled){
			this.transform.localScale = DefaultScale;
		}
	}
	void OnMouseUpAsButton(){
		if(InputX.enabled){
			this.transform.localScale = DefaultScale;
		}
	}
}
