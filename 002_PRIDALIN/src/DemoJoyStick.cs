/*
 * Steers this object with a MobileJoystick reading and logs that reading every frame.
 */
using UnityEngine;

public class DemoJoyStick : MonoBehaviour {
	public MobileJoystick joystick1;

	void Start () {
	
	}

	void Update () {
		var delta = joystick1.position;
		print(delta);
		// A zero reading means no touch is active, and skipping it avoids normalizing a zero
		// vector.
		if(delta!=Vector2.zero){
			var Movement = new Vector3(delta.x,0,delta.y);
			transform.forward = Movement.normalized;
			transform.Translate(Vector3.forward*Time.deltaTime*10);
		}
	}
}
