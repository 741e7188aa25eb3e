/*
 * Shows a modal dialog of title, ad and OK/cancel quads seen through its own camera, with
 * PRIDALIN.InputX off while it is visible. Start registers the singleton, publishes the colors as
 * statics, attaches a callback to each button and hides the object. ShowDialog lays out the quads
 * and activates the object. Update matches mouse raycasts to buttons by object name. Cancel hides
 * the dialog after 0.1 s and restores input, while OK quits.
 */
using UnityEngine;
using System;

public class PRIDALINAdsScreen : MonoBehaviour 
{	
	public Transform TitleMessageQuad;
	public Transform AdsQuad;
	public Transform OkCanelQuad;
	public Camera assignedCamera;
	
	[Header("Selection Colors")]
	public Color NormalColor = new Color(0f,0f,0f,1f);
	public Color ActiveColor = new Color(0f,0f,1f,1f);
	
	/// <summary>
	/// Static copies, set in Start, so every PRIDALINButtonCallBack can read the colors without
	/// holding a reference.
	/// </summary>
	public static Color _NormalColor;
	public static Color _ActiveColor;
	
	public Buttons[] buttons;
	public static PRIDALINAdsScreen Instance;
	private Vector2 ScreenSize;
	private bool ShowBannerAdsAfterCancel;
	/// <summary>
	/// Callback tinted on the last press. The next release resets it to the normal color, whether
	/// or not a button is hit.
	/// </summary>
	private PRIDALINButtonCallBack lastCallBack;
	
	void OnDrawGizmos()
	{
		// Editor-only lookup that fills unset references from children with these exact names.
		if(!assignedCamera)
		{
			assignedCamera = transform.FindChild("__PRIDALIN_AdScreenCamera").GetComponent<Camera>();
		}
		if(!TitleMessageQuad)
		{
			TitleMessageQuad = transform.FindChild("1_TitleQuad");
		}
		if(!AdsQuad)
		{
			AdsQuad = transform.FindChild("2_AdsQuad");
		}
		if(!OkCanelQuad)
		{
			OkCanelQuad = transform.FindChild("3_OkCancelQuad");
		}	
	}
	
	void Start()
	{
		Instance = this;
		_NormalColor = NormalColor;
		_ActiveColor = ActiveColor;
		for(int a = 0; a < buttons.Length; a++)
		{
			buttons[a].buttonCallBack = buttons[a].BtnObj.AddComponent<PRIDALINButtonCallBack>();
		}
		
		// Starts hidden, and ShowDialog is what activates it.
		this.enabled = false;
		this.gameObject.SetActive(false);		
	}
	
	private bool canShowAds = true;

	private void Action_Cancel()
	{
		// Delayed by 0.1 s through Invoke by name, so renaming HideSelf breaks this call.
		Invoke("HideSelf",0.1f);
	}
	
	private void Action_Ok()
	{
		Invoke("QuitApp",0.1f);
	}
	
	private void QuitApp()
	{
		Application.Quit();
	}
	
	private void FindScreenSize()
	{
		ScreenSize = new Vector2(Screen.width,Screen.height);
	}
	
	private void OnlyParentXScale(Transform p, float xScale)
	{
		// Detaching the first child lets the parent stretch on x while the child keeps its world
		// scale once reattached. p needs at least one child.
		Transform firstChild = p.GetChild(0);
		
		firstChild.parent = null;
			Vector3 s = p.localScale;
			s.x = xScale;
			
			p.localScale = s;
		firstChild.parent = p;
	}
	
	public void ShowDialog(bool showBannerAdsAfterCancel)
	{		
	
		// Ignored during the first 3 real seconds after startup and while the dialog is already
		// shown.
		if(Time.realtimeSinceStartup < 3 || this.gameObject.activeInHierarchy)
		{
			return;
		}

		PRIDALIN.InputX.enabled = false;
		
		float AdsOriginalHeight = 0;	
		float AdsOriginalWidth = 0;
		
		float OriginalHeight = 0;
		float OriginalWidth = 0;
		
		OriginalHeight = AdsOriginalHeight;			
		OriginalWidth =  AdsOriginalWidth;
		
		// Finding New Adsquad Scale Values ------		
		Vector3 ScaleTitle = TitleMessageQuad.localScale;
		// With both original sizes zero, a non-negative title x scale is kept and the ad quad gets
		// height 0. Title and OK/cancel then sit half their own heights from center, so a title y
		// scale of 2 puts it at y 1.
		ScaleTitle.x = Mathf.Max(ScaleTitle.x,10*assignedCamera.aspect*OriginalWidth);
		
		AdsQuad.localScale = new Vector3(ScaleTitle.x,10*OriginalHeight,1f);
		
		// Setting new Quad Positions
		Vector3 newTitlePos = new Vector3(0,0,1.282602f);
		newTitlePos.y = ((AdsQuad.localScale.y+TitleMessageQuad.localScale.y)/2);
		TitleMessageQuad.transform.localPosition = newTitlePos;
		
		Vector3 newOkPos = new Vector3(0,0,1.282602f);
		newOkPos.y = -1*((AdsQuad.localScale.y+OkCanelQuad.localScale.y)/2);
		OkCanelQuad.localPosition = newOkPos;
		
		OnlyParentXScale(TitleMessageQuad,ScaleTitle.x);
		OnlyParentXScale(OkCanelQuad,ScaleTitle.x);
		
		this.enabled = true;
		this.gameObject.SetActive(true);
		
		ShowBannerAdsAfterCancel = showBannerAdsAfterCancel;		
	}
	
	public void Action_No()
	{
		Application.LoadLevel(2);
	}
	
	public void Action_Yes()
	{
 		Application.LoadLevel(Application.loadedLevel);
	}
	
	string LastHittedObjectName = string.Empty;
	
	void Update()
	{
		// Handling Button Clicks -----------------------------
		// Read from Input itself: ShowDialog turns InputX off for everything but this dialog.

		if(Input.GetMouseButtonUp(0))
		{
			Debug.Log("Button Down");
			
			if(lastCallBack)
			{
				lastCallBack.C_OnMouseUp();
				lastCallBack = null;
			}
			
	
			RaycastHit hit;
		       	if ( Physics.Raycast (assignedCamera.ScreenPointToRay(PRIDALIN.InputX.mousePosition), out hit, 100) )
	        {
				string HittedObj = hit.collider.name;						
				// A click counts only when the release hits a collider with the same name as the
				// press.
				if(LastHittedObjectName == HittedObj)
				{					
					bool found = false;
					for(int a = 0; a < buttons.Length &&!found; a++)
					{						
						if(LastHittedObjectName == buttons[a].BtnObj.name)
						{
							buttons[a].Delegate(buttons[a].MethodToCall,0);
							found = true;
						}
					}
				}
				LastHittedObjectName = string.Empty;
		   }
		} 
	
		else if(Input.GetMouseButtonDown(0))
		{
			
			RaycastHit hit;
			if ( Physics.Raycast (assignedCamera.ScreenPointToRay(PRIDALIN.InputX.mousePosition), out hit, 100) )
       		{
				string HittedObj = hit.collider.name;				
				bool found = false;
				for(int a = 0; a < buttons.Length && !found; a++)
				{
					
					if(HittedObj == buttons[a].BtnObj.name)
					{
						buttons[a].buttonCallBack.C_OnMouseDown();
						lastCallBack = buttons[a].buttonCallBack;
						found = true;
					}
				}								
				LastHittedObjectName = HittedObj;
				
		   }  			
		}
	}
	
	void HideSelf()
	{
		this.enabled = false;
		this.gameObject.SetActive(false);
		PRIDALIN.InputX.enabled = true;
	}
	
}
