// Stand-in for the Unity engine: GameObject and its component queries, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum PrimitiveType { Cube }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        readonly Transform transformValue;

        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag that is not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transformValue = new Transform();
            Attach(transformValue);
            Host.objects.Add(this);
        }

        public Transform transform { get { return transformValue; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        /// <summary>Calls OnEnable/OnDisable (Awake first) on every object whose state changes.</summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            List<GameObject> hierarchy = new List<GameObject>();
            CollectHierarchy(hierarchy);
            List<bool> before = hierarchy.Select(g => g.activeInHierarchy).ToList();
            activeSelfValue = value;
            for (int i = 0; i < hierarchy.Count; i++)
            {
                GameObject go = hierarchy[i];
                if (before[i] == go.activeInHierarchy) continue;
                bool nowActive = go.activeInHierarchy;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy != nowActive || mb.destroyed) continue;
                    if (nowActive)
                    {
                        mb.EnsureAwake();
                        if (mb.enabled && go.activeInHierarchy) Host.Call(mb, "OnEnable");
                    }
                    else
                    {
                        mb.coroutines.Clear();
                        if (mb.enabled) Host.Call(mb, "OnDisable");
                    }
                }
            }
        }

        internal void CollectHierarchy(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in transformValue.children.ToList()) child.gameObject.CollectHierarchy(list);
        }

        /// <summary>Adds the [RequireComponent] types first; Awake and OnEnable run at once on an active object.</summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(require.requiredType) == null) AddComponent(require.requiredType);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy)
            {
                mb.EnsureAwake();
                if (mb.enabled && activeInHierarchy && !mb.destroyed) Host.Call(mb, "OnEnable");
            }
            return c;
        }

        Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => type.IsInstanceOfType(c)).ToArray();
        }

        /// <summary>This object and its active children, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found)
        {
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transformValue.children)
            {
                if (child.gameObject.activeSelf) child.gameObject.CollectInChildren(found);
            }
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transformValue; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>Calls the method on every MonoBehaviour that has it; logs an error when none has.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Host.Call(mb, methodName, value);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag simply gives null in this stub, unlike Unity, which throws for a
            // tag that is not defined.
            return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>
        /// Only Cube exists here, and it gets a MeshRenderer and a BoxCollider but no MeshFilter,
        /// which Unity's primitives also carry.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 position
        {
            // Transforms here have no scale, so world position is only the parent's position plus
            // the rotated local offset. Unity also applies the parent's scale.
            get { return parentValue == null ? localPositionValue : parentValue.position + parentValue.rotation * localPositionValue; }
            set { localPositionValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get { return parentValue; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentLocal(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParentLocal(Transform newParent)
        {
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            rotation = relativeTo == Space.World ? q * rotation : rotation * q;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.World ? q * rotation : rotation * q;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
        }
    }
}
