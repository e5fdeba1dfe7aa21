// Engine stand-in: Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform). A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// This stub ignores the type, so AddComponent adds no required component; Unity adds the
        /// named component automatically.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        static int nextId;
        [NonSerialized] internal readonly int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        /// <summary>
        /// This stub compares references only, so a destroyed object's Equals(null) is false.
        /// Unity's Equals treats a destroyed object as equal to null, as the == operator does.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return id; }
        /// <summary>
        /// This stub gives the bare name; Unity's ToString also adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, null, Tuple.Create(position, rotation));
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)Engine.Clone(original, parent, Tuple.Create(position, rotation));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed) return c;
                }
            }
            return null;
        }
    }

    public class ScriptableObject : Object { }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool isPrefab, dontDestroy;
        Transform transformComponent;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        /// <summary>Made while Engine.BuildingPrefabs is set, the object is a prefab outside the scene.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            isPrefab = Engine.BuildingPrefabs;
            transformComponent = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transformComponent);
            if (!isPrefab) Engine.Register(this);
            foreach (Type t in types)
            {
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
            }
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (isPrefab) return;
            if (!was && activeInHierarchy) Engine.Activated(this);
            if (was && !activeInHierarchy) Engine.Deactivated();
        }

        internal void SetActiveQuietly(bool value) { active = value; }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!isPrefab && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.active) return;
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed) found.Add(t);
            }
            foreach (Transform child in go.transform.children) Collect(child.gameObject, found);
        }

        /// <summary>
        /// This stub walks the parents without checking whether their objects are active; Unity's
        /// default GetComponentInParent skips components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        /// <summary>What a built-in component does when its object wakes (a particle system starts).</summary>
        internal virtual void OnAwake() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so changing it calls no OnEnable or OnDisable; Unity's
        /// enabled property does call them.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }

        /// <summary>Stops only coroutines started by name, and none are here.</summary>
        public void StopCoroutine(string methodName) { }

        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            // Only position and rotation are restored here; Unity also adjusts localScale so that
            // the world scale stays the same.
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
        }

        public void LookAt(Transform target) { LookAt(target.position); }

        public int childCount { get { return children.Count; } }

        /// <summary>Goes over a copy, so children may be added or removed meanwhile.</summary>
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
    }

    /// <summary>A UI object's transform: its position is in screen points.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
