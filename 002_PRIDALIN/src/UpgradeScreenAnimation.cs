/*
 * Animates the upgrade screen with PRIDALIN.Animation2D: Buttons[0] slides between
 * UpgradePanelInitial and UpgradePanelTarget while the other buttons scale between zero and one,
 * the shop screen slides between two markers, and the full-version popup scales between two
 * markers. Every show or hide except the popup's closing locks InputX at once and unlocks it after
 * the animation time. Start skips the intro and calls WUS.LetTheGameBegin behind the loading
 * screen when PlayerController.IsAutoRedirect is set.
 */
using UnityEngine;

public class UpgradeScreenAnimation : MonoBehaviour {



	public PRIDALIN.PRIDALINAnimationCurve ButtonsInCurvel;

	public GameObject[] Buttons;

	public float[] Delays;

	public PRIDALIN.PRIDALINAnimationCurve PopUpCurve;

	public GameObject UpgradePanelInitial;
	public GameObject UpgradePanelTarget;

	public FadeScreen FS;
	public SoundManager SM;

	public GameObject ShopInitialPosition;
	public GameObject ShopTargetPosition;

	public GameObject ShopScreenGO;
	public GameObject LoadingScreen;
	public WeaponUpgradeSystem WUS;

	public GameObject FullVersion;
	public GameObject FullVersionInitial;
	public GameObject FullVersionTarget;
	public GameObject FullVersionColliderBG;
	// Use this for initialization
	void Start () 
	{
		if( PlayerController.IsAutoRedirect == true )
		{
			LoadingScreen.SetActive(true);
			WUS.LetTheGameBegin();
		}
		else
		{
			PlayButtonInAnimation();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void PlayButtonInAnimation () 
	{
		FS.ScreenFadeOut();
		// Delays[i] staggers button i, so Delays needs at least as many entries as Buttons; the
		// panel runs 1 second and each button 0.5 seconds after its delay.
		PRIDALIN.Animation2D.DoAnimate ( Buttons[0].transform, UpgradePanelTarget.transform.localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, Delays[0], PopUpCurve, 1f, new Vector3( 1f,1f,1f ) );
		SM.PlayMenuSlidingSound();
		for(int i = 1; i< Buttons.Length; i++)
		{

			PRIDALIN.Animation2D.DoAnimate ( Buttons[i].transform, Vector3.one, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, Delays[i], PopUpCurve, 0.5f, new Vector3( 1f,1f,1f ) );
		}
		// Input unlocks after 1 second, matching the panel's 1 second run.
		Invoke("DisableInput",0);
		Invoke("EnableInput",1);
	}

	public void PlayButtonOutAnimation ()
	{
		FS.ScreenFadeIn();
		PRIDALIN.Animation2D.DoAnimate ( Buttons[0].transform, UpgradePanelInitial.transform.localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, Delays[0], PopUpCurve, 1f, new Vector3( 1f,1f,1f ) );
		for(int i = 1; i< Buttons.Length; i++)
		{
			
			PRIDALIN.Animation2D.DoAnimate ( Buttons[i].transform, Vector3.zero, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, Delays[i], PopUpCurve, 0.5f, new Vector3( 1f,1f,1f ) );
		}
		Invoke("DisableInput",0);
		Invoke("EnableInput",1);
	}


	public void PlayShopScreenInAnimation () 
	{
		PRIDALIN.Animation2D.DoAnimate ( ShopScreenGO.transform, ShopTargetPosition.transform.localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, 0f, ButtonsInCurvel, 1f, new Vector3( 1f,1f,1f ) );
		Invoke("DisableInput",0);
		Invoke("EnableInput",1);
	}
	
	public void PlayShopScreenOutAnimation ()
	{
		PRIDALIN.Animation2D.DoAnimate ( ShopScreenGO.transform, ShopInitialPosition.transform.localPosition, PRIDALIN.Animation2D.AnimationMode.LocalPosition, false, 0f, ButtonsInCurvel, 1f, new Vector3( 1f,1f,1f ) );
		Invoke("DisableInput",0);
		Invoke("EnableInput",1);
	}


	void EnableInput ()
	{
		PRIDALIN.InputX.enabled = true;
	}

	void DisableInput ()
	{
		PRIDALIN.InputX.enabled = false;
	}


	public void PlayFullVersionPopUpAnimation ()
	{
		// The background collider goes on before the popup grows so taps behind the popup hit it
		// instead of the screen's buttons; input unlocks at 0.6 seconds, just after the 0.5 second
		// scale.
		FullVersionColliderBG.SetActive(true);
		PRIDALIN.Animation2D.DoAnimate ( FullVersion.transform, FullVersionTarget.transform.localScale, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0, ButtonsInCurvel, 0.5f, new Vector3( 1f,1f,1f ) );
		Invoke("DisableInput",0);
		Invoke("EnableInput",0.6f);
	}
	
	public void PlayFullVersionPopDownAnimation ()
	{
		PRIDALIN.Animation2D.DoAnimate ( FullVersion.transform, FullVersionInitial.transform.localScale, PRIDALIN.Animation2D.AnimationMode.LocalScale, false, 0, ButtonsInCurvel, 0.5f, new Vector3( 1f,1f,1f ) );
		// The background stays until 0.6 seconds, after the 0.5 second shrink, so the screen
		// behind cannot be tapped while the popup is still visible.
		Invoke("DisableFullVersionBGCollider",0.6f);
	}

	void DisableFullVersionBGCollider ()
	{
		FullVersionColliderBG.SetActive(false);
	}


}
