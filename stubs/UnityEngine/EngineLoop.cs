// Stand-in for the Unity engine, written for this project: the player's frame loop. Not Unity API: the
// console player (stubs/Player) and the tests call it to start a scene and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>The scene's root objects, in the order they were made.</summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();
        /// <summary>Exceptions thrown by game code (logged and swallowed, as Unity does).</summary>
        public static readonly List<string> Errors = new List<string>();

        internal static bool buildingAsset;
        // Waits are due when the clock reaches them, float rounding aside.
        const float TimeTolerance = 1e-4f;
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, MethodInfo> messageCache = new Dictionary<string, MethodInfo>();
        static string pendingLevel;
        static bool inEndOfFrame;
        internal static string loadedLevel = "";
        /// <summary>How many scenes have been built so far.</summary>
        public static int ScenesLoaded { get; private set; }

        class InvokeEntry { public MonoBehaviour owner; public string name; public float time, repeat; }

        /// <summary>Destroys the whole world and sets the clock back to 0.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots.ToArray()) DestroyNow(root);
            Roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
            pendingLevel = null;
            Errors.Clear();
            Time.Reset();
            Input.Reset();
            Resources.cache.Clear();
        }

        /// <summary>Loads a scene at once: every object not kept by DontDestroyOnLoad goes, the scene
        /// view src/Resources/NAME.txt is built and woken.</summary>
        public static void StartScene(string name)
        {
            foreach (GameObject root in Roots.ToArray()) if (!root.keepOnLoad) DestroyNow(root);
            loadedLevel = name;
            ScenesLoaded++;
            List<GameObject> built = ViewLoader.Build(name, false);
            if (built == null) throw new ArgumentException("No scene named " + name);
            foreach (GameObject go in built) AddRoot(go);
            foreach (GameObject go in built) Activate(go);
        }

        internal static void RequestLevel(string name) { pendingLevel = name; }

        /// <summary>Runs frames for that many seconds of real time (30 frames a second).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds * 30f));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>One frame: fixed step, Start, Update, coroutines, Invoke, LateUpdate, end of frame,
        /// destroys, then a level load if one was asked for.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            // In this stub, FixedUpdate and WaitForFixedUpdate run exactly once per frame while
            // timeScale is above 0. Unity runs them as many times as its fixed timestep fits,
            // which can be zero or several times per frame.
            if (Time.timeScale > 0f)
            {
                foreach (MonoBehaviour mb in Live()) Message(mb, "FixedUpdate");
                RunCoroutines(2);
            }
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour mb in list)
                if (!mb.started && Eligible(mb)) { mb.started = true; Message(mb, "Start"); }
            foreach (MonoBehaviour mb in list) if (mb.started && Eligible(mb)) Message(mb, "Update");
            RunCoroutines(0);
            RunInvokes();
            foreach (MonoBehaviour mb in list) if (mb.started && Eligible(mb)) Message(mb, "LateUpdate");
            inEndOfFrame = true;
            RunCoroutines(1);
            inEndOfFrame = false;
            ProcessDestroys();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                StartScene(level);
            }
            Input.EndFrame();
        }

        static bool Eligible(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.enabledValue && mb.gameObject.activeInHierarchy; }
        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.started && Eligible(mb)) yield return mb;
        }

        internal static void Register(MonoBehaviour mb) { behaviours.Add(mb); }
        internal static void AddRoot(GameObject go) { if (!go.isAsset && !Roots.Contains(go)) Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { Roots.Remove(go); }

        /// <summary>Wakes an object that became active: Awake once, then OnEnable, children after.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Message(mb, "Awake"); }
                if (mb.enabledValue && !mb.destroyed && go.activeInHierarchy) Enable(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Message(mb, "Awake");
            if (mb.enabledValue && !mb.destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.live) return;
            mb.live = true;
            Message(mb, "OnEnable");
        }
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Message(mb, "OnDisable");
        }

        /// <summary>An object that was active went inactive: OnDisable, and its coroutines stop.</summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || !mb.awoken || mb.destroyed) continue;
                Disable(mb);
                StopCoroutines(mb, null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj) { pendingDestroy.Add(obj); }

        /// <summary>OnDestroy may destroy more: those go in the same frame.</summary>
        static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] due = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                // Destroying a Transform destroys its whole GameObject here; Unity refuses and
                // logs an error instead.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
            go.destroyed = true;
            go.transform.SetParentQuiet(null);
            Roots.Remove(go);
        }

        static void DestroyComponent(Component c, bool active)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && mb.awoken && !mb.destroyed)
            {
                Disable(mb);
                Message(mb, "OnDestroy");
            }
            c.destroyed = true;
            if (mb != null)
            {
                behaviours.Remove(mb);
                StopCoroutines(mb, null);
                invokes.RemoveAll(i => i.owner == (object)mb);
            }
        }

        // ---- messages ----

        /// <summary>A method of that name on the type or a base type, any access. argCount -1: none
        /// preferred, else one.</summary>
        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            MethodInfo found;
            if (messageCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo one = null;
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethod) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && argCount != 1) { found = m; break; }
                    if (n == 1 && argCount != 0) one = m;
                    if (n == 0 && argCount == 1 && one == null) one = m;
                }
                if (found == null) found = one;
            }
            messageCache[key] = found;
            return found;
        }

        internal static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMessage(mb.GetType(), name, 0);
            if (m == null) return;
            object result = Invoke(mb, m, null);
            // Any message that returns IEnumerator becomes a coroutine here, Awake and Update
            // included; Unity does this only for some messages, such as Start.
            if (result is IEnumerator && !mb.destroyed) mb.StartCoroutine((IEnumerator)result);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // ---- coroutines ----

        internal static void StartCoroutine(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + c.owner.name + "' is inactive!");
                c.done = true;
                return;
            }
            coroutines.Add(c);
            Step(c);
        }

        static void Step(Coroutine c)
        {
            bool moved;
            try { moved = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); moved = false; }
            if (!moved)
            {
                c.done = true;
                foreach (Coroutine waiting in coroutines.ToArray())
                    if (waiting.waitFor == c && !waiting.done && !waiting.owner.destroyed && waiting.owner.gameObject.activeInHierarchy) Step(waiting);
                return;
            }
            object y = c.routine.Current;
            c.phase = 0; c.waitUntil = 0f; c.waitFor = null;
            c.notBeforeFrame = Time.frameCount + 1;
            if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame) { c.phase = 1; c.notBeforeFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount; }
            else if (y is WaitForFixedUpdate) c.phase = 2;
            else if (y is Coroutine) c.waitFor = (Coroutine)y;
        }

        static void RunCoroutines(int phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.phase != phase || Time.frameCount < c.notBeforeFrame || Time.time + TimeTolerance < c.waitUntil) continue;
                if (c.waitFor != null && !c.waitFor.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, object key)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && (key == null || key.Equals(c.methodName))) c.done = true;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, name = name, time = Time.time + delay, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (name == null || i.name == name));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return invokes.Exists(i => i.owner == (object)owner && (name == null || i.name == name));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (i.time > Time.time + TimeTolerance || !invokes.Contains(i)) continue;
                if (i.repeat < 0f) invokes.Remove(i); else i.time += Math.Max(i.repeat, 0.0001f);
                if (i.owner.destroyed) continue;
                MethodInfo m = FindMessage(i.owner.GetType(), i.name, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
                else Invoke(i.owner, m, null);
            }
        }
    }
}
