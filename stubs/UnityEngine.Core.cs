// Plain stand-in for the Unity engine's object model and player loop: Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, Space, coroutines (Coroutine, YieldInstruction, WaitForSeconds,
// WaitForEndOfFrame), Invoke, Destroy, Instantiate, messages by name (SendMessageOptions).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in memory. Objects register with Engine. Components hang off a
    /// GameObject, whose Transform is kept apart from its component list. Activation changes,
    /// messages, coroutines and invokes are handed to Engine.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    /// <summary>
    /// Unity's Space also has World. Here Self is the only value, so every Translate and Rotate
    /// call works in local space.
    /// </summary>
    public enum Space { Self }

    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => id;
        /// <summary>
        /// Gives the bare name, where Unity adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object o) => Destroy(o, 0);
        public static void Destroy(Object o, float t) { if (!(o is null)) Engine.Destroy(o, t); }
        public static void DestroyImmediate(Object o) { if (!(o is null)) Engine.DestroyNow(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Instantiate(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Instantiate(original, null, position, rotation);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                found.AddRange(go.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed));
            }
            // As Unity's, the array is of the type asked for, so `as GameObject[]` works.
            Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(typed);
            return typed;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true, kept, template;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.Attach(this);
            Engine.Register(this);
            foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && !template && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            var subtree = transform.Subtree().Select(t => t.gameObject).ToList();
            var before = subtree.Select(g => g.activeInHierarchy).ToList();
            activeSelfValue = value;
            for (int i = 0; i < subtree.Count; i++)
                if (before[i] != subtree[i].activeInHierarchy) Engine.ActiveChanged(subtree[i], !before[i]);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type) == null) AddComponent(r.m_Type);
            Engine.Added(c);
            return c;
        }

        public Component GetComponent(Type type) => type.IsInstanceOfType(transform) ? transform : components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// The Transform is kept out of components, so GetComponents and GetComponentsInChildren
        /// never return it. In Unity, asking for Transform or Component includes it.
        /// </summary>
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Subtree().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>()
        {
            // Inactive objects are searched too, whereas Unity by default returns only components
            // on active GameObjects.
            for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }
        public bool CompareTag(string t) => tag == t;

        public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour) received |= Engine.Call(c, method, value == null ? null : new[] { value });
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }

        /// <summary>
        /// The name is matched whole, so a path containing '/' finds nothing here, while Unity
        /// walks such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array here, and null from the two callers
        /// above, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        GameObject owner;
        [NonSerialized] internal bool awoken, started;
        internal void Attach(GameObject go) { owner = go; if (!(this is Transform)) go.components.Add(this); }
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(string type) => owner.components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public bool CompareTag(string t) => owner.tag == t;
        /// <summary>Called by the player loop each frame for the stand-in's own components (animators, audio sources).</summary>
        internal virtual void Tick() { }
        /// <summary>Called when the stand-in's own component wakes (plays on awake).</summary>
        internal virtual void OnWake() { }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
        public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string method) => Engine.StartCoroutine(this, (IEnumerator)Engine.Find(GetType(), method, 0).Invoke(this, null), method);
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(c => c.owner == this && c.Contains(routine));
        public void StopCoroutine(string method) => Engine.StopCoroutines(c => c.owner == this && c.method == method);
        public void StopAllCoroutines() => Engine.StopCoroutines(c => c.owner == this);

        public void Invoke(string method, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Time.time + time, rate = -1 });
        public void InvokeRepeating(string method, float time, float rate) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Time.time + time, rate = rate });
        public void CancelInvoke(string method) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldedFrame;
        internal bool done;
        internal bool Contains(IEnumerator e) => stack.Contains(e);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform c in children.ToList()) foreach (Transform t in c.Subtree()) yield return t;
        }

        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; localScale = p == null ? scale : Divide(scale, p.lossyScale); }
            if (wasActive != gameObject.activeInHierarchy)
                foreach (Transform t in Subtree()) Engine.ActiveChanged(t.gameObject, !wasActive);
        }

        static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value; }
        public Vector3 localScale { get => localScaleValue; set => localScaleValue = value; }
        public Vector3 lossyScale => parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue);
        public Vector3 position
        {
            get => parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
            set => localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue;
            set => localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotationValue.eulerAngles; set => localRotationValue = Quaternion.Euler(value); }
        /// <summary>Only MultiplyPoint is used: it maps a world point into this transform's space.</summary>
        public Matrix4x4 worldToLocalMatrix => new Matrix4x4 { space = this };

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(Vector3 v, Space space) => position += space == Space.Self ? rotation * v : v;
        public void Rotate(Vector3 euler) => Rotate(euler, Space.Self);
        public void Rotate(Vector3 euler, Space space)
        {
            if (space == Space.Self) localRotationValue = localRotationValue * Quaternion.Euler(euler);
            else rotation = Quaternion.Euler(euler) * rotation;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }
}
