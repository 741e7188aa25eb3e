/*
 * Drags registered transforms with the pointer. A press inside the normalized drag rectangle
 * raycasts from the UI camera, and if the hit transform is registered it becomes the current one.
 * While button 0 is held, the pointer's world position becomes the target, and each frame the
 * current transform is lerped toward the target plus Offset and the grab offset. Release ends the
 * drag, except in always-drag mode, where button presses and releases are not checked. A lazily
 * found or created singleton holds this state, and the pointer speed is published in
 * LastFrameShakeSpeed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace PRIDALIN
{
    public class TouchDragManager : MonoBehaviour
    {


        static TouchDragManager instance;
        Camera uiCamera;
        public bool isDraggingSomething=false;

        /// <summary>
        /// Static so other code can read it without the instance; every path that ends a drag
        /// resets it to 0.
        /// </summary>
        public static float LastFrameShakeSpeed=0;
        float lastFrameShakeTimeStarted=0;


        public Camera UICamera
        {
            get
            {
                return uiCamera;
            }
        }
        public void SetCamera(Camera _camera)
        {
            uiCamera = _camera;
            // ~0 sets every bit, so the raycast considers all layers.
            layermaskFiltering=~0;
        }
        public void SetCamera(Camera _camera,LayerMask layerMask)
        {
            uiCamera = _camera;
            layermaskFiltering=layerMask;
        }


        public static TouchDragManager Instance
        {
            get
            {
                if (instance == null)
                {

                    // An existing manager in the scene is reused; only when none exists is a
                    // hidden, scene-persistent one created.
                    instance = FindObjectOfType(typeof(TouchDragManager)) as TouchDragManager;
                    if (instance == null)
                    {
                        instance = new GameObject("TouchDragManager").AddComponent<TouchDragManager>();
                        DontDestroyOnLoad(instance.gameObject);
                        instance.gameObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
                    }
                }
                return instance;

            }
        }


        private List<Transform> listOfListeners = new List<Transform>();
        bool someListenerExistToMove = false;
        Transform currentListenerTransform;

        /// <summary>
        /// Used as the layer mask of the press raycast in Update.
        /// </summary>
        public LayerMask layermaskFiltering=~0;
        public float LocalZPosition = 0;
        public float ZDistance = 0;

        /// <summary>
        /// Added to the target in the final lerp, so a non-zero Offset keeps the dragged object
        /// displaced from the pointer by that amount.
        /// </summary>
        public Vector3 Offset = new Vector3();
        /// <summary>
        /// Set on a press to the object's position minus the hit point, so the object keeps its
        /// grab point under the pointer instead of jumping to centre on it.
        /// </summary>
        Vector3 ExtraOffset = new Vector3();

        public Vector3 TargetOfObjectIfAlwaysDrag = new Vector3();

        public bool isInAlwaysDrag = false;


        public void Empty()
        {
            listOfListeners.Clear();

        }
        /// <summary>
        /// Clears every listener and all drag state; Update calls it when the camera is gone.
        /// </summary>
        public void RemoveAllDragListeners(){
           
            Empty();
            currentListenerTransform=null;
            someListenerExistToMove=false;
            isInAlwaysDrag=false;
            LastFrameShakeSpeed=0;
            isDraggingSomething=false;
            
        }

        /// <summary>
        /// Without a camera set, falls back to Camera.main. A duplicate is ignored, but a new
        /// transform clears always-drag mode, so a drag started by AddToCurrentlyDraggingObject
        /// then ends at the next release of button 0.
        /// </summary>
        public void AddListener(Transform transform)
        {
            if (!instance.UICamera)
            {
                Debug.Log("UI Camera not assigned. Using Camera.main Instead. Use TouchDragManager.Instance.SetCamera(Camera c) to set camera");
                instance.uiCamera = Camera.main;
            }

            if (!listOfListeners.Contains(transform))
            {
                listOfListeners.Add(transform);
                isInAlwaysDrag = false;
            }
        }
        public void AddListenerWithIsDraggingByDefault(Transform t){
            if (!instance.UICamera)
            {
                Debug.Log("UI Camera not assigned. Using Camera.main Instead. Use TouchDragManager.Instance.SetCamera(Camera c) to set camera");
                instance.uiCamera = Camera.main;
            }
                AddListener(t);
                // isInAlwaysDrag stays false, so the next release of button 0 in Update ends this
                // drag.
                currentListenerTransform=t;
                someListenerExistToMove=true;
                isInAlwaysDrag=false;
                LocalZPosition = currentListenerTransform.position.z;
                // No press gives a hit point: the object stays where it is until the pointer moves.
                ExtraOffset = Vector3.zero;
                TargetOfObjectIfAlwaysDrag = currentListenerTransform.position - Offset;
                LastMousePosition = InputX.mousePosition;
                lastFrameShakeTimeStarted=Time.time;
        }

        /// <summary>
        /// Registers the transform if needed and makes it the current one in always-drag mode,
        /// where Update skips button-down and button-up handling. The drag then continues until the
        /// transform is removed, every listener is removed, or AddListener adds a new transform.
        /// </summary>
        public void AddToCurrentlyDraggingObject(Transform t){
             if (!instance.UICamera)
            {
                Debug.Log("UI Camera not assigned. Using Camera.main Instead. Use TouchDragManager.Instance.SetCamera(Camera c) to set camera");
                instance.uiCamera = Camera.main;
            }
            if(!listOfListeners.Contains(t)){
                listOfListeners.Add(t);
            }
            isInAlwaysDrag=true;
            currentListenerTransform=t;
            someListenerExistToMove=true;
            LocalZPosition = currentListenerTransform.position.z;
            // Starting the target at the current position, less the offsets, keeps the object still
            // until the pointer moves.
            ExtraOffset = Vector3.zero;
            TargetOfObjectIfAlwaysDrag = currentListenerTransform.position - Offset;

            LastMousePosition = InputX.mousePosition;

            lastFrameShakeTimeStarted=Time.time;
        }

        /// <summary>
        /// Removing the transform being dragged also ends the drag; removing any other registered
        /// one leaves the drag running. An unregistered transform is ignored.
        /// </summary>
        public void RemoveListener(Transform transform)
        {
            if (listOfListeners.Contains(transform))
            {
                if(currentListenerTransform!=null){
                    if(transform==currentListenerTransform){
                        currentListenerTransform=null;
                        someListenerExistToMove=false;
                        isInAlwaysDrag=false;
                        LastFrameShakeSpeed=0;
                        isDraggingSomething=false;
                    }        
                }

                listOfListeners.Remove(transform);
                
            }
        }


        Rect drag2DRectNormalized = new Rect(0,0,1,1);
        public Rect Drag2DRectNormalized{
            get{
                return drag2DRectNormalized;
            }
            // A width or height above 1 is logged as an error but still stored.
            set{
                drag2DRectNormalized = value;
                if(drag2DRectNormalized.width>1 ||drag2DRectNormalized.height>1){
                    Debug.LogError("Drag2DRectNormalized must be normalized!!!");
                }
            }
        }

        /// <summary>
        /// Example: on a 1920x1080 screen, (960, 540) becomes (0.5, 0.5), which lies inside the
        /// default rect (0, 0, 1, 1).
        /// </summary>
        public bool isInDragRect(Vector2 mousPos){
            mousPos.x = mousPos.x*UI.inverseScreenWidth;
            mousPos.y = mousPos.y*UI.inverseScreenHeight;

            if(drag2DRectNormalized.Contains(mousPos)){
                return true;
            }
            return false;
        }

        /// <summary>
        /// Every path that starts a drag sets this, so the first speed sample measures from the
        /// start of the drag.
        /// </summary>
        Vector2 LastMousePosition= new Vector2(-999,-999);
        public int SpeedOfLerp=20;

        void ProcessShakeSpeed(){
            Vector2 CurrentMousePosition = InputX.mousePosition;
            float currentTime = Time.time;
            Vector2 diff = CurrentMousePosition-LastMousePosition;
            // Example: a move of 0.1 of the width over 0.05 s gives 0.1*10/0.05 = 20. A second read
            // in the same Time.time waits for the next frame rather than divide by zero.
            if(currentTime<=lastFrameShakeTimeStarted)
                return;
            LastFrameShakeSpeed= (Mathf.Abs(diff.x)*UI.inverseScreenWidth + Mathf.Abs(diff.y)*UI.inverseScreenHeight)*10/(currentTime-lastFrameShakeTimeStarted);

            // Updated only after a sample is taken, so the next speed is measured from this
            // reading.
            LastMousePosition = CurrentMousePosition;
            lastFrameShakeTimeStarted = currentTime;

        }


        public void Update()
        {
            // While more than one touch is down, nothing runs, including the lerp, so the object
            // holds still during multi-touch.
            if (listOfListeners.Count == 0 || Input.touchCount > 1 )
            {
                return;
            }

            // Listeners with no camera cannot be raycast or mapped, so every drag is dropped
            // instead.
            if(uiCamera==null){
                RemoveAllDragListeners();
                return;
            }


            // Only the normal mode checks button presses and releases; always-drag mode goes
            // straight to following the pointer.
            if (!isInAlwaysDrag)
            {
                bool mouseButtonUp = InputX.GetMouseButtonUp(0);

                if (someListenerExistToMove)
                {
                    if (mouseButtonUp)
                    {
                        someListenerExistToMove = false;
                        currentListenerTransform = null;
                        LastFrameShakeSpeed=0;
                        isDraggingSomething=false;
                        return;
                    }
                }

                bool mouseButtonDown = InputX.GetMouseButtonDown(0);

                if (!someListenerExistToMove)
                {

                    if (mouseButtonDown)
                    {

                        Vector3 mouseClickedPosition = InputX.mousePosition;

                        // A press outside the drag rectangle starts nothing.
                        if(!isInDragRect(mouseClickedPosition)){
                            return;
                        }

                        Ray ray = uiCamera.ScreenPointToRay(mouseClickedPosition);


                        RaycastHit raycastHit;
                        // The ray reaches at most 1000 units and hits only layers in
                        // layermaskFiltering.
                        if (Physics.Raycast(ray, out raycastHit,1000,layermaskFiltering))
                        {
                            Transform t = raycastHit.transform;
                            Vector3 hitPoint = raycastHit.point;
                            // The hit point's z is replaced by the object's z, so ExtraOffset only
                            // shifts x and y, and depth comes from LocalZPosition.
                            hitPoint.z= t.position.z;
                            ExtraOffset = t.position - hitPoint;


                            // Only a registered transform starts a drag; a hit on anything else
                            // still overwrites ExtraOffset.
                            if (listOfListeners.Contains(t))
                            {
                                currentListenerTransform = t;
                                someListenerExistToMove = true;
                                LocalZPosition = currentListenerTransform.position.z;

                                LastMousePosition = mouseClickedPosition;
                        lastFrameShakeTimeStarted=Time.time;      
                        isDraggingSomething = true;
                            }


                        }

                        // The press frame ends here whether or not a drag started, so movement
                        // begins on the following frame.
                        return;
                    }

                }

                
            }

            // Reached during an ongoing drag or in always-drag mode; the target changes only while
            // button 0 is held.
            if (someListenerExistToMove && InputX.GetMouseButton(0))
            {

                Vector3 mousePositionInPixels = InputX.mousePosition;



                // Outside the drag rectangle the method returns before the lerp, so the object
                // stops where it is instead of easing in.
                if(!isInDragRect(mousePositionInPixels)){
                    return;
                }
                

                Vector3 dragPosition = uiCamera.ScreenToWorldPoint(mousePositionInPixels);
                // The converted point's depth is replaced so the object stays at the z it had when
                // the drag began.
                dragPosition.z = LocalZPosition;
                

                TargetOfObjectIfAlwaysDrag = dragPosition;
                        ProcessShakeSpeed();
            }
            if (currentListenerTransform)
            {
            // The lerp factor is Time.deltaTime * SpeedOfLerp; at 60 fps with SpeedOfLerp 20, that
            // is about 0.33, so the object covers about a third of the remaining distance each
            // frame. Factors of 1 or more snap it to the target.
            currentListenerTransform.position= Vector3.Lerp(currentListenerTransform.position,TargetOfObjectIfAlwaysDrag+Offset+ExtraOffset,Time.deltaTime * SpeedOfLerp);
            }


        }
    }
}
