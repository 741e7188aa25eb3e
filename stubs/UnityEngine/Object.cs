// Part of a plain stand-in for the Unity engine (assembly UnityEngine): the base Object, Destroy,
// Instantiate, the Find functions and the inspector attributes the scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other)
        {
            if (other == null) return destroyed;
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroyed at the end of the current frame (or of the next frame stepped).</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) EngineHost.pendingDestroys.Add(obj);
        }
        public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            // The mark goes on the root of the object's hierarchy even when a child is passed;
            // Unity applies DontDestroyOnLoad only to root GameObjects and warns for others.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keptOnLoad = true;
        }

        /// <summary>Copies a GameObject tree (or the tree of a component, returning the copied component)
        /// with its components; references inside the tree point at the copies.</summary>
        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null) {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = go ?? comp.gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, null, map);
            foreach (var pair in map.ToList())
                if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = source.transform.position;
            clone.transform.localRotation = source.transform.rotation;
            foreach (GameObject g in clone.Tree())
                if (g.activeInHierarchy) EngineHost.Activate(g);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            g.tag = src.tag; g.layer = src.layer; g.hideFlags = src.hideFlags; g.activeSelfValue = src.activeSelf;
            map[src] = g; map[src.transform] = g.transform;
            Transform t = g.transform, st = src.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (parent != null) { t.parentValue = parent; parent.children.Add(t); }
            foreach (Component sc in src.components) {
                if (sc is Transform) continue;
                Component c = (Component)sc.MemberwiseClone();
                c.go = g;
                c.Attached(true);
                g.components.Add(c);
                map[sc] = c;
            }
            foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
            return g;
        }

        /// <summary>The script's own fields: references into the copied tree point at the copies; arrays,
        /// List&lt;&gt;s and [Serializable] plain objects are copied (as Unity's serialization does).</summary>
        static void RemapFields(object c, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(c, Remap(f.GetValue(c), map, depth));
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || depth > 7) return v;
            if (v is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            Type type = v.GetType();
            if (v is Array a && a.Rank == 1) {
                Array arr = (Array)a.Clone();
                for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map, depth + 1), i);
                return arr;
            }
            if (v is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
                IList l = (IList)Activator.CreateInstance(type);
                foreach (object e in list) l.Add(Remap(e, map, depth + 1));
                return l;
            }
            if (type.IsClass && type.IsSerializable && type.Assembly != typeof(object).Assembly && !(v is Delegate)) {
                object copy = memberwiseClone.Invoke(v, null);
                RemapFields(copy, map, depth + 1);
                return copy;
            }
            return v;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Live objects of the type on active GameObjects (GameObjects themselves for typeof(GameObject)).</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject g in EngineHost.objects.ToArray()) {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) found.Add(g);
                foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            if (!typeof(Object).IsAssignableFrom(type)) return found.ToArray();
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    /// <summary>
    /// DontSave and HideAndDontSave have other values than in Unity, where DontSave is 52
    /// (DontSaveInEditor, DontSaveInBuild and DontUnloadUnusedAsset together) and HideAndDontSave
    /// is 61.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    /// <summary>
    /// The limits are dropped; Unity's RangeAttribute keeps them in its min and max fields.
    /// </summary>
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// The text is dropped; Unity's HeaderAttribute keeps it in its header field.
    /// </summary>
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>AddComponent adds the required component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// Holds a single type; Unity's RequireComponent also has constructors for two and three
        /// types, kept in m_Type1 and m_Type2.
        /// </summary>
        public Type m_Type0;
        public RequireComponent(Type t) { m_Type0 = t; }
    }
}
