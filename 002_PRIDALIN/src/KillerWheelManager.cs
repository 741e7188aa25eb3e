/*
 * Releasing the wheel starts its spin, plays a sound and moves it to the target over four seconds.
 * At 4.1 seconds it snaps back to its start and stops spinning.
 */
using UnityEngine;
using PRIDALIN;

public class KillerWheelManager : MonoBehaviour {
  public bool isRealesed;
  public GameObject WheelTargetPosition;
  public GameObject WheelInitialPosition;
  public float RotationSpeed;
  public PRIDALINAnimationCurve WheelCurve;
  public SoundManager SM;

	void Start () {
	}
	
	void Update () {
  	if(isRealesed == true) {
      transform.Rotate(Vector3.back * RotationSpeed * Time.deltaTime);
    }
	}

  public void RealeseWheelPower() {
    isRealesed = true;
    SM.PlayWheelSound();
    Animation2D.DoAnimate(this.transform,WheelTargetPosition.transform.localPosition, Animation2D.AnimationMode.LocalPosition, false, 0f,WheelCurve, 4f,new Vector3(1f,0,0));
    // The extra tenth of a second lets the four-second move finish before the reset.
    this.Invoke("ResetWheelToInitialPosition",4.1f);
  }

  public void ResetWheelToInitialPosition() {
    transform.localPosition = WheelInitialPosition.transform.localPosition;
    isRealesed = false;
  }
}
