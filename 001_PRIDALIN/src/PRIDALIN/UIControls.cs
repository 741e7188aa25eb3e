/*
 * Pinch-scales and twist-rotates registered transforms with two fingers. A hidden,
 * scene-persistent instance is created by the first AddScaleAndRotateListener call. When either of
 * the first two touches begins, both touches must raycast to the same registered transform, which
 * then becomes Listener. On later frames the change in finger spread scales it and the change in
 * finger direction rotates it, until either touch ends or is canceled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PRIDALIN
{
    public class UIControls : MonoBehaviour
    {

        /// <summary>
        /// Set only by AddScaleAndRotateListener; the remove methods do nothing while it is unset.
        /// </summary>
        static UIControls Instance;
        public static float ScaleFactor=1;
        public Transform Listener;

        public static Rect InRect = new Rect(0,0,1,1);



        Vector2[] previousPos = new Vector2[2];
        bool previousTouchExist = false;

        /// <summary>
        /// Static, so registrations are shared by the one instance and kept across scene loads.
        /// </summary>
        static List<Transform> listenerList=new List<Transform>();

        static Camera _assignedCamera;
        /// <summary>
        /// Falls back to Camera.main on every read while no camera is assigned.
        /// </summary>
        public static Camera assignedCamera{
            get{
                if(_assignedCamera==null){
                    _assignedCamera = Camera.main;
                }   
                return _assignedCamera;
            }
        }

        public static void SetCamera(Camera cam){
            _assignedCamera = cam;
        }


        public static void AddScaleAndRotateListener(Transform t)
        {
            if(!Instance){
                GameObject g= new GameObject("UIControls");
                UIControls creation = g.AddComponent<UIControls>();
                g.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(g);
                Instance = creation;
            }
            if(!listenerList.Contains(t)){
                listenerList.Add(t);
            }

        }
        /// <summary>
        /// Stops the gesture in progress but keeps the transform registered.
        /// </summary>
        public static void RemoveCurrentListner()
        {
            if(Instance){
                Instance.Listener = null;
            }
        }
        /// <summary>
        /// Stops the gesture if it targets this transform and unregisters the transform.
        /// </summary>
        public static void RemoveCurrentListner(Transform t)
        {
            if(Instance){
                if(Instance.Listener==t){Instance.Listener=null;}
                listenerList.Remove(t);
            }
        }


        /// <summary>
        /// Returns (x/y, 1, 1). Scaling by this grows x in proportion to y, so the x:y ratio of the
        /// scale is kept.
        /// </summary>
        private Vector3 YNormalizeScale(Vector3 v)
        {
            float currentYScale = v.y;
            return new Vector3(v.x / currentYScale, 1, 1);
        }

        /// <summary>
        /// Set when a new touch fails to pick a registered transform; it blocks scaling and
        /// rotation until one of the two touches ends or is canceled.
        /// </summary>
        bool ignoreAllGestures;
        void Update()
        {

            // With input disabled, the previous positions are dropped so the next gesture does not
            // jump.
            if(!InputX.enabled){
                previousTouchExist=false;
                return;
            }
            
            // Only the first two touches are read; further touches are ignored.
            if (Input.touchCount >= 2)
            {
                Touch touch1 = Input.GetTouch(0);
                Touch touch2 = Input.GetTouch(1);


                if (touch1.phase == TouchPhase.Ended || touch1.phase == TouchPhase.Canceled || touch2.phase == TouchPhase.Ended || touch2.phase == TouchPhase.Canceled)
                {
                    previousTouchExist = false;
                      ignoreAllGestures =false;
                      Listener = null;
                    return;
                }

                
                Vector2 touch1Position = touch1.position;
                Vector2 touch2Position = touch2.position;

                if (touch1.phase == TouchPhase.Began || touch2.phase == TouchPhase.Began)
                {
                    Debug.Log("One Of the Touch out of 2" + Time.fixedTime);
                    bool gesture = false;

                    Transform assignedListener = null;

                    RaycastHit hit;
                    // The raycast reaches 1000 units and has no layer mask, so any collider in
                    // front of a listener blocks it.
                    if (Physics.Raycast(assignedCamera.ScreenPointToRay(touch1Position), out hit, 1000))
                    {
                        assignedListener = hit.transform;
                        if (listenerList.Contains(assignedListener))
                        {
                            gesture = true;
                        }
                    }
                    
                    // The second ray must hit the same transform as the first.
                    if(gesture)
                    {
                    gesture = false;
                    if (Physics.Raycast(assignedCamera.ScreenPointToRay(touch2Position), out hit, 1000))
                    {
                        if (hit.transform == assignedListener)
                            {
                                gesture = true;

                            }

                    }
                    }

                    if (!gesture)
                    {
                        previousTouchExist = false;
                        ignoreAllGestures =true;
                        return;
                    }

                    // Set on every new touch, so a third finger on the same object keeps the
                    // gesture going.
                    Listener = assignedListener;
                    

                }

                if(ignoreAllGestures){
                    return;
                }


                if (!Listener)
                {
                    return;
                }

                // Positions are normalized to 0..1 per axis, so the scale speed does not depend on
                // resolution.
                touch1Position.x = touch1Position.x*UI.inverseScreenWidth;
                touch1Position.y = touch1Position.y*UI.inverseScreenHeight;
                touch2Position.x = touch2Position.x*UI.inverseScreenWidth;
                touch2Position.y = touch2Position.y*UI.inverseScreenHeight;

                // The first frame of a gesture only records positions; changes start on the next
                // frame.
                if (previousTouchExist)
                {


                    // Spread is the sum of the x and y gaps between the fingers, not the
                    // straight-line distance.
                    float distanceChange = Vector2SimpleDistance(touch1Position,touch2Position) - Vector2SimpleDistance(previousPos[0], previousPos[1]);

                    // Example: localScale (2, 1, 1), spread grown by 0.1 and ScaleFactor 1 add
                    // (0.2, 0.1, 0.1), giving (2.2, 1.1, 1.1); fingers moving together shrink it.
                    Listener.localScale += YNormalizeScale(Listener.localScale) * distanceChange * ScaleFactor;

                    Vector2 currentPositionDifference = touch1Position - touch2Position;
                    Vector2 oldPositionDifference = previousPos[0] - previousPos[1];

                    // Vector2.Angle is unsigned, 0 to 180, so the cross product below supplies the
                    // direction.
                    float rotationValue = Vector2.Angle(currentPositionDifference, oldPositionDifference);
                    if (Vector3.Cross(currentPositionDifference, oldPositionDifference).z > 0)
                    {
                        // Rotating by 360 - θ about forward equals rotating by -θ. Example: 10
                        // degrees with a positive cross gives 350, a 10-degree turn the other way.
                        rotationValue = 360 - rotationValue;
                    }
                    Listener.Rotate(Vector3.forward * rotationValue);

                }
                previousTouchExist = true;
                previousPos[0] = touch1Position;
                previousPos[1] = touch2Position;
            }
            else
            {
                // Fewer than two touches only drops the previous positions; ignoreAllGestures is
                // cleared where a touch ends or is canceled.
                previousTouchExist = false;
            }
        }
        float Vector2SimpleDistance(Vector2 v1, Vector2 v2)
        {
            return Mathf.Abs(v1.x - v2.x) + Mathf.Abs(v1.y - v2.y);
        }

        /// <summary>
        /// Signed angle in degrees from v1 to v2 about the forward axis; 57.29578 converts radians
        /// to degrees. Example: v1 (1,0,0), v2 (0,1,0) give atan2(1, 0) = 90.
        /// </summary>
        public static float AngleSigned(Vector3 v1, Vector3 v2)
        {
            return Mathf.Atan2(
                Vector3.Dot(Vector3.forward, Vector3.Cross(v1, v2)),
                Vector3.Dot(v1, v2)) * 57.29578f;
        }


    }

}
