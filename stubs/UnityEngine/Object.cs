// Stand-in for the game engine (UnityEngine), which cannot be had here: objects, components and
// their lifecycle, written for this project. Only what the game's code calls, plus the host-facing
// Engine class (run a frame, build scenes, make prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && !(c.gameObject is null) ? c.gameObject.name : _name; }
            set { if (this is Component c && !(c.gameObject is null)) c.gameObject.name = value; else _name = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        /// <summary>
        /// Compares references only, so a destroyed object's Equals(null) is false here; Unity's
        /// Equals treats a destroyed object as equal to null, as == does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, position, rotation, null);
        }

        public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, null, null, parent); }

        /// <summary>
        /// A component passed in is ignored, unlike Unity, which removes that component; a
        /// GameObject goes at once, with OnDisable and OnDestroy run inside this call, where Unity
        /// waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.DestroyTree(go);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            // Given a child, this marks its whole root tree as kept; Unity honours this only for
            // root objects and logs a warning otherwise.
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return Engine.Find(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find(typeof(T)).Cast<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, prefab;
        bool _active = true;
        public string tag = "Untagged";
        public int layer;
        public bool isStatic;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!_active || destroyed) return false;
                var parent = transform.parent;
                return parent is null ? !prefab : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_active != value) Engine.ChangeActivity(this, () => _active = value);
        }

        internal void SetActiveRaw(bool value) { _active = value; }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var go in child.gameObject.Tree())
                    yield return go;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!require.type.IsAbstract && GetComponent(require.type) == null)
                    AddComponent(require.type);
            var c = Engine.Create(this, type);
            Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c =>
            {
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    if (t.Name == type) return true;
                return false;
            });
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        // Host-facing: calls a method of that name on every script of the object, as the engine
        // does for messages such as OnCollisionEnter.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently; Unity's SendMessage, with its
            // default options, logs an error when nothing receives the message.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, live;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (value) Engine.Wake(this);
                else Engine.Sleep(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var routine = (IEnumerator)Engine.Call(this, methodName, value);
            return Engine.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }

        public void StopAllCoroutines() { Engine.StopRoutines(this, null); }

        public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time }); }
    }

    public class Transform : Component
    {
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }

        public Vector3 position
        {
            // Transforms carry no scale here, so position and TransformPoint ignore it; in Unity a
            // parent's scale also stretches its children's offsets.
            get { return _parent is null ? _localPosition : _parent.position + _parent.rotation * _localPosition; }
            set { _localPosition = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent is null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Transform root { get { return _parent is null ? this : _parent.root; } }
        public Transform parent { get { return _parent; } set { SetParent(value, true); } }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var pos = position;
            var rot = rotation;
            Engine.ChangeActivity(gameObject, () =>
            {
                if (!(_parent is null)) _parent.children.Remove(this);
                _parent = newParent;
                if (!(newParent is null)) newParent.children.Add(this);
            });
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }
    }

    public class Coroutine : YieldInstruction
    {
        internal Engine.Routine routine;
    }

    // Host-facing: what the engine's player loop does, run by the host one fixed frame at a time.
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        static readonly MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly HashSet<KeyValuePair<Collider, Collider>> overlaps = new HashSet<KeyValuePair<Collider, Collider>>();
        static List<GameObject> building;
        static string pendingLoad;
        internal static string activeScene = "";
        internal static int activeIndex = -1;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool HasQuit { get; internal set; }

        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Func<bool> ready;
            public bool done;
        }

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        // A build index past the scenes so far leaves unnamed empty scenes in the gap.
        public static void AddScene(string name, Action build, int index = -1)
        {
            while (scenes.Count < index) scenes.Add(new KeyValuePair<string, Action>(null, () => { }));
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) DestroyTree(go);
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            scenes.Clear();
            asyncLoads.Clear();
            overlaps.Clear();
            Errors.Clear();
            building = null;
            pendingLoad = null;
            activeScene = "";
            activeIndex = -1;
            HasQuit = false;
            Time.Reset();
            Input.Reset();
            Application.openedUrls.Clear();
            SceneManagement.SceneManager.Reset();
        }

        // Host-facing: an object that lives outside the scene, to be copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        // Host-facing: builds objects as a scene holds them; Awake and OnEnable run once all exist.
        public static void Build(Action build)
        {
            if (building != null)
            {
                build();
                return;
            }
            var created = building = new List<GameObject>();
            try { build(); }
            finally { building = null; }
            foreach (var go in created)
                if (go.activeInHierarchy)
                    foreach (var b in go.components.OfType<Behaviour>().ToArray())
                        Wake(b);
        }

        public static void Load(string scene)
        {
            foreach (var go in objects.Where(o => !o.transform.root.gameObject.persistent).ToArray()) DestroyTree(go);
            activeScene = scene;
            activeIndex = scenes.FindIndex(s => s.Key == scene);
            Time.LevelLoaded();
            if (activeIndex >= 0) Build(scenes[activeIndex].Value);
            SceneManagement.SceneManager.Loaded();
        }

        internal static void RequestLoad(string scene) { pendingLoad = scene; }

        internal static AsyncOperation RequestLoadAsync(string scene)
        {
            var op = new AsyncOperation { scene = scene };
            asyncLoads.Add(op);
            return op;
        }

        public static void Run(float seconds)
        {
            for (var end = Time.time + seconds - FrameTime / 2; Time.time < end;) Frame();
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            CheckTriggers();
            for (var fresh = true; fresh;)
            {
                fresh = false;
                foreach (var b in Behaviours().Where(b => !b.started && b.enabled && b.awoken).ToArray())
                {
                    if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                    fresh = b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartRoutine(b, routine, "Start");
                }
            }
            foreach (var b in Behaviours().Where(b => b.started).ToArray())
                if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var r in routines.ToArray())
                if (!r.done && r.ready()) Advance(r);
            routines.RemoveAll(r => r.done);
            foreach (var i in invokes.Where(i => i.due <= Time.time + FrameTime / 2).ToArray())
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            if (pendingLoad != null)
            {
                var scene = pendingLoad;
                pendingLoad = null;
                Load(scene);
            }
            foreach (var op in asyncLoads.ToArray())
            {
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    asyncLoads.Remove(op);
                    Load(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            Input.EndFrame();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Find(typeof(MonoBehaviour)).Cast<MonoBehaviour>();
        }

        internal static IEnumerable<Component> Find(Type type)
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.Where(type.IsInstanceOfType));
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (building != null) building.Add(go);
        }

        internal static Component Create(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (building != null && !building.Contains(go)) building.Add(go);
            if (type.Assembly != typeof(Engine).Assembly)
                foreach (var f in Serialized(type))
                    if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType)))
                        f.SetValue(c, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            return c;
        }

        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (type.Assembly == typeof(Engine).Assembly || (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        internal static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b is null || building != null || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour mb) Call(mb, "Awake");
            }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                if (b is MonoBehaviour mb) Call(mb, "OnEnable");
            }
        }

        internal static void Sleep(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            if (b is MonoBehaviour mb) Call(mb, "OnDisable");
        }

        internal static void ChangeActivity(GameObject go, Action change)
        {
            var tree = go.Tree().ToArray();
            var was = tree.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (var i = 0; i < tree.Length; i++)
            {
                var now = tree[i].activeInHierarchy;
                if (now == was[i]) continue;
                foreach (var b in tree[i].components.OfType<Behaviour>().ToArray())
                {
                    if (now) Wake(b);
                    else
                    {
                        Sleep(b);
                        StopRoutines(b as MonoBehaviour, null);
                    }
                }
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            if (!(go.transform.parent is null)) go.transform.parent.children.Remove(go.transform);
            foreach (var g in go.Tree().ToArray())
            {
                foreach (var c in g.components.ToArray()) DestroyComponent(c);
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        internal static void DestroyComponent(Component c)
        {
            if (c is Behaviour b)
            {
                Sleep(b);
                if (b is MonoBehaviour mb)
                {
                    StopRoutines(mb, null);
                    if (b.awoken) Call(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToArray())
                {
                    if (!(pair.Key is Component from) || from is Transform) continue;
                    var to = (Component)pair.Value;
                    if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
                    foreach (var f in Serialized(from.GetType()))
                        f.SetValue(to, Remap(f.GetValue(from), map));
                }
                if (!(parent is null))
                {
                    copy.transform.SetParent(parent, false);
                    // Instantiate under a parent takes the parent's layer here; Unity's
                    // Instantiate keeps the original's layer.
                    copy.layer = parent.gameObject.layer;
                }
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            });
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, isStatic = source.isStatic };
            go.SetActiveRaw(source.activeSelf);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                map[c] = Create(go, c.GetType());
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            if (value != null && value.GetType().IsSerializable && value.GetType().IsClass && !(value is string) && !(value is Delegate))
            {
                var copy = clone.Invoke(value, null);
                foreach (var f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        // Finds the most-derived method of that name, of any visibility, taking the argument if given.
        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            var type = b.GetType();
            var key = type.FullName + "." + name + (arg == null ? "" : "/1");
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1));
                methods[key] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(b, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var r = new Routine { owner = owner, name = name };
            // On an inactive object the routine is dropped with no message, and the returned
            // Coroutine never counts as done, so yielding on it waits forever; Unity logs an error
            // saying the coroutine could not start.
            if (routine == null || !owner.gameObject.activeInHierarchy) return new Coroutine { routine = r };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return new Coroutine { routine = r };
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (var r in routines)
                if (r.owner == owner && (name == null || r.name == name)) r.done = true;
        }

        static void Advance(Routine r)
        {
            while (!r.done)
            {
                var top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Debug.LogError(e);
                    r.done = true;
                    return;
                }
                if (r.done) return;
                if (!moved)
                {
                    r.stack.Pop();
                    r.done = r.stack.Count == 0;
                    continue;
                }
                var frame = Time.frameCount;
                var current = top.Current;
                if (current is IEnumerator nested)
                {
                    r.stack.Push(nested);
                    continue;
                }
                if (current is WaitForSeconds wait)
                {
                    var until = Time.time + wait.seconds;
                    r.ready = () => Time.frameCount > frame && Time.time >= until - FrameTime / 2;
                }
                else if (current is AsyncOperation op) r.ready = () => op.isDone;
                else if (current is Coroutine c) r.ready = () => c.routine.done;
                else r.ready = () => Time.frameCount > frame;
                return;
            }
        }

        static void CheckTriggers()
        {
            // Only CharacterController movers entering triggers are found, judged by bounds, and
            // only the trigger's object gets OnTriggerEnter; Unity also sends it to the mover's
            // object and sends OnTriggerStay and OnTriggerExit, which never happen here.
            var colliders = Find(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToArray();
            foreach (var mover in colliders.OfType<CharacterController>())
                foreach (var trigger in colliders.Where(c => c.isTrigger && c.gameObject != mover.gameObject))
                {
                    var pair = new KeyValuePair<Collider, Collider>(mover, trigger);
                    if (!mover.bounds.Intersects(trigger.bounds)) overlaps.Remove(pair);
                    else if (overlaps.Add(pair)) trigger.gameObject.SendMessage("OnTriggerEnter", mover);
                }
        }

        internal static void Quit()
        {
            foreach (var b in Behaviours().ToArray()) Call(b, "OnApplicationQuit");
            HasQuit = true;
        }
    }
}
