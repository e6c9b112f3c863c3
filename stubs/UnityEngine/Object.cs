// Stand-in for the Unity engine, written for this project: UnityEngine.Object, with Unity's "fake null"
// (a destroyed object compares equal to null), deferred Destroy and Instantiate as a clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        internal readonly int id = nextId++;
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }
        /// <summary>
        /// This stub uses the short type name, unlike Unity, which shows the full name with its
        /// namespace, such as UnityEngine.GameObject.
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object o) { return o is Object && this == (Object)o || o == null && IsNull(this); }
        public override int GetHashCode() { return id; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>Destroys a GameObject (with its children) or a component at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) EngineLoop.ScheduleDestroy(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        /// <summary>Live objects of the scene only (assets and inactive objects are left out, as in Unity).</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject root in EngineLoop.Roots.ToArray())
                foreach (Transform t in root.GetComponentsInChildren<Transform>())
                {
                    if (type.IsAssignableFrom(typeof(GameObject))) { found.Add(t.gameObject); continue; }
                    foreach (Component c in t.gameObject.components)
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)) found.Add(c);
                }
            return found.ToArray();
        }

        public static Object Instantiate(Object original) { return Clone(original); }

        static Object Clone(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, map, true);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            Transform t = copy.transform;
            t.localPosition = src.transform.position;
            t.localRotation = src.transform.rotation;
            t.localScale = src.transform.localScale;
            EngineLoop.AddRoot(copy);
            EngineLoop.Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, bool isRoot)
        {
            var go = new GameObject(src.name + (isRoot ? "(Clone)" : ""), true);
            go.activeSelfValue = src.activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                map[c] = go.AddComponentQuiet(c.GetType());
            }
            foreach (Transform child in src.transform.children)
                CopyTree(child.gameObject, map, false).transform.SetParentQuiet(go.transform);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
            if (from is Behaviour) ((Behaviour)to).enabledValue = ((Behaviour)from).enabledValue;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object)
            {
                Object o;
                return map.TryGetValue((Object)value, out o) ? o : value;
            }
            if (value is Array)
            {
                var a = (Array)((Array)value).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Remap(item, map));
                return list;
            }
            // Any other reference value, such as an instance of a plain class, is returned as is,
            // so original and clone share it in this stub, unlike Unity, which gives the clone its
            // own copy of a [Serializable] class field.
            return value;
        }

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or
        /// [NonSerialized], and not delegates.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    // This filter lets any field type through, so a public Dictionary or another
                    // type Unity does not serialize is still copied, by reference, unlike Unity,
                    // which leaves such a field as the new object's initializer set it.
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
        }
    }
}
