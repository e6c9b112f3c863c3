// Stand-in for the Unity engine, written for this project: GameObject (components, activation, messages).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        /// <summary>
        /// A plain field in this stub, so any number is kept, unlike Unity, whose layer setter
        /// rejects values outside 0 to 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string can be assigned in this stub, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { EngineLoop.AddRoot(this); }
        /// <summary>Made by the engine itself (clones, views): not yet in the scene.</summary>
        internal GameObject(string name, bool quiet)
        {
            this.name = name;
            var t = new Transform();
            t.owner = this;
            components.Add(t);
            isAsset = EngineLoop.buildingAsset;
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed) return false;
                for (Transform t = transform; t != null; t = t.parentValue)
                    if (!t.owner.activeSelfValue) return false;
                return true;
            }
        }
        [Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool wasActive = activeInHierarchy;
            if (wasActive) EngineLoop.Deactivate(this);
            activeSelfValue = value;
            if (activeInHierarchy) EngineLoop.Activate(this);
        }
        /// <summary>Unity 4's old call: sets this object and every child.</summary>
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = AddComponentQuiet(type);
            if (activeInHierarchy && c is MonoBehaviour) EngineLoop.Wake((MonoBehaviour)c);
            return c;
        }
        internal Component AddComponentQuiet(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour) EngineLoop.Register((MonoBehaviour)c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)(object)c);
            return list.ToArray();
        }
        /// <summary>Depth first, this object first; only active objects, as in Unity 4.</summary>
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        /// <summary>Calls the method of that name on every script of this object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // This stub calls scripts even when the object is inactive, unlike Unity, which sends
            // no messages to inactive objects.
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = EngineLoop.FindMessage(c.GetType(), methodName, value != null ? 1 : -1);
                if (m == null) continue;
                received = true;
                EngineLoop.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }
}
