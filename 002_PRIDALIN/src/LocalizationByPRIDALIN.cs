//--------------------------------------------------
using UnityEngine;
using PRIDALIN;
//--------------------------------------------------

public class LocalizationByPRIDALIN : MonoBehaviour 
{
	
	/// <summary>
	/// Edited in the Inspector; Update pushes it to the localization controller whenever it differs
	/// from lastLanguage.
	/// </summary>
	public PRIDALINLocalizationController.Language currentLanguage;	
	
	/// <summary>
	/// Initialized to Arabic, so Update pushes currentLanguage on the first frame whenever it is
	/// not Arabic.
	/// </summary>
	[HideInInspector]
	public PRIDALINLocalizationController.Language lastLanguage = PRIDALINLocalizationController.Language.Arabic; 
	public string SysLang;
	
//--------------------------------------------------

 
	// Initializations
	void Start () 
	{
		SysLang = Application.systemLanguage.ToString();
		string changedText  = "Hello World".TranslateIfAvailable();

	
	}
 
	// ------------------------
	// Check if language changed
	void Update () 
	{
		// Change current language
		if( lastLanguage != currentLanguage )
 		{
 			PRIDALINLocalizationController.Instance.CurrentLanguage = currentLanguage;
			// Recording the applied language makes the controller assignment happen once per
			// change rather than every frame.
			lastLanguage = currentLanguage;

		}
	
	}	
}
