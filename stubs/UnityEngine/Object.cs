// Stand-in for the Unity engine: Object with Unity's null, Destroy, Instantiate and the scene
// queries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null);
            bool bNull = ReferenceEquals(b, null);
            if (aNull && bNull) return true;
            if (aNull) return b.destroyed;
            if (bNull) return a.destroyed;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return obj != null; }

        /// <summary>
        /// Only references are compared, so a destroyed object's Equals(null) gives false here;
        /// Unity's Equals treats a destroyed object as equal to null, as == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Host.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Clones a GameObject with its children: components are made anew, their public and
        /// [SerializeField] fields copied, references into the cloned hierarchy redirected.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject;
            // Only GameObjects can be cloned here; Unity also instantiates a Component, cloning
            // its GameObject and returning the matching component of the copy.
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneObjects(source, null, map);
            foreach (KeyValuePair<object, object> pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(source.activeSelf);
            return copy as T;
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.SetActive(false);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.SetParentLocal(parent);
                copy.transform.localPosition = source.transform.localPosition;
                copy.transform.localRotation = source.transform.localRotation;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneObjects(child.gameObject, copy.transform, map);
                childCopy.activeSelfValue = child.gameObject.activeSelf;
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked [NonSerialized] is still copied here, though Unity's
                    // serializer skips it.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serialized(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>The kinds of field Unity serializes; the others keep the new component's value.</summary>
        static bool Serialized(Type type)
        {
            // Every value type passes, including a custom struct without [Serializable], which
            // Unity leaves out of serialization.
            if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
            if (typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.IsArray) return Serialized(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(type.GetGenericArguments()[0]);
            return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? string.Empty).StartsWith("System");
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            Type type = value.GetType();
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) array.SetValue(CopyValue(source.GetValue(i), map), i);
                return array;
            }
            if (value is IList)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsClass && !(value is string) && !(value is Object))
            {
                object clone = Activator.CreateInstance(type, true);
                CopyFields(value, clone, map);
                return clone;
            }
            return value;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are gathered, so asking for GameObject gives an empty array, while
            // Unity returns the active GameObjects.
            List<Component> found = new List<Component>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy) continue;
                found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
            }
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return (T[])FindObjectsOfType(typeof(T));
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        /// <summary>
        /// Only the getter is overridden, so setting a component's name stores it in the base field
        /// that this getter ignores; in Unity it renames the GameObject.
        /// </summary>
        public override string name
        {
            get { return owner.name; }
        }

        /// <summary>
        /// Read-only here; Unity's Component.tag also sets the GameObject's tag.
        /// </summary>
        public string tag
        {
            get { return owner.tag; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && owner != null && owner.activeInHierarchy && !destroyed)
                {
                    if (value)
                    {
                        mb.EnsureAwake();
                        Host.Call(mb, "OnEnable");
                    }
                    else
                    {
                        Host.Call(mb, "OnDisable");
                    }
                }
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float resumeTime;
        internal int resumeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        internal void EnsureAwake()
        {
            if (awoken) return;
            awoken = true;
            Host.Call(this, "Awake");
        }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Runs to the first yield at once; null waits a frame, WaitForSeconds game time.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            if (Host.Advance(c)) coroutines.Add(c);
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
