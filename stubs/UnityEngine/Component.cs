// Stand-in for the Unity engine, written for this project: Component, Behaviour, MonoBehaviour
// (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                var mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && gameObject.activeInHierarchy)
                {
                    if (value) EngineLoop.Enable(mb); else EngineLoop.Disable(mb);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;  // live: OnEnable sent, OnDisable not yet

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            EngineLoop.StartCoroutine(c);
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            // Only a method with no parameters is found here. Unity's StartCoroutine(string,
            // object) overload, which passes one argument to the method, is absent from this stub.
            MethodInfo m = EngineLoop.FindMessage(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var c = new Coroutine { owner = this, routine = (IEnumerator)m.Invoke(this, null), methodName = methodName };
            EngineLoop.StartCoroutine(c);
            return c;
        }
        /// <summary>Stops the coroutines of this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, methodName); }

        /// <summary>Calls the method of that name after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }

    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;  // set when started by name, so StopCoroutine(name) finds it
        internal bool done;
        internal int phase;          // 0 update, 1 end of frame, 2 fixed update
        internal int notBeforeFrame;
        internal float waitUntil;
        internal Coroutine waitFor;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
