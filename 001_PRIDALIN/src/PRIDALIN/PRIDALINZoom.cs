/*
 * Smoothly zooms and pans a camera toward a target size and position over a set time, using one
 * hidden persistent component. DoZoom passes its arguments to Init. Init stores the target,
 * computes a fixed per-second speed for the size and the position, enables the component, and
 * schedules it to switch off after timeLength. While enabled, Update steps an orthographic camera
 * toward the target at those speeds and snaps to it once the remaining gap is smaller than one
 * step.
 */
using UnityEngine;

namespace PRIDALIN
{
	public class PRIDALINZoom : MonoBehaviour
	{
        private static PRIDALINZoom instance;
        /// <summary>
        /// Created lazily on first access, hidden, kept across scene loads, and left disabled until
        /// Init turns it on.
        /// </summary>
        public static PRIDALINZoom Instance
        {
            get
            {
                if (instance == null)
                {
				    GameObject PRIDALINZoomHolder = new GameObject ("PRIDALINZoom");
				    PRIDALINZoomHolder.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
				    DontDestroyOnLoad(PRIDALINZoomHolder);
                    instance = PRIDALINZoomHolder.AddComponent<PRIDALINZoom>();
                    instance.enabled = false;
                }
                return instance;
            }
        }

        private Camera _camera;
        public float toSizeTarget;
        public Vector3 ToWorldPosition;
        /// <summary>
        /// Holds the orthographic size, or the field of view for a perspective camera, at the
        /// moment Init was called.
        /// </summary>
        public float currentSize;

        /// <summary>
        /// Signed units per second, so the sign sets the direction; for example, going from size 5
        /// to 3 over 2 seconds gives -1.
        /// </summary>
        private float SizeChangeLerpSpeed;
        private Vector3 PositionLerpSpeed;
        private Transform cameraTransform;

        private void StopScript()
        {
            this.enabled = false;
        }

        public void Init(Camera cam, float toSize, Vector3 ToPosition, float timeLength)
        {
            this.enabled = true;
            this._camera = cam;
            this.toSizeTarget = toSize;
            this.cameraTransform = _camera.transform;

            this.ToWorldPosition = ToPosition;
            // The camera keeps its own depth, so only x and y move.
            this.ToWorldPosition.z = cameraTransform.position.z;

            if (cam.isOrthoGraphic)
            {
                currentSize = cam.orthographicSize;
            }
            else currentSize = cam.fieldOfView;

            SizeChangeLerpSpeed = InverseFLerp(currentSize, toSize, timeLength);
            PositionLerpSpeed = InverseFlerpVector3(cameraTransform.position, ToWorldPosition, timeLength);
            // Runs on Unity's scaled time, while Update also multiplies by TimeX.timeScale[0]; if
            // the two scales differ, the zoom may stop short. A timeLength of 0 makes the speed
            // infinite or NaN.
            // A zoom started before the last one ended replaces its pending stop.
            CancelInvoke("StopScript");
            Invoke("StopScript", timeLength);
        }

        void Update()
        {

            // Only orthographic cameras are changed; with a perspective camera the component just
            // stays enabled until StopScript runs.
            if(_camera.isOrthoGraphic)
            {
                _camera.orthographicSize = FLerp(_camera.orthographicSize, toSizeTarget, Time.deltaTime * TimeX.timeScale[0] * SizeChangeLerpSpeed);
                cameraTransform.position = FlerpVector3ZRestricted(cameraTransform.position, ToWorldPosition, PositionLerpSpeed * Time.deltaTime * TimeX.timeScale[0]);
            }
        }

        private float InverseFLerp(float from, float to, float time)
        {
            return (to - from) / time;
        }
        /// <summary>
        /// Adds the signed step, or returns the target once it is within one step. For example,
        /// from 3.3 toward 3 with a step of -0.5, the distance 0.3 is at most 0.5, so the result is
        /// exactly 3.
        /// </summary>
        private float FLerp(float from, float to, float speed)
        {
            float val = 0;
            float distance = Mathf.Abs(from - to);
            float _speed = Mathf.Abs(speed);
            if (distance <= _speed)
            {
                val = to;
            }
            else
            {
                val = from + speed;
            }
            return val;
        }
        private Vector2 InverseFlerpVector2(Vector2 from, Vector2 to, float time)
        {
            return new Vector2(InverseFLerp(from.x, to.x, time), InverseFLerp(from.y, to.y, time));
        }
        private Vector2 FlerpVector2(Vector2 from, Vector2 to, Vector2 speed)
        {
            return new Vector2(FLerp(from.x, to.x, speed.x), FLerp(from.y, to.y, speed.y));
        }
        /// <summary>
        /// The declared return type is Vector2, so z is dropped, and the Vector3 field that
        /// receives it gets z = 0. The z-restricted step ignores z anyway.
        /// </summary>
        private Vector2 InverseFlerpVector3(Vector3 from, Vector3 to, float time)
        {
            return new Vector3(InverseFLerp(from.x, to.x, time), InverseFLerp(from.y, to.y, time), InverseFLerp(from.z, to.z, time));
        }
        private Vector3 FlerpVector3(Vector3 from, Vector3 to, Vector3 speed)
        {
            return new Vector3(FLerp(from.x, to.x, speed.x), FLerp(from.y, to.y, speed.y), FLerp(from.z, to.z, speed.z));
        }
        /// <summary>
        /// Carries z through unchanged, which keeps the camera's depth fixed.
        /// </summary>
        private Vector3 FlerpVector3ZRestricted(Vector3 from, Vector3 to, Vector3 speed)
        {
            return new Vector3(FLerp(from.x, to.x, speed.x), FLerp(from.y, to.y, speed.y), from.z);
        }
    }
	public static class PRIDALINZoomExtended
	{
        /// <summary>
        /// Starts a zoom on the shared instance; calling it again restarts toward the new target.
        /// </summary>
        public static void DoZoom(this Camera cam, float toSize, Vector3 ToWorldPosition, float timeLength)
        {
            PRIDALINZoom.Instance.Init(cam, toSize, ToWorldPosition, timeLength);
        }
    }
}
