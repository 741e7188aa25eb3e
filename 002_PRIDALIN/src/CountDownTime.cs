/*
 * Runs the countdown before play. OnEnable fades the screen, disables InputX, resets the player's
 * health and camera, and calls StartCountDown 0.3 s later. StartCountDown schedules four countdown
 * sounds plus grow and shrink animations for the counter objects at the times in Dealys, which
 * needs at least four entries. Five seconds later, ActivatePlayAreaNow welcomes the player,
 * rebuilds the random number list and destroys the countdown object.
 */
using UnityEngine;
using PRIDALIN;

public class CountDownTime : MonoBehaviour
{
	public float[] Dealys;
	public GameObject[] CounterObjects;
	public PRIDALINAnimationCurve PopUpCurve;
	public GameObject[] TargetScales;
	public GameObject ZombiesParent;
	public GameObject ControllerObj;
	public PlayerController PC;
	public RandomNumberController RNC;
	public SoundManager SM;
	public GameObject MainCountDownObject;
	public FadeScreen FS;
	float DelayVariation = 0.2f;
	
	// Use this for initialization
	void Awake ()
	{
	}
	
	public void StartTheGame ()
	{
		StartCountDown ();
		ZombiesParent.SetActive (true);
		ControllerObj.SetActive (true);
	}
	void PlayCountDownSound ()
	{
		SM.PlayCountDownSound ();
	}
	public void StartCountDown ()
	{
		// Each sound plays DelayVariation (0.2 s) after its counter's Dealys time.
		Invoke ("PlayCountDownSound", Dealys [0] + DelayVariation);
		Invoke ("PlayCountDownSound", Dealys [1] + DelayVariation);
		Invoke ("PlayCountDownSound", Dealys [2] + DelayVariation);
		Invoke ("PlayCountDownSound", Dealys [3] + DelayVariation);
		
		// The loop stops before the last entry, which the code below addresses as index 3. That
		// counter grows to TargetScales[1] and shrinks after 1.5 s instead of 1.1 s.
		for (int i = 0; i < CounterObjects.Length - 1; i++) {
			Animation2D.DoAnimate (
				CounterObjects [i].transform,
				TargetScales [0].transform.localScale,
				Animation2D.AnimationMode.LocalScale, false, 
				Dealys [i], 
				PopUpCurve, 
				1, 
				new Vector3 (1, 1, 1));
			Animation2D.DoAnimate (
				CounterObjects [i].transform,
				new Vector3 (0, 0, 0),
				Animation2D.AnimationMode.LocalScale, false, 
				Dealys [i] + 1.1f, 
				PopUpCurve, 
				0, 
				new Vector3 (1, 1, 1));
		}
		Animation2D.DoAnimate (
			CounterObjects [3].transform,
			TargetScales [1].transform.localScale,
			Animation2D.AnimationMode.LocalScale, false, 
			Dealys [3], 
			PopUpCurve, 
			1, 
			new Vector3 (1, 1, 1));
		Animation2D.DoAnimate (
			CounterObjects [3].transform,
			new Vector3 (0, 0, 0),
			Animation2D.AnimationMode.LocalScale, false, 
			Dealys [3] + 1.5f, 
			PopUpCurve, 
			0, 
			new Vector3 (1, 1, 1));
		
		Invoke ("ActivatePlayAreaNow", 5);
	}
	void ActivatePlayAreaNow ()
	{
		PC.WelcomePlayer ();
		// The list is cleared before regenerating so that numbers from an earlier round are
		// dropped.
		RNC.UniqueRandomList.Clear ();
		RNC.GenerateRandomNumer ();
		Destroy (MainCountDownObject);
	}
	void OnEnable ()
	{
		ControllerObj.SetActive (true);
		FS.ScreenFadeOut ();
		Invoke ("StartCountDown", 0.3f);
		InputX.enabled = false;
		PC.ResetHealth ();
		PC.ResetCamPosition ();
	}
}
