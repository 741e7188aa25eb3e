/*
 * Fades a blood spot's material alpha after StartFadingOut, while a point text fades and floats
 * up. StartFadingOut shows the renderer and the text, sets the text alpha to 1 and animates the
 * text toward PointTextT. Update then lowers both alphas each frame until the spot is hidden and
 * reset to DefaultColor. ResetPointText runs 1.1 s later, hides the text and moves it back to
 * PointTextI.
 */
using UnityEngine;
using PRIDALIN;

public class BloodSpotFade : MonoBehaviour {
	public Color DefaultColor;
	public Color CurrentColor;
	public bool IsFaddingOut;
	public float FadingSpeed = 1;
	public PRIDALINAnimationCurve UpCurve;
	public TextMesh PointTextMesh;
	public GameObject PointText;
	public GameObject PointTextT;
	public GameObject PointTextI;
	public TextMesh AlphaText;
	public Color PointTempColor;
	// Use this for initialization
	void Start () {
		DefaultColor = new Color(0.5f,0.5f,0.5f,1);
		PointTempColor = AlphaText.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(IsFaddingOut){

			CurrentColor = transform.GetComponent<Renderer>().material.color;
			if(PointTempColor.a > 0){
				// Text alpha falls at 1 per second whatever FadingSpeed is, so it reaches zero
				// after about one second.
				PointTempColor.a -= Time.deltaTime;
				AlphaText.color = PointTempColor;
			}

			if(CurrentColor.a > 0){
				CurrentColor.a -= Time.deltaTime * FadingSpeed;
				this.gameObject.GetComponent<Renderer>().material.color = CurrentColor;
			}else if(CurrentColor.a < 0.1f){
				IsFaddingOut = false;
				this.gameObject.GetComponent<Renderer>().enabled = false;
				this.gameObject.GetComponent<Renderer>().material.color = DefaultColor;
			}

		}
	
	}
	
	public void StartFadingOut(){
		this.gameObject.GetComponent<Renderer>().enabled = true;
		IsFaddingOut = true;

		PointText.SetActive(true);
		PointTempColor = AlphaText.color;
		PointTempColor.a = 1;
		AlphaText.color = PointTempColor;
		Animation2D.DoAnimate(
			PointText.transform, 
			PointTextT.transform.localPosition, 
			Animation2D.AnimationMode.LocalPosition, 
			false, 0, 
			this.UpCurve, 
			1, 
			new Vector3(1, 1, 1)
			);

		Invoke("ResetPointText",1.1f);
	}
	void ResetPointText(){
		PointText.SetActive(false);
		PointText.transform.localPosition =  PointTextI.transform.localPosition;
		PointTempColor = AlphaText.color;
		PointTempColor.a = 1;
		AlphaText.color = PointTempColor;
	}
}
