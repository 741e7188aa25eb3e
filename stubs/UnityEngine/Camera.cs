// Part of a plain stand-in for the Unity engine (assembly UnityEngine): Camera with orthographic and
// perspective projection between screen pixels and the world.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? aspectValue;

        public bool orthographic { get; set; }
        /// <summary>Unity 4 name of orthographic.</summary>
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }
        /// <summary>Width over height of the target; setting it fixes it.</summary>
        public float aspect { get { return aspectValue ?? (float)pixelWidth / pixelHeight; } set { aspectValue = value; } }
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        /// <summary>The enabled camera of an active object tagged MainCamera, else the first active camera.</summary>
        public static Camera main {
            get {
                Camera[] all = Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray();
                return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
            }
        }

        /// <summary>Renders nothing: there is no picture in the stand-in.</summary>
        public void Render() { }

        float HalfHeightAt(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        /// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeightAt(v.z), w = h * aspect;
            if (h == 0) return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, v.z);
            return new Vector3((v.x / w * 0.5f + 0.5f) * pixelWidth, (v.y / h * 0.5f + 0.5f) * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeightAt(position.z), w = h * aspect;
            Vector3 v = new Vector3((position.x / pixelWidth * 2f - 1f) * w, (position.y / pixelHeight * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * v;
        }

        /// <summary>From the near plane through the pixel.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, dir);
        }
    }
}
