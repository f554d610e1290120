// Stand-in for the Unity engine's object model and player loop: objects with Unity-null, game
// objects with components, transforms, prefabs and Instantiate, MonoBehaviour messages and
// coroutines, Time, and the Engine class through which the host runs frames. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
        internal virtual Object CloneShallow() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Clone(original, position, rotation);

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.destroys.Add((obj, Time.timeAsDouble + t));
        }
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root here; Unity accepts only root objects or their
            // components and warns otherwise.
            if (go) go.transform.root.gameObject.dontDestroy = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => ActiveComponents().OfType<T>().ToArray();
        public static Object FindObjectOfType(Type type) => ActiveComponents().FirstOrDefault(type.IsInstanceOfType);
        static IEnumerable<Component> ActiveComponents() =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool prefab, dontDestroy;
        public string tag = "Untagged";
        public Transform transform { get; }
        /// <summary>Every object counts as in the active scene.</summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        internal bool inScene => !destroyed && !transform.root.gameObject.prefab;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene && activeInHierarchy && !Engine.loading) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T own = GetComponent<T>();
            if (own != null && !own.Equals(null)) return own;
            foreach (Transform child in transform)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null && !found.Equals(null)) return found;
            }
            return default;
        }


        /// <summary>
        /// Compares the whole name; Unity reads a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>Calls the named method on every MonoBehaviour of this object, with arg when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message with no receiver passes silently here; Unity's SendMessage by default logs
            // an error when no script on the object has the method.
            if (!activeInHierarchy) return;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) Engine.Call(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && gameObject.inScene)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(string methodName)
        {
            // A method that returns null instead of an iterator has simply run.
            var routine = Engine.Call(this, methodName) as IEnumerator;
            return routine == null ? null : StartCoroutine(routine);
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = this };
            Engine.Step(c);
            if (!c.done) Engine.coroutines.Add(c);
            return c;
        }
        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == (object)this)) c.done = true;
        }
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int steppedFrame = -1;
        internal double until, realUntil;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// A root object gives 0 here; Unity gives its place among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => _parent == null ? 0 : _parent.children.IndexOf(this);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !wasActive);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : rotation * translation;
    }

    public static class Time
    {
        internal static double now, unscaledNow, frameDelta, unscaledFrameDelta;
        internal static bool inFixedStep;
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : (float)frameDelta;
        /// <summary>
        /// Inside FixedUpdate this still gives the frame's time; Unity returns Time.fixedTime
        /// there.
        /// </summary>
        public static float time => (float)now;
        public static double timeAsDouble => now;
        public static int frameCount => Engine.frameCount;
    }

    public static class Application
    {
        /// <summary>
        /// Ignored: each frame lasts FrameTime of unscaled time whatever this holds; in Unity it
        /// sets the frame rate the player aims for.
        /// </summary>
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine(e);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    /// <summary>
    /// Not enforced: AddComponent adds no required components, unlike Unity, which adds them first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>
    /// The player loop, for the host. A frame is 1/60 s of unscaled time: Start of components not
    /// yet started, fixed steps of 0.02 s of scaled time (FixedUpdate, then rigidbodies move),
    /// Update, navigation agents, coroutines, LateUpdate, due destroys, then a requested scene load.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static int frameCount;
        static double fixedAccumulator;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Makes an object a prefab: kept out of the scene, never updated or found, only copied by Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--) Frame();
        }

        public static void Frame()
        {
            SceneManager.LoadPending();
            frameCount++;
            Time.unscaledFrameDelta = FrameTime;
            Time.frameDelta = FrameTime * Time.timeScale;
            Time.unscaledNow += Time.unscaledFrameDelta;
            Time.now += Time.frameDelta;

            foreach (var mb in Behaviours())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }

            fixedAccumulator += Time.frameDelta;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-9)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate");
                    foreach (var rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }

            Broadcast("Update");
            foreach (var agent in Object.FindObjectsOfType<AI.NavMeshAgent>()) if (agent.enabled) agent.Step(Time.deltaTime);

            foreach (var c in coroutines.ToList())
                if (!c.done && Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);

            Broadcast("LateUpdate");

            foreach (var d in destroys.ToList())
                if (d.due <= Time.timeAsDouble + 1e-9)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        /// <summary>Clears every object, coroutine, time, PlayerPrefs, Input, the scene and the Android calls.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            frameCount = 0;
            fixedAccumulator = 0;
            loading = false;
            Time.now = Time.unscaledNow = Time.frameDelta = Time.unscaledFrameDelta = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            Input.Reset();
            SceneManager.Reset();
            AndroidJavaObject.Calls.Clear();
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.inScene).ToList();

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        static void Broadcast(string method)
        {
            foreach (var mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, method);
        }

        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) break;
            }
            methods[(type, name, args)] = m;
            return m;
        }

        /// <summary>Calls a script method by name, as the engine's messages do; an exception is logged, not thrown.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = arg == null ? Find(mb.GetType(), name, 0) ?? Find(mb.GetType(), name, 1) : Find(mb.GetType(), name, 1);
            if (m == null) return null;
            try
            {
                Type want = m.GetParameters().FirstOrDefault()?.ParameterType;
                // A string argument becomes the parameter's type, so "3" sent to an int parameter
                // arrives as 3; Unity's SendMessage makes no such conversion.
                if (want != null && arg is string text && want != typeof(string) && typeof(IConvertible).IsAssignableFrom(want))
                    arg = Convert.ChangeType(text, want, System.Globalization.CultureInfo.InvariantCulture);
                return m.Invoke(mb, want == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        // While the host builds a loaded scene, Awake and OnEnable wait until the whole scene is there.
        internal static bool loading;

        internal static void AwakeScene()
        {
            loading = false;
            foreach (var mb in Behaviours()) if (!mb.awoken && !mb.destroyed) Awaken(mb);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!go.inScene || loading) return;
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (nowActive) Awaken(mb);
                else
                {
                    if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy && go.inScene;
                foreach (var c in go.components.ToList()) DestroyComponent(c, active);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy && c.gameObject.inScene);
                c.gameObject.components.Remove(c);
            }
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (active && mb.enabled && mb.awoken) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; return; }
            object current = c.routine.Current;
            if (current is WaitForSeconds w) c.until = Time.timeAsDouble + w.seconds;
            else if (current is WaitForSecondsRealtime r) c.realUntil = Time.unscaledNow + r.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return false; }
            object current = c.routine.Current;
            switch (current)
            {
                case WaitForSeconds _: return Time.timeAsDouble >= c.until - 1e-6;
                case WaitForSecondsRealtime _: return Time.unscaledNow >= c.realUntil - 1e-6;
                case Coroutine inner: return inner.done;
                // Any other value, a nested IEnumerator included, waits one frame; Unity runs a
                // yielded IEnumerator as a nested coroutine and waits until it ends.
                default: return c.steppedFrame < frameCount;
            }
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component comp && !(comp is Transform)) Remap(comp, pair.Key, map);
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component clone;
                if (c.GetType().Assembly == typeof(Engine).Assembly && !(c is MonoBehaviour)) clone = (Component)c.CloneShallow();
                else clone = (Component)Activator.CreateInstance(c.GetType());
                clone.destroyed = false;
                clone.gameObject = copy;
                if (c is Behaviour b) ((Behaviour)clone).enabled = b.enabled;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform._parent = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // Copies the fields the engine would serialize (public or [SerializeField]), pointing
        // references into the copied hierarchy at the copy.
        static void Remap(Component clone, Object source, Dictionary<Object, Object> map)
        {
            if (!(clone is MonoBehaviour) && clone.GetType().Assembly == typeof(Engine).Assembly) return;
            for (Type t = clone.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Copies every public field whatever its type; Unity copies only fields of
                    // serializable types, so, for example, a public Dictionary field keeps its
                    // constructor value in a Unity copy.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    f.SetValue(clone, MapValue(f.GetValue(source), map));
                }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            // Any other reference, such as a [Serializable] class instance, is shared between
            // original and copy; Unity gives the copy its own instance.
            return value;
        }
    }
}
