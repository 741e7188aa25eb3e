/*
 * Drives a full-screen fader by scaling it. ScreenFadeOut animates Fader to FaderInitial's scale
 * and deactivates it 0.5 s later. ScreenFadeIn animates Fader to FaderTarget's scale and leaves it
 * active, so hiding it again takes a ScreenFadeOut.
 */
using UnityEngine;
using PRIDALIN;
public class FadeScreen : MonoBehaviour {
	public GameObject Fader;
	public GameObject FaderInitial;
	public GameObject FaderTarget;
	public PRIDALINAnimationCurve FadeCurve;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void ScreenFadeOut(){
		Fader.SetActive(true);
		Animation2D.DoAnimate(
			Fader.transform, 
			FaderInitial.transform.localScale,
			Animation2D.AnimationMode.LocalScale,
			false, 0, 
			FadeCurve, 
			0.5f, 
			new Vector3(1,1,1)
			);

		Invoke("DisableFader",0.5f);
	}
	public void ScreenFadeIn(){
		Fader.SetActive(true);
		Animation2D.DoAnimate(
			Fader.transform, 
			FaderTarget.transform.localScale,
			Animation2D.AnimationMode.LocalScale,
			false, 0, 
			FadeCurve, 
			0.5f, 
			new Vector3(1,1,1)
			);
	}
	void DisableFader(){
		Fader.SetActive(false);
	}
}
