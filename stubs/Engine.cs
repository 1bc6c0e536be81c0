// Plain stand-in for the Unity engine's player loop: object registry, messages, coroutines, Invoke,
// Destroy, Instantiate, the frame's order and scene loading. Only the host (Host) and the stand-in call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static bool building;
        internal static int frame;
        internal static string pendingScene;
        static float fixedTime;

        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static void Clear()
        {
            building = false;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.destroyed).ToList()) DestroyNow(g);
            objects.Clear(); components.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); delayedDestroy.Clear();
            coroutines.Clear(); invokes.Clear(); building = false; frame = 0; pendingScene = null; fixedTime = 0;
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.template).ToList();
        internal static IEnumerable<T> Active<T>() where T : Component => components.OfType<T>().Where(c => !c.destroyed && c.gameObject.activeInHierarchy).ToList();

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Component c)
        {
            components.Add(c);
            if (c.gameObject.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            if (building) { pendingAwake.Add(c); return; }
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            c.OnWake();
            Call(c, "Awake", null);
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
        }

        internal static void FlushAwake()
        {
            var list = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (Component c in list) if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToList())
            {
                if (nowActive) { if (!c.awoken) Wake(c); else if (c is Behaviour b && b.enabled) Call(c, "OnEnable", null); }
                else if (c.awoken && c is Behaviour b && b.enabled)
                {
                    Call(c, "OnDisable", null);
                    coroutines.RemoveAll(r => r.owner == c);
                }
            }
        }

        // ---- messages ----

        internal static MethodInfo Find(Type type, string name, int argc)
        {
            string key = type.FullName + ":" + name + ":" + argc;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            if (found == null && argc == 1) found = Find(type, name, 0);
            return methods[key] = found;
        }

        /// <summary>Calls a message by name; true if the component has it.</summary>
        internal static bool Call(Component c, string name, object[] args)
        {
            if (!(c is MonoBehaviour mb)) return false;
            MethodInfo m = Find(c.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return false;
            object result = Invoke(c, m, m.GetParameters().Length == 0 ? null : args);
            if (result is IEnumerator e) StartCoroutine(mb, e, name);
            return true;
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Host.Report(e.InnerException);
                return null;
            }
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, method = method };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines.Where(c => which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Host.Report(e);
                    more = false; c.stack.Clear();
                }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitingFor = y;
                c.yieldedFrame = frame;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) return false;
            object y = c.waitingFor;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.yieldedFrame == frame) return false;
            if (y is WaitForSeconds) return Time.time >= c.resumeAt - 1e-4f;
            if (y is Coroutine other) return other.done;
            return true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList()) if (!c.done && Ready(c, endOfFrame)) Step(c);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => Time.time >= i.due - 1e-4f).ToList())
            {
                if (i.rate >= 0) i.due += Math.Max(i.rate, Time.fixedDeltaTime); else invokes.Remove(i);
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                Call(i.owner, i.method, null);
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object o, float t)
        {
            if (t > 0) delayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, o));
            else if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // A Transform passed on its own falls to the last branch and is only flagged
            // destroyed. Unity instead refuses to destroy a Transform component and logs an error.
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform.Subtree().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c);
                    t.destroyed = true;
                    t.gameObject.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c && !(o is Transform)) { DestroyComponent(c); c.gameObject.components.Remove(c); }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.awoken && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
            if (c.awoken) Call(c, "OnDestroy", null);
            c.destroyed = true;
            coroutines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        static void FlushDestroy()
        {
            foreach (var d in delayedDestroy.Where(d => Time.time >= d.Key - 1e-4f).ToList()) { delayedDestroy.Remove(d); Destroy(d.Value, 0); }
            while (pendingDestroy.Count > 0)
            {
                Object o = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        // ---- instantiate ----

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            else { copy.transform.localPosition = source.transform.position; copy.transform.localRotation = source.transform.rotation; }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Transform t in copy.transform.Subtree())
                foreach (Component c in t.gameObject.components.ToList())
                {
                    components.Add(c);
                    if (t.gameObject.activeInHierarchy) Wake(c);
                }
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfValue = source.activeSelfValue;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (source.transform is RectTransform) CopyFields(source.transform, copy.transform, map);
            foreach (Component c in source.components.Where(c => !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.Attach(copy);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.DeclaringType.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null field stays null in the copy here. Unity's serializer gives a null field
                // of a serializable class type a new default instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: return v;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                    return copy;
                case IList list when v.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) l.Add(CloneValue(e, map));
                    return l;
            }
            Type type = v.GetType();
            // A field holding a class not marked Serializable, or a delegate, keeps the original's
            // very object in the copy. Unity does not serialize such fields, so its copy keeps the
            // value the field's initializer gives.
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || v is Delegate) return v;
            object n = Activator.CreateInstance(type, true);
            CopyFields(v, n, map);
            return n;
        }

        // ---- the frame ----

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Active<MonoBehaviour>())
                if (!b.started && b.awoken && b.enabled && !b.destroyed) { b.started = true; Call(b, "Start", null); }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (b.started && b.enabled && !b.destroyed) Call(b, message, null);
        }

        internal static void Frame()
        {
            frame++;
            Time.Advance();
            RunStarts();
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Host.RaiseBeforeUpdate();
            RunStarts();
            Each("Update");
            StepCoroutines(false);
            RunInvokes();
            Host.RaiseAfterUpdate();
            foreach (Component c in Active<Component>()) if (!(c is MonoBehaviour) && !c.destroyed) c.Tick();
            Each("LateUpdate");
            StepCoroutines(true);
            FlushDestroy();
            Input.EndFrame();
            if (pendingScene != null) LoadScene();
        }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept && !g.destroyed).ToList()) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            UnityEngine.SceneManagement.SceneManager.active = name;
            Host.Print("scene " + name);
            building = true;
            try
            {
                if (Host.Builders.TryGetValue(name, out Action build)) build();
                else Host.Print("no builder for scene " + name);
            }
            finally { building = false; }
            FlushAwake();
            UnityEngine.SceneManagement.SceneManager.RaiseLoaded(name);
        }
    }
}
