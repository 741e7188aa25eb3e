// Part of a plain stand-in for the Unity engine (assembly UnityEngine): GameObject with its
// components, activation, messages and primitives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keptOnLoad;
        internal bool isAsset;
        Transform transformValue;

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            transformValue = new Transform();
            transformValue.go = this;
            components.Add(transformValue);
            EngineHost.objects.Add(this);
        }

        public Transform transform { get { return transformValue; } }
        public string tag { get; set; }
        public int layer { get; set; }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy {
            get {
                if (destroyed || isAsset || !activeSelfValue) return false;
                Transform p = transformValue.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        /// <summary>Turns the object on or off; behaviours below get OnEnable/OnDisable as their
        /// active-in-hierarchy state changes, coroutines of deactivated objects stop.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            EngineHost.ChangeActivation(this, () => activeSelfValue = value);
        }

        /// <summary>This object and every object below it, parents first.</summary>
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject> { this };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform c in list[i].transform.children) list.Add(c.gameObject);
            return list;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Unity 4: adds the script whose class has this name.</summary>
        public Component AddComponent(string className)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => (t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) {
                Debug.LogError("AddComponent: script '" + className + "' not found");
                return null;
            }
            return AddComponent(type);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            c.Attached(false);
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) EngineHost.Wake(mb);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

        /// <summary>Components of this object and its active children (inactive ones are skipped).</summary>
        public T[] GetComponentsInChildren<T>()
        {
            return Tree().Where(g => g == this || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // Names are matched whole here, so a name with '/' finds nothing unless an object
            // bears that exact name, while Unity's Find walks such a name as a path through the
            // hierarchy.
            return EngineHost.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
        }

        /// <summary>A unit primitive with MeshFilter, MeshRenderer and a BoxCollider fitted to it.</summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject g = new GameObject(type.ToString());
            Mesh mesh = Mesh.Primitive(type);
            g.AddComponent<MeshFilter>().sharedMesh = mesh;
            g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Diffuse"));
            // Every primitive gets a BoxCollider sized to its mesh bounds in this stub, whereas
            // Unity gives a sphere a SphereCollider, a capsule and a cylinder a CapsuleCollider,
            // and a plane and a quad a MeshCollider.
            BoxCollider box = g.AddComponent<BoxCollider>();
            box.size = mesh.bounds.size;
            return g;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>Calls the method of that name (private too, none or one argument) on every script
        /// of this object; nothing is sent to an inactive object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = EngineHost.SendToObject(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }

        /// <summary>SendMessage to this object and every active object below it.</summary>
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (GameObject g in Tree())
                if (g.activeInHierarchy && EngineHost.SendToObject(g, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
    }
}
