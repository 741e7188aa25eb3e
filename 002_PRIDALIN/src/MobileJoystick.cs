/*
 * Treats one touch that begins in the screen's left half, inset 50 pixels, as a virtual joystick.
 * When that touch begins, its point becomes the anchor and the background and knob are shown.
 * Later frames for that finger move the knob, clamp it to max from the anchor, and publish the
 * offset times ten in position. When that finger ends or is cancelled, position resets to zero and
 * the graphics are hidden. The showing flag changes only after colorTweenTime, through Invoke, so
 * the knob starts following after that delay.
 */
using UnityEngine;
using System;

public class MobileJoystick : MonoBehaviour {
	public GameObject movementbg;
	public GameObject movementjoystick;

	public float colorTweenTime = .1f;
	private Rect validMovementStartingArea;
	private float tapTolerance = 1;
	private float touchedMovementFingerDownAt;
	public Vector2 position;
	public Vector2 JoyStickPosition;
	private bool validMovementClick; 
	private bool movementStickShowing;
	public float max = 0.1f;
	/// <summary>
	/// -1 means no finger owns the joystick, and only one finger is tracked at a time.
	/// </summary>
	private int movementFingerId = -1;

	public PlayerController PC;
	public Camera JoyStickCam;
	void Start () {
		// For example, on a 1920x1080 screen the area spans x from 50 to 910 and y from 50 to
		// 1030.
		validMovementStartingArea = new Rect(50,50, Screen.width/2-100, Screen.height-100);
	}

	void Update () {
		foreach (Touch touch in PRIDALIN.InputX.touches) {
			if (touch.phase == TouchPhase.Began && movementFingerId == -1 && validMovementStartingArea.Contains(touch.position)) {
				SetMovementAnchor (touch.position);
				touchedMovementFingerDownAt = Time.time;
				movementFingerId = touch.fingerId;
			}
			if(touch.phase == TouchPhase.Ended||touch.phase == TouchPhase.Canceled){
				if(movementFingerId == touch.fingerId){
					movementFingerId = -1;
					position = Vector2.zero;
					HideMovementJoystick();
				}
			}
			// A touch that ended this frame fails this test, because its id was just cleared to
			// -1.
			if (movementFingerId == touch.fingerId && Time.time > touchedMovementFingerDownAt) {
				if (movementStickShowing) {
					UpdateMovement (touch.position);
				} else {
					ShowMovementJoystick();
				}
			}
		}
	}

	void PlayIdleAnimation(){
		PC.PlayIdleAnimation();
	}

	void UpdateMovement(Vector3 newPos) {
		// The coordinates are divided by screen size, so max is measured as a fraction of the
		// screen.
		movementjoystick.transform.localPosition = new Vector3(newPos.x/Screen.width, newPos.y/Screen.height,0);
		movementjoystick.transform.localPosition = LimitJoystickPosition(movementbg.transform.localPosition, movementjoystick.transform.localPosition);
		// With max at 0.1, the clamped offset times ten has a length of at most 1.
		position = (movementjoystick.transform.localPosition -movementbg.transform.localPosition)*10;
	}
	
	Vector3 LimitJoystickPosition(Vector3 anchor, Vector3 downPosition){
		if(Vector3.Distance(anchor, downPosition) > max){
			var direction = downPosition - anchor;
			direction.Normalize();
			return direction * max + anchor;
		}
		return downPosition;
	}

	void Disable(){
	}

	void SetMovementAnchor(Vector3 newPos){
		JoyStickPosition = JoyStickCam.ScreenToWorldPoint(newPos);
		transform.localPosition = JoyStickPosition;
		movementbg.transform.localPosition = movementjoystick.transform.localPosition = new Vector3(newPos.x/Screen.width, newPos.y/Screen.height,0);
		position = Vector2.zero;
		ShowMovementJoystick ();
	}
	
	void ShowMovementJoystick() {
		movementbg.GetComponent<Renderer> ().enabled = true;
		movementjoystick.GetComponent<Renderer> ().enabled = true;
		Invoke ("SetMovementStickShowing", colorTweenTime);
	}
	
	void HideMovementJoystick() {
		movementbg.GetComponent<Renderer> ().enabled = false;
		movementjoystick.GetComponent<Renderer> ().enabled = false;
		Invoke ("SetMovementStickHidden", colorTweenTime);
	}
	
	void SetMovementStickShowing(){
		movementStickShowing = true;
	}
	
	void SetMovementStickHidden() {
		movementStickShowing = false;
	}
}
