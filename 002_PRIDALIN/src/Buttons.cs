using UnityEngine;

/// <summary>
/// One button of the PRIDALINAdsScreen dialog: the button object, its highlight component (added by
/// the screen's Start) and the name of the screen method it runs, e.g. "Action_Ok" or "Action_Cancel".
/// </summary>
[System.Serializable]
public class Buttons
{
	public GameObject BtnObj;
	public PRIDALINButtonCallBack buttonCallBack;
	public string MethodToCall;

	/// <summary>
	/// Runs the named method on the dialog after the given delay in seconds; the methods are private,
	/// so they are reached by name.
	/// </summary>
	public void Delegate(string methodToCall, int delay)
	{
		PRIDALINAdsScreen.Instance.Invoke(methodToCall, delay);
	}
}
