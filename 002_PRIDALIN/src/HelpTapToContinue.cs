/*
 * Clicking this collider dismisses the help screen, but only while InputX input is enabled.
 */
using UnityEngine;
using PRIDALIN;

public class HelpTapToContinue : MonoBehaviour {
  public SplashScreenManager SSM;

	void Start () {
	
	}

  void OnMouseUpAsButton() {
    if(InputX.enabled == true) {
      SSM.PlayHelpOutAnimation();
    }
  }
}
