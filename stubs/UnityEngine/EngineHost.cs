// Part of a plain stand-in for the Unity engine (assembly UnityEngine): the host that runs frames,
// feeds input, registers scenes and prefabs, and calls the scripts' life cycle by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives the stand-in. One frame (Step) runs: time advances; input latches; Start for behaviours
    /// not started; OnMouse* events through Camera.main; Update; due Invokes; coroutines; LateUpdate;
    /// WaitForEndOfFrame coroutines; pending Destroys; then a level load asked for during the frame.
    /// </summary>
    public static class EngineHost
    {
        internal class PendingInvoke { public MonoBehaviour target; public string method; public float due; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        static bool inFrame, endOfFramePhase;
        static int? levelToLoad;
        static GameObject hovered, pressed;

        /// <summary>Unscaled seconds per frame.</summary>
        public static float FrameTime = 1f / 30f;
        public static List<string> Logs { get; } = new List<string>();
        public static bool EchoLog = true;
        public static List<string> OpenedUrls { get; } = new List<string>();
        public static bool QuitRequested { get; internal set; }

        internal static bool BeforeEndOfFrame { get { return inFrame && !endOfFramePhase; } }

        /// <summary>Forgets every object (kept ones too, without callbacks) and all engine state.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) foreach (GameObject t in g.Tree()) { t.destroyed = true; foreach (Component c in t.components) c.destroyed = true; }
            foreach (GameObject p in Resources.prefabs.Values) p.destroyed = true;
            objects.Clear(); pendingDestroys.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear();
            Resources.Clear(); Input.Clear(); PlayerPrefs.Clear(); Shader.Clear(); GL.Clear(); Time.Clear();
            Logs.Clear(); OpenedUrls.Clear(); QuitRequested = false;
            FrameTime = 1f / 30f;
            Screen.width = 1280; Screen.height = 720;
            Application.platform = RuntimePlatform.Android;
            Application.systemLanguage = SystemLanguage.English;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.loadedLevel = 0; Application.loadedLevelName = "";
            AudioListener.volume = 1f; AudioListener.pause = false;
            RenderTexture.active = null;
            Random.Seed(0);
            levelToLoad = null; hovered = pressed = null; inFrame = endOfFramePhase = false;
        }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        public static void RunSeconds(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

        static void Frame()
        {
            inFrame = true; endOfFramePhase = false;
            try {
                // Time moves by the fixed FrameTime each frame, not by wall-clock time as in
                // Unity, so a run gives the same timings every time.
                Time.Advance(FrameTime);
                Input.Latch();
                foreach (MonoBehaviour b in Behaviours())
                    if (!b.started && Runs(b)) { b.started = true; Message(b, "Start"); }
                MouseEvents();
                foreach (MonoBehaviour b in Behaviours()) if (b.started && Runs(b)) Message(b, "Update");
                foreach (PendingInvoke inv in invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).ToList()) {
                    if (!invokes.Remove(inv) || !inv.target || inv.target.gameObject.isAsset) continue;
                    if (Call(inv.target, inv.method, false) == Missing)
                        Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
                }
                foreach (Coroutine co in coroutines.ToArray())
                    if (!co.done && OwnerRuns(co) && co.ReadyInUpdate()) co.Advance();
                // No FixedUpdate or physics step runs in this frame, unlike Unity, which calls
                // FixedUpdate on scripts.
                foreach (MonoBehaviour b in Behaviours()) if (b.started && Runs(b)) Message(b, "LateUpdate");
                endOfFramePhase = true;
                foreach (Coroutine co in coroutines.ToArray())
                    if (!co.done && OwnerRuns(co) && co.atEndOfFrame && co.endOfFrameAt <= Time.frameCount) { co.atEndOfFrame = false; co.Advance(); }
                while (pendingDestroys.Count > 0) {
                    Object[] batch = pendingDestroys.ToArray();
                    pendingDestroys.Clear();
                    foreach (Object o in batch) DestroyNow(o);
                }
            } finally {
                inFrame = endOfFramePhase = false;
            }
            if (levelToLoad.HasValue) { int level = levelToLoad.Value; levelToLoad = null; LoadNow(level); }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        /// <summary>Coroutines stop with their object (destroyed or deactivated), not with a disabled script.</summary>
        static bool OwnerRuns(Coroutine co)
        {
            if (co.owner && co.owner.gameObject.activeInHierarchy) return true;
            co.Stop();
            return false;
        }

        static void MouseEvents()
        {
            Camera cam = Camera.main;
            GameObject hit = null;
            RaycastHit info;
            if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out info, cam.farClipPlane)) hit = info.collider.gameObject;
            if (hovered != hit) {
                if (hovered) SendToObject(hovered, "OnMouseExit", null);
                if (hit) SendToObject(hit, "OnMouseEnter", null);
                hovered = hit;
            }
            if (Input.GetMouseButtonDown(0)) {
                pressed = hit;
                if (hit) SendToObject(hit, "OnMouseDown", null);
            }
            if (Input.GetMouseButtonUp(0)) {
                GameObject target = pressed;
                pressed = null;
                if (target && target.activeInHierarchy) {
                    SendToObject(target, "OnMouseUp", null);
                    if (target == hit) SendToObject(target, "OnMouseUpAsButton", null);
                }
            }
        }

        // ---- life cycle ----

        /// <summary>Awake (once) and OnEnable for a script on an active object.</summary>
        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
            if (!b.destroyed && b.enabled && !b.enableCalled && b.gameObject.activeInHierarchy) { b.enableCalled = true; Message(b, "OnEnable"); }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.enableCalled) return;
            b.enableCalled = false;
            Message(b, "OnDisable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!b.destroyed && g.activeInHierarchy) Wake(b);
        }

        static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) {
                foreach (Coroutine co in coroutines.Where(c => c.owner == (object)b).ToArray()) co.Stop();
                Disable(b);
            }
        }

        /// <summary>Runs change (which may turn objects on or off) and calls OnEnable/OnDisable on the
        /// objects of root's tree whose active-in-hierarchy state it changed.</summary>
        internal static void ChangeActivation(GameObject root, Action change)
        {
            List<GameObject> tree = root.Tree();
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < tree.Count; i++)
                if (before[i] && !tree[i].activeInHierarchy && !tree[i].destroyed) Deactivate(tree[i]);
            for (int i = 0; i < tree.Count; i++)
                if (!before[i] && tree[i].activeInHierarchy) Activate(tree[i]);
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g) {
                List<GameObject> tree = g.Tree();
                foreach (GameObject t in tree) if (t.activeInHierarchy) Deactivate(t);
                foreach (GameObject t in tree)
                    foreach (MonoBehaviour b in t.components.OfType<MonoBehaviour>().ToArray()) if (b.awoken) Message(b, "OnDestroy");
                foreach (GameObject t in tree) {
                    foreach (Component c in t.components) Forget(c);
                    t.destroyed = true;
                    objects.Remove(t);
                }
                g.transform.parentValue?.children.Remove(g.transform);
                g.transform.parentValue = null;
            } else if (o is Transform) {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            } else if (o is Component c) {
                if (c is MonoBehaviour b) {
                    foreach (Coroutine co in coroutines.Where(x => x.owner == (object)b).ToArray()) co.Stop();
                    Disable(b);
                    if (b.awoken) Message(b, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            } else {
                o.destroyed = true;
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == (object)c);
            foreach (Coroutine co in coroutines.Where(x => x.owner == (object)c).ToArray()) co.Stop();
        }

        // ---- calling scripts by name ----

        internal static readonly object Missing = new object();

        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] found;
            if (!methodCache.TryGetValue((type, name), out found)) {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
                methodCache[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls the script's method of that name (0 arguments, or 1 taking value when one is
        /// given); returns its result, or Missing. An exception from the script is logged, as Unity does.</summary>
        internal static object Call(MonoBehaviour b, string name, bool hasValue, object value = null)
        {
            MethodInfo[] ms = Methods(b.GetType(), name);
            MethodInfo m = hasValue
                ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (value == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                  ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
                : ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return Missing;
            try {
                return m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null);
            } catch (TargetInvocationException e) {
                Debug.LogError((e.InnerException ?? e).ToString());
                return null;
            }
        }
        internal static object Call(MonoBehaviour b, string name) { return Call(b, name, false); }

        /// <summary>A life-cycle message; a method returning IEnumerator (like IEnumerator Start) runs as a coroutine.</summary>
        static void Message(MonoBehaviour b, string name, bool hasValue = false, object value = null)
        {
            if (b.destroyed) return;
            if (Call(b, name, hasValue, value) is IEnumerator routine) b.StartCoroutine(routine);
        }

        /// <summary>SendMessage to every script on the object (disabled ones too); true if one had the method.</summary>
        internal static bool SendToObject(GameObject g, string name, object value)
        {
            bool received = false;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) {
                if (b.destroyed) continue;
                object r = Call(b, name, value != null, value);
                if (r == Missing) continue;
                received = true;
                if (r is IEnumerator routine) b.StartCoroutine(routine);
            }
            return received;
        }

        // ---- levels ----

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = (name, build); }

        internal static void RequestLoad(int index)
        {
            if (inFrame) levelToLoad = index; else LoadNow(index);
        }

        static void LoadNow(int index)
        {
            foreach (GameObject g in objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToArray()) DestroyNow(g);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            scenes[index].build?.Invoke();
        }

        /// <summary>Resources.Load(path) gives the object; it is taken out of the scene (an asset: not
        /// found, not updated; Instantiate makes live copies).</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (GameObject g in prefab.Tree()) {
                g.isAsset = true;
                objects.Remove(g);
                invokes.RemoveAll(i => i.target.gameObject == (object)g);
            }
            Resources.prefabs[path] = prefab;
        }

        public static void SetResourceFolders(params string[] folders) { Resources.folders.Clear(); Resources.folders.AddRange(folders); }
        public static void SetPrefsFile(string path) { PlayerPrefs.UseFile(path); }
        public static void SetScreen(int w, int h) { Screen.width = w; Screen.height = h; }
        public static void SetPlatform(RuntimePlatform p) { Application.platform = p; }
        public static void SetLanguage(SystemLanguage l) { Application.systemLanguage = l; }

        // ---- input ----

        public static void SetMouse(Vector3 screenPos) { Input.mousePosition = screenPos; }
        public static void MouseDown(Vector3 screenPos) { SetMouse(screenPos); Input.mouseHeld = true; Input.pendingMouseDown = true; }
        public static void MouseUp() { Input.mouseHeld = false; Input.pendingMouseUp = true; }

        /// <summary>The object's world position (its box collider's centre if it has one) through
        /// Camera.main.WorldToScreenPoint.</summary>
        public static Vector3 ScreenPointOf(GameObject go)
        {
            BoxCollider box = go.GetComponent<BoxCollider>();
            Vector3 world = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
            return Camera.main.WorldToScreenPoint(world);
        }
        public static void MouseDown(GameObject over) { MouseDown(ScreenPointOf(over)); }
        public static void MouseUp(GameObject over) { SetMouse(ScreenPointOf(over)); MouseUp(); }
        public static void Click(GameObject go) { MouseDown(go); Step(); MouseUp(go); Step(); }

        public static void SetTouches(params Touch[] touches) { Input.touchList = (Touch[])touches.Clone(); }

        public static void KeyDown(KeyCode k) { Input.keysHeld.Add(k); Input.pendingKeysDown.Add(k); }
        public static void KeyUp(KeyCode k) { Input.keysHeld.Remove(k); Input.pendingKeysUp.Add(k); }
        public static void PressKey(KeyCode k) { KeyDown(k); Step(); KeyUp(k); Step(); }
    }
}
