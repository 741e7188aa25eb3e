// Part of a plain stand-in for the Unity engine (assembly UnityEngine): colliders and ray casts
// against the box colliders of active objects.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }
        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>A box of size around center in the object's space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    /// <summary>Kept for the scripts that look for or remove it; ray casts do not hit it.</summary>
    public class MeshCollider : Collider { }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }

        /// <summary>The nearest enabled box collider of an active object on a layer in layerMask that the
        /// ray enters within distance (a ray starting inside a box does not hit it).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider))) {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                float t;
                if (!Enter(box, ray, out t) || t > distance || (found && t >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = box, distance = t, point = ray.GetPoint(t) };
                found = true;
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);
        }

        /// <summary>Slab test against the box turned with the object and scaled by its lossyScale
        /// (a zero-thick box works as a flat rectangle; one scaled to nothing is not hit).</summary>
        static bool Enter(BoxCollider box, Ray ray, out float tEnter)
        {
            Transform t = box.transform;
            Quaternion rot = t.rotation;
            Vector3 c = t.TransformPoint(box.center), scale = t.lossyScale, d = ray.direction;
            Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;
            if ((half.x == 0 ? 1 : 0) + (half.y == 0 ? 1 : 0) + (half.z == 0 ? 1 : 0) >= 2) {
                tEnter = 0; return false; // a box shrunk to a line or a point has no face to hit
            }
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++) {
                Vector3 axis = rot * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward);
                float h = Math.Abs(i == 0 ? half.x : i == 1 ? half.y : half.z);
                float e = Vector3.Dot(axis, c - ray.origin), f = Vector3.Dot(axis, d);
                if (Math.Abs(f) > 1e-7f) {
                    float t1 = (e - h) / f, t2 = (e + h) / f;
                    tMin = Math.Max(tMin, Math.Min(t1, t2));
                    tMax = Math.Min(tMax, Math.Max(t1, t2));
                } else if (Math.Abs(e) > h) {
                    tEnter = 0; return false;
                }
            }
            tEnter = tMin;
            return tMin <= tMax && tMin >= 0;
        }
    }
}
