using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
    /// <summary>
    /// Initiate a super fast scroll view. For making an PRIDALINScrollView from scratch at runtime use CreateScrollView. 
    /// </summary>
    public class PRIDALINScrollView : MonoBehaviour
    {
        #region Settings

        //for single/box selection only
        public bool isBtnInDownState = false;
        /// <summary>
        /// Read by ScrollProcess as the index sent with the touch-down message; ButtonDownDone sets
        /// it together with isBtnInDownState.
        /// </summary>
        public int indexOfLastBtnDown = 0;

        public bool OverrideButtonClickSound; //User can make it true to override the sound of button click.
        public bool lastOverrideButtonClickSound;
        public Transform LastHittedIfBtnDown;

        [HideInInspector]
        public int LockSinceIndex = 1; //Index since which the Lock should appear. The indexing is considering the original value index is zero.
        [HideInInspector]
        public int tempLockSinceIndex = 1;
        [HideInInspector]
        public float LockScale = 1; //Scale of the lock. When parent of ScrollView has unifrom XYZ scale values, use this value and to have static unifrom scale. 
        [HideInInspector]
        public float tempLockScale = 1;
        [HideInInspector]
        public float XYFactorOfScaleOfParentOfLock = 1;
        [HideInInspector]
        public Vector2 LockLocalPosition = new Vector2(-0.50f, 0); //Local position of the lock. It might be useful to set this property while setting the size of the indiviual element of scrollView.
        [HideInInspector]
        public Vector2 tempLockLocalPosition = new Vector2(-0.50f, 0);
        [HideInInspector]
        public bool[] Individual_DoGetButtonDownEvent = null;

        [HideInInspector]
        public float MinCarouselScale = 1; //For using the scrollView as carousel. Basically it is the scale value of the centrally located element.
        [HideInInspector]
        public string MethodName = "ScrollElement"; //Name of the method to be called after the scrollview is clicked.
        [HideInInspector]
        public string lastIndividual_DoGetButtonDownEventSaveData; //For internal use. Dont do anything

        [HideInInspector]
        public string LastMethodName = "ScrollElement"; //For internal use. Dont do anything

        [HideInInspector]
        public bool doGetTouchDownEvent = false; //Do we need to receive the mousedown event
        [HideInInspector]
        public bool lastdoGetTouchDownEvent = false;

        [HideInInspector]
        public float HeightOfScrollView = 1.624954f; //Actually represents width for the horizontal ScrollView type. 

        [HideInInspector]
        public Type currentScrollViewType = Type.SINGLE;

        public int BoxSize_X = 2;
        public int BoxSize_Y = 2;

        public Mode currentMode = Mode.HORIZONTAL;
        public Mode lastMode = Mode.HORIZONTAL;

        public float ContentSize = 1; //The overall size of the content.
        #endregion
        #region Data Variables
        public Texture2D[] TexturesOfElements; //Set the textures of the element.
        [HideInInspector]
        public GameObject[] ScrollElements;
        [HideInInspector]
        public GameObject[] ScrollLocks;
        [HideInInspector]
        public Texture2D textureOfLock; //Texture of the locks
        [HideInInspector]
        public Material lockMaterial; //Material of the Lock. 
        [HideInInspector]
        public Texture2D[] IconOfElements; //Icons of the elements to be shown on the top of the element.
        [HideInInspector]
        public Material BackGroundMaterial; //Material of the BackGround
        [HideInInspector]
        public Renderer BGRenderer; //Renderer of the background element for ScrollView
        [HideInInspector]
        public bool SortScrollByIndexNumber = false; //For internal use
        #endregion
        #region User customizable data
        public GameObject LastHittedScrollElement;

        [HideInInspector]
        public float endOfScrollX;
        [HideInInspector]
        public float endScrollXGeneral;

        public Renderer LastHittedRenderer;
        /// <summary>
        /// The target must expose methods named "Action_" + MethodName + "_TouchDown"; SendMessage
        /// looks them up by name at runtime.
        /// </summary>
        public MonoBehaviour EventDelegate; //Many functions are called on this delegate using SendMessage of Unity. The object has to have functions like Action_ScrollElement_TouchDown.
        public Camera _UICamera;

        public float ScrollLowerLimitIfBoxType; //For internal use

        public Transform AllElements; //Contains all the elements of ScrollView related to scroll.
        [HideInInspector]
        public Transform ForeGround; //The material of the ForeGround should be set according to the background material.
        public Rect ScrollRect;
        private Vector2 lastMousePosition;
        private float timeWhenTouchStarted;
        private bool isScrolling;
        #endregion 

        /// <summary>
        /// CreateScrollView and AddForeGroundColliders log an error and do nothing unless the
        /// caller passes this exact string.
        /// </summary>
        private const string UsageKey = "YOUR_USAGE_KEY";

        #region Static Methods
        #endregion
        #region Instance Methods
        /// <summary>
        /// Its X starts at -3.405421, the same local X that CreateScrollView gives AllElements, so
        /// a freshly built view starts at rest.
        /// </summary>
        private Vector3 TargetPoint = new Vector3(-3.405421f, 0, -0.07000577f); //In horizontal type like map, it keeps X coordinate only, keeping BG of scrollView intact. In vertical type like LevelSelection, it keeps Y coordinate only. This is target position where the AllElements should bounce to.
        private float CenterXOfScrollLocal = 0; //For internal use.
        private float SpeedOfScroll = 5; //The scroll speed of the element. Can be tweaked for precision.

        private bool previousTouchExist = false;

        /// <summary>
        /// Called by name, as there is no other caller here; records which element was pressed so a
        /// release outside ScrollRect can report it.
        /// </summary>
        private void ButtonDownDone(int _indexOfLastBtnDown)
        {
            isBtnInDownState = true;
            this.indexOfLastBtnDown = _indexOfLastBtnDown;
        }
        private void ButtonUpDone()
        {
            isBtnInDownState = false;
        }

        /// <summary>
        /// Make the Locks of the scrollview enabled or disabled.
        /// </summary>
        /// <param name="doEnable">Enable or disable the locks.</param>
        public void Locks(bool doEnable)
        {
            // Assumes ScrollLocks and ScrollElements have the same length, since both are indexed
            // by i.
            for (int i = 0; i < ScrollLocks.Length; i++)
            {
                if (i >= LockSinceIndex)
                {
                    ScrollLocks[i].SetActive(doEnable);
                }
                else
                {
                    ScrollLocks[i].SetActive(false);
                }

                // Runs after SetActive so the active state is current: a locked element loses its
                // collider and cannot be clicked.
                ScrollElements[i].collider.enabled = !ScrollLocks[i].activeSelf;
            }
        }
        /// <summary>
        /// Converts the background's world size to a screen-pixel rectangle for hit-testing the
        /// pointer. With an orthographic size of 5 and a BG X scale of 2, the width is 2/10 of the
        /// screen height; the screenWidth factors cancel out.
        /// </summary>
        private void FindRect()
        {
            Transform bgTransform = BGRenderer.transform;
            Vector3 scale = bgTransform.lossyScale;

            float orthographicSize = _UICamera.orthographicSize;
            Vector3 pos = _UICamera.WorldToScreenPoint(bgTransform.position);

            ScrollRect = new Rect(0, 0, 0, 0);
            ScrollRect.y = pos.y;
            ScrollRect.width = (scale.x / (2f * orthographicSize)) * UI.screenWidth * UI.screenHeight / UI.screenWidth;
            ScrollRect.height = (scale.y / (2f * orthographicSize)) * UI.screenHeight;
            ScrollRect.x = pos.x - ScrollRect.width * 0.5f;
            ScrollRect.y = pos.y - ScrollRect.height * 0.5f;

            // Any Z rotation, 90 degrees included, swaps width and height. Other angles are not
            // handled and still get a swap.
            if (BGRenderer.transform.eulerAngles.z != 0) //Z rotation in any direction.
            {
                float tempWidth = ScrollRect.width;
                ScrollRect.width = ScrollRect.height;
                ScrollRect.height = tempWidth;

                ScrollRect.x = pos.x - ScrollRect.width * 0.5f;
                ScrollRect.y = pos.y - ScrollRect.height * 0.5f;
            }
        }
        /// <summary>
        /// Call after the camera, the screen size or the background transform changes, because
        /// ScrollRect is only computed in Start and here.
        /// </summary>
        public void RecalulateBounds()
        {
            FindRect();
        }
        private void Start()
        {
            CenterXOfScrollLocal = 0;
            FindRect();
        }

        /// <summary>
        /// Each re-enable resets the target to the start, so the view eases back instead of keeping
        /// its old scroll offset.
        /// </summary>
        private void OnEnable()
        {
            BounceToStart();
        }
        

        public void BounceToStart()
        {
            // BOX views scroll on Y from 0 to endOfScrollX.
            if (currentScrollViewType == Type.BOX)
            {
                TargetPoint.y = 0;
            }
            else
            {
                TargetPoint.x = -3.405421f;
            }
        }
        public void BounceToEnd()
        {
            if (currentScrollViewType == Type.BOX)
            {
                TargetPoint.y = endOfScrollX;
            }
            else
            {
                // endOfScrollX is the most negative X allowed; ScrollProcess clamps to it.
                TargetPoint.x = endOfScrollX;
            }
        }

        public void FullScrollAnimation(float startDelay)
        {
            StartCoroutine(FullScrollAnimationActual(startDelay));
        }
        /// <summary>
        /// Sweeps to the end and back at the slower speed 2, then restores the default speed 5.
        /// Starting it again before it ends overlaps two runs on the same fields.
        /// </summary>
        private IEnumerator FullScrollAnimationActual(float startDelay)
        {
            if (startDelay > 0) yield return new WaitForSeconds(startDelay);
            SpeedOfScroll = 2;
            BounceToEnd();
            yield return new WaitForSeconds(2.0f);
            BounceToStart();
            yield return new WaitForSeconds(2.0f);
            SpeedOfScroll = 5;
        }
       
        void Update()
        {
            ButtonXExtension.ProcessInput(EventDelegate,_UICamera);
            // Exponential easing: each frame covers a Time.deltaTime*SpeedOfScroll share of the
            // remaining gap, so the view approaches TargetPoint and never jumps.
            AllElements.localPosition = Vector3.Lerp(AllElements.localPosition, TargetPoint, Time.deltaTime * SpeedOfScroll);
            // Kept so ScrollProcess can tell whether the view is still moving before it treats a
            // release as a tap.
            lerpDifference = AllElements.localPosition - TargetPoint;
            ScrollProcess();
        }

        Vector3 lerpDifference;
        private void ScrollProcess()
        {
            // A release ends the drag for this frame; no tap is reported from this branch.
            if (InputX.GetMouseButtonUp(0))
            {
                previousTouchExist = false;
                return;
            }

            if (previousTouchExist && InputX.GetMouseButton(0))
            {
                Vector2 mousePosition = InputX.mousePosition;
                // The empty branch is the drag path: the pointer is inside the view, so control
                // falls through to the scrolling code below.
                if (ScrollRect.Contains(mousePosition))
                {

                }
                else
                {
                    float AbsDif;
                    if(currentMode == Mode.HORIZONTAL )
                    {
			            AbsDif = Mathf.Abs(lerpDifference.x);
		            }
                    else
                    {
			            AbsDif = Mathf.Abs(lerpDifference.y);
		            }

                    // A touch-down is only sent when the drag leaves the rect on a SINGLE view
                    // that is pressed and not scrolling, and the view has settled within 0.1 units
                    // of its target.
                    if ((currentScrollViewType == Type.SINGLE) && isBtnInDownState && doGetTouchDownEvent && !isScrolling && AbsDif <= 0.1f)
                    {
                        isBtnInDownState = false;
                        this.LastHittedRenderer = this.LastHittedIfBtnDown.renderer;
                        this.LastHittedScrollElement = LastHittedIfBtnDown.transform.parent.gameObject;
                        EventDelegate.SendMessage("Action_" + MethodName + "_TouchDown", indexOfLastBtnDown); //For now using index of last button int down. For known limitation of mouse event
                    }
                    previousTouchExist = false;

                    return;
                }
                float mouseDif = 0;

                // Horizontal SINGLE views scroll on X. Every other case, BOX included, scrolls on
                // Y with the sign inverted.
                if ((currentMode == Mode.HORIZONTAL) && (!(currentScrollViewType == Type.BOX)))
                {
                    mouseDif = (mousePosition.x - lastMousePosition.x);

			        // Movement that is mostly across the scroll axis is ignored, so a diagonal
			        // swipe does not scroll.
			        if (Mathf.Abs (mouseDif) < Mathf.Abs(mousePosition.y - lastMousePosition.y))
                    {
				        isScrolling = false;
				        return;
			        }
			        else
				        isScrolling = true;
		        }
		        else
		        {
			        mouseDif = (lastMousePosition.y - mousePosition.y);

			        if(Mathf.Abs (mouseDif) < Mathf.Abs(mousePosition.x - lastMousePosition.x))
                    {
				        isScrolling = false;
				        return;
			        }
			        else
				        isScrolling = true;
		        }
		

		        // Normalises by screen width, then divides by the seconds since the previous
		        // sample to get a velocity. Two samples in the same realtime tick give a deltaTime
		        // of 0 and an infinite result.
		        mouseDif *= UI.inverseScreenWidth;
		        float currentTimeInSec = Time.realtimeSinceStartup;
		        float deltaTime = currentTimeInSec - timeWhenTouchStarted;
		        timeWhenTouchStarted = currentTimeInSec;
		        mouseDif = mouseDif / deltaTime / 2;


		        if (currentScrollViewType == Type.BOX)
		        {
			        // BOX is clamped to 0..endOfScrollX, so endOfScrollX must be non-negative
			        // here.
			        TargetPoint.y -= mouseDif;
			        if (TargetPoint.y < 0)
				        TargetPoint.y = 0;
			        if (TargetPoint.y > endOfScrollX)
				        TargetPoint.y = endOfScrollX;
		        }
		        else
		        {
			        TargetPoint.x += mouseDif;
			        // The horizontal range is endOfScrollX..-3.405421, so endOfScrollX must be at
			        // or below -3.405421.
			        if(TargetPoint.x > -3.405421f)
				        TargetPoint.x =  -3.405421f;
					if (TargetPoint.x < endOfScrollX)
						TargetPoint.x = endOfScrollX;
		        }
		        lastMousePosition = mousePosition;
                return;
            }
            // A press starts a new drag; it resets the sample point and the timer so the first
            // delta does not span old frames.
            if (InputX.GetMouseButtonDown(0))
            {
                previousTouchExist = true;
                lastMousePosition = InputX.mousePosition;
                timeWhenTouchStarted = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// Use foregrond collider to restrict out box clicking of the buttons.
        /// </summary>
        public void AddForeGroundColliders(string key)
        {
            if (key != UsageKey)
            {
                Debug.LogError("You are not allowed to use AddForeGroundColliders");
                return;
            }

            // Two wide colliders placed either side of the ForeGround, at ±500.5 with width 1000,
            // catch clicks that land outside the view.
            BoxCollider rightCollider = ForeGround.gameObject.AddComponent<BoxCollider>();
            rightCollider.center = new Vector3(500.5f, 0, -0.01f);
            rightCollider.size = new Vector3(1000, 1, 0.01f);

            BoxCollider leftCollider = ForeGround.gameObject.AddComponent<BoxCollider>();
            leftCollider.center = new Vector3(-500.5f, 0, -0.01f);
            leftCollider.size = new Vector3(1000, 1, 0.01f);
        }

        public static void CreateScrollView(string key)
        {
            if (key != UsageKey)
            {
                Debug.LogError("You are not allowed to use CreateScrollView");
                return;
            }
            GameObject secondParent = new GameObject("ScrollView");
            secondParent.AddComponent<PRIDALINScrollView>();

            GameObject FullParent = new GameObject("FullParent");
            FullParent.transform.parent = secondParent.transform;
            FullParent.transform.localPosition = new Vector3(0, 0, -0.06986117f);

            GameObject BackGround = GameObject.CreatePrimitive(PrimitiveType.Plane);
            BackGround.name = "BG";
            BackGround.transform.parent = FullParent.transform;
            BackGround.transform.localPosition = new Vector3(3.568745f, 0, 0.06986117f);
            BackGround.transform.localScale = new Vector3(7.13749f, 1.624954f, 1);

            // DestroyImmediate removes the plane's mesh collider at once, before the box collider
            // is added, so the two never coexist on BG.
            GameObject.DestroyImmediate(BackGround.collider);

            BoxCollider bColider = BackGround.AddComponent<BoxCollider>();
            bColider.size = new Vector3(1, 1, 0.01f);

            GameObject ForeGround = GameObject.CreatePrimitive(PrimitiveType.Plane);
            ForeGround.name = "ForeGround";
            ForeGround.transform.parent = FullParent.transform;
            ForeGround.transform.localPosition = new Vector3(3.568745f, 0, -0.1590052f);
            ForeGround.transform.localScale = new Vector3(7.13749f, 1.624954f, 1);

            GameObject.DestroyImmediate(ForeGround.collider);

            // Assigning the shader changes the shared material asset, so every user of scrollBG is
            // affected.
            Material BG_Mat = Resources.Load("PRIDALINData/Materials/scrollBG", typeof(Material)) as Material;
            BG_Mat.shader = Shader.Find("PRIDALIN/Predefined/ScrollView_Background");
            BackGround.renderer.sharedMaterial = BG_Mat;

            ForeGround.renderer.sharedMaterial = Resources.Load("PRIDALINData/Materials/scrollForeground", typeof(Material)) as Material;
            ForeGround.renderer.sharedMaterial.shader = Shader.Find("PRIDALIN/Predefined/ScrollView_Foreground");

            GameObject MainParent = new GameObject("MainParent");
            MainParent.transform.parent = FullParent.transform;
            MainParent.transform.localPosition = new Vector3(3.568745f, 0, 0.06986117f);

            GameObject AllElementsRelatedToScroll = new GameObject("AllElements");
            AllElementsRelatedToScroll.transform.parent = MainParent.transform;
            AllElementsRelatedToScroll.transform.localPosition = new Vector3(-3.405421f, 0, -0.07000577f);
            AllElementsRelatedToScroll.transform.localScale = Vector3.one * 0.84f;
            GameObject scrollElement = new GameObject("Element");

            Mesh anchoredMesh = Resources.Load("PRIDALINData/Models/Plane_LeftAnchor", typeof(Mesh)) as Mesh;
            scrollElement.AddComponent<MeshFilter>().sharedMesh = anchoredMesh;
            scrollElement.AddComponent<MeshRenderer>();

            scrollElement.name = "Element";
            scrollElement.transform.parent = AllElementsRelatedToScroll.transform;
            scrollElement.transform.localPosition = new Vector3(0, 0, 0);
            scrollElement.transform.localEulerAngles = new Vector3(0, 180,0);
            scrollElement.transform.localScale = new Vector3(1.344876f, 1.344876f, 1);

            scrollElement.renderer.sharedMaterial = Resources.Load("PRIDALINData/Materials/scrollElement", typeof(Material)) as Material;
            scrollElement.renderer.sharedMaterial.shader = Shader.Find("PRIDALIN/Predefined/ScrollView_Btns");

            // The element is a hidden template with a left-anchored mesh, so its local X is its
            // left edge.
            scrollElement.renderer.enabled = false;
        }

        public enum Type { SINGLE, BOX }
        public enum Mode { HORIZONTAL, VERTICAL }

        private void OnDrawGizmos()
        {
            if (!ForeGround)
            {
                ForeGround = transform.FindChild("FullParent").FindChild("ForeGround");
            }
            if (!BGRenderer)
            {
                BGRenderer = transform.FindChild("FullParent").FindChild("BG").renderer;
            }
            // Resyncing the ForeGround about once in 50 gizmo draws keeps it matching the BG's X,
            // Y and scale while keeping its own Z.
            if (UnityEngine.Random.Range(0, 50) == 0)
            {
                Vector3 _localPos = BGRenderer.transform.localPosition;
                _localPos.z = ForeGround.localPosition.z;
                ForeGround.localPosition = _localPos;
                ForeGround.transform.localScale = BGRenderer.transform.localScale;
            }
        }
#endregion
    }
}
