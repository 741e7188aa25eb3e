/*
 * Gives a popup button press feedback through scale and color, and on release quits unless the
 * object is named NoToExitPopUp, then closes the popup.
 */
using UnityEngine;
using PRIDALIN;
using PRIDALIN.Ads;

public class ExitPopUpSelecton : MonoBehaviour
{
	public Color DefaultColor;
	public Color TouchedColor;
	public Vector3 TouchedScale;
	public Vector3 DefaultScale;
	public float ScaleFactor = 1.25f;
	private string ObjectName = string.Empty;
	public ExitPopManager EPM;
	void Start()
	{
		ObjectName = gameObject.name;
		DefaultScale = transform.localScale;
		// Overwrites any Inspector values; with ScaleFactor 1.25 a scale of (1,1,1) becomes
		// (1.25,1.25,1.25) while pressed.
		TouchedScale = DefaultScale * ScaleFactor;
	}
	void Update()
	{
		if(InputX.GetKeyUp(KeyCode.Escape))
		{
		}
	}
	private void OnMouseDown()
	{
		transform.localScale = TouchedScale;
		transform.GetComponent<Renderer>().material.color =  TouchedColor;
	}
	private void OnMouseUp()
	{
		transform.localScale = DefaultScale;
		transform.GetComponent<Renderer>().material.color = DefaultColor;
		
	}
	private void OnMouseUpAsButton()
	{

		if(ObjectName == "NoToExitPopUp")
		{
		}
		else
		{
			EPM.ExitTheGame();
		}
		// Empty status makes AndroidHardwareBack ignore Escape until DisableTransBG restores it.
		AndroidHardwareBack.CurrentGameStatus = string.Empty;
		EPM.PopDownExit();
	}
}
