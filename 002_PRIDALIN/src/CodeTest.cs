using UnityEngine;
using PRIDALIN;
public class CodeTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (InputX.GetKeyUp (KeyCode.R)) {
			
			// Toggles pause. Any other scale, such as 0.5, becomes 0.
			if (Time.timeScale == 0) {
				Time.timeScale = 1;
			} else {
				Time.timeScale = 0;
			}
		}
		
	}
}
