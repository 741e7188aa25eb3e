// Part of a plain stand-in for the Unity engine (assembly UnityEngine): Component, Behaviour and
// MonoBehaviour (Invoke, coroutines); the life cycle itself is run by EngineHost.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public override string name { get { return go?.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        /// <summary>Called when the component is added to an object (cloned = copied by Instantiate).</summary>
        internal virtual void Attached(bool cloned) { }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        /// <summary>Turning a script on or off on an active object calls its OnEnable/OnDisable.</summary>
        public bool enabled {
            get { return enabledValue; }
            set {
                if (enabledValue == value) return;
                enabledValue = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb == null || destroyed || go == null || !go.activeInHierarchy) return;
                if (value) EngineHost.Wake(mb); else EngineHost.Disable(mb);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableCalled;

        internal override void Attached(bool cloned) { awoken = started = enableCalled = false; }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Calls the method of that name after time seconds of game (scaled) time.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.PendingInvoke { target = this, method = methodName, due = Time.time + time, frame = Time.frameCount });
        }
        public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.target == (object)this); }
        public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.target == (object)this && i.method == methodName); }

        /// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this };
            co.stack.Push(routine);
            EngineHost.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = EngineHost.Call(this, methodName) as IEnumerator;
            return routine == null ? null : StartCoroutine(routine);
        }
    }
}
