/*
 * Copies the joystick's position into JoyStickPosition every frame so other code can read it.
 */
using UnityEngine;

public class SimpleMobileControls : MonoBehaviour {
	
	public MobileJoystick moveTouchPad;
	public Vector2 JoyStickPosition;
	
	void Start () {
	}

	void Update () {
		JoyStickPosition = new Vector2 (moveTouchPad.position.x, moveTouchPad.position.y);
	}
}
