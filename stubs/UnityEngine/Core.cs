// Stand-in for the Unity engine (not Unity's code): objects, components, the script life cycle,
// coroutines, Invoke, Instantiate and Destroy, run the way Unity runs them, frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string mName = "";
        internal bool destroyed, dying;

        public virtual string name { get { return mName; } set { mName = value; } }

        // A destroyed Object equals null and converts to false, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !(o == null); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && this == null; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Engine.Clone(original, position, rotation); }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj == null) return;
            if (t <= 0f) obj.dying = true;
            Engine.destroys.Add(new KeyValuePair<double, Object>(Engine.clock + t, obj));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // A child target keeps its whole hierarchy, from its root down, in this stub. Unity
            // works only on root objects, or on components of root objects, and warns otherwise.
            go.transform.root.gameObject.kept = true;
        }

        public static Object FindObjectOfType(Type type) { return Engine.Find(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find(typeof(T)).Cast<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool mActive = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return !destroyed && mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            mActive = value;
            if (was != activeInHierarchy) Engine.ChangeActive(this, !was);
        }

        // Only the host and the clone code set the flag without the life cycle.
        internal void SetActiveFlag(bool value) { mActive = value; }

        public bool CompareTag(string value) { return tag == value; }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Engine.scripts.Add(mb);
                if (activeInHierarchy) Engine.Wake(mb);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }
        public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Inactive parents are searched here too. Unity's GetComponentInParent returns only
        /// components on active objects.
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

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            Collect(transform, list);
            return list.ToArray();
        }

        static void Collect<T>(Transform t, List<T> list)
        {
            if (!t.gameObject.activeInHierarchy) return;
            list.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t) Collect(child, list);
        }

        /// <summary>Calls the method on every script of this object, whatever its access.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // If no script has a method of that name, it is passed over silently. Unity's default
            // RequireReceiver option logs an error.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = Engine.Method(mb.GetType(), methodName, value == null ? 0 : 1);
                if (m != null) m.Invoke(mb, value == null ? null : new[] { value });
            }
        }

        /// <summary>By name, or by a "Parent/Child" path, among active objects.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;
        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && gameObject.activeInHierarchy) Engine.Message(mb, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return mEnabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal double resumeAt;
        internal int steppedFrame;
        internal bool stopped;
    }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // A coroutine starts here even when its object is inactive. Unity refuses to start it
            // and logs an error.
            Coroutine c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Engine.Step(c);
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.stopped = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>(Engine.clock + time, new KeyValuePair<MonoBehaviour, string>(this, methodName)));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public Transform root { get { return mParent == null ? this : mParent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// This matches only direct children by exact name, and a path with slashes is not
        /// followed. Unity's Transform.Find follows such a path.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (mParent != null) mParent.children.Remove(this);
            mParent = p;
            if (p != null) p.children.Add(this);
            // Only world position and rotation are kept. Unity's worldPositionStays keeps the
            // world scale too.
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy) Engine.ChangeActive(gameObject, !was);
        }

        public Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.rotation * Vector3.Scale(mParent.lossyScale, localPosition) + mParent.position; }
            set { localPosition = mParent == null ? value : Vector3.Scale(Quaternion.Inverse(mParent.rotation) * (value - mParent.position), Inverse(mParent.lossyScale)); }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        static Vector3 Inverse(Vector3 s) { return new Vector3(1f / s.x, 1f / s.y, 1f / s.z); }

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
    }

    /// <summary>
    /// The engine's own loop. The frame loop, Reset and SceneBuilder are for the host alone: in
    /// Unity the player runs them.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
        internal static readonly List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>> invokes = new List<KeyValuePair<double, KeyValuePair<MonoBehaviour, string>>>();
        internal static double clock;
        internal static int frame;
        internal static string sceneToLoad;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        const double Epsilon = 1e-4;

        /// <summary>Host only: builds the named scene's objects when a scene loads.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Host only: every object now in the world, in creation order.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

        /// <summary>Host only: one frame of the given length.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            clock += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)clock;
            StartScripts();
            foreach (MonoBehaviour mb in scripts.ToList())
                if (mb.started && Live(mb) && mb.isActiveAndEnabled) Message(mb, "Update");
            foreach (MonoBehaviour mb in scripts.ToList())
                if (Live(mb) && mb.gameObject.activeInHierarchy)
                    foreach (Coroutine c in mb.coroutines.ToList())
                        if (!c.stopped && c.steppedFrame < frame && clock >= c.resumeAt - Epsilon) Step(c);
            foreach (var inv in invokes.Where(i => clock >= i.Key - Epsilon).ToList())
            {
                invokes.Remove(inv);
                // If the name has no parameterless method, the call throws when it falls due, and
                // that exception is counted in Exceptions. Unity logs an error instead.
                if (inv.Value.Key) Guard(() => Method(inv.Value.Key.GetType(), inv.Value.Value, 0).Invoke(inv.Value.Key, null));
            }
            foreach (var d in destroys.Where(d => clock >= d.Key - Epsilon).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Value);
            }
            while (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(go);
                if (SceneBuilder != null) SceneBuilder(scene);
                // The new scene's scripts start before the player can act, as in Unity.
                StartScripts();
            }
        }

        static void StartScripts()
        {
            foreach (MonoBehaviour mb in scripts.ToList())
                if (!mb.started && Live(mb) && mb.isActiveAndEnabled) { mb.started = true; Message(mb, "Start"); }
        }

        /// <summary>Host only: frames of 1/60 s for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60f); i++) Frame(1f / 60f);
        }

        /// <summary>Host only: destroys every object and restarts the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear(); scripts.Clear(); destroys.Clear(); invokes.Clear();
            clock = 0; frame = 0; sceneToLoad = null; Exceptions = 0;
            Time.time = 0; Time.deltaTime = 0;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && !mb.dying; }

        internal static IEnumerable<Component> Find(Type type)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => type.IsInstanceOfType(c)).ToList();
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
            return methods[key] = m;
        }

        internal static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = Method(mb.GetType(), name, 0);
            if (m != null) Guard(() => { if (m.Invoke(mb, null) is IEnumerator e) mb.StartCoroutine(e); });
        }

        /// <summary>Host only: how many exceptions the scripts have raised.</summary>
        public static int Exceptions;

        /// <summary>Prints an exception as Unity's console does; the game goes on.</summary>
        public static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions++;
            Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        internal static void Guard(Action action)
        {
            try { action(); } catch (Exception e) { Report(e); }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Message(mb, "Awake"); }
            if (mb.enabled && mb.gameObject.activeInHierarchy) Message(mb, "OnEnable");
        }

        internal static void ChangeActive(GameObject go, bool active)
        {
            // Children that a script switches meanwhile have had their own change already.
            List<GameObject> children = go.transform.Cast<Transform>().Select(t => t.gameObject).Where(c => c.activeSelf).ToList();
            foreach (Component c in go.components.ToList())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed || go.activeInHierarchy != active) continue;
                if (active) Wake(mb);
                else { if (mb.awoken && mb.enabled) Message(mb, "OnDisable"); mb.StopAllCoroutines(); }
            }
            foreach (GameObject child in children)
                if (child.activeSelf && child.activeInHierarchy == active) ChangeActive(child, active);
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more) { c.stopped = true; return; }
            // Only WaitForSeconds delays a coroutine. Any other yielded value, including a
            // Coroutine or a nested IEnumerator, resumes on the next frame, whereas Unity waits
            // for the nested routine to finish.
            WaitForSeconds w = c.routine.Current as WaitForSeconds;
            c.resumeAt = clock + (w != null ? w.seconds : 0);
        }

        /// <summary>
        /// OnDestroy is never sent here. Unity calls it on each awoken script it destroys.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                bool was = go.activeInHierarchy;
                go.destroyed = true;
                if (was) ChangeActive(go, false);
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) scripts.Remove(mb); }
                go.transform.SetParent(null, false);
                objects.Remove(go);
            }
            else if (obj is MonoBehaviour mb)
            {
                if (mb.awoken && mb.isActiveAndEnabled) Message(mb, "OnDisable");
                mb.StopAllCoroutines();
                scripts.Remove(mb);
            }
            if (obj is Component comp) comp.gameObject.components.Remove(comp);
            obj.destroyed = true;
        }

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            clone.SetActive(source.activeSelf);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.SetActiveFlag(false);
            go.tag = source.tag;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform)
            {
                GameObject copy = CloneTree(child.gameObject, map);
                copy.transform.SetParent(go.transform, false);
                copy.SetActiveFlag(child.gameObject.activeSelf);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Private fields and dictionaries are copied too. In Unity's Instantiate those keep
            // the new instance's own values, because it copies only serialized fields.
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        // Copies what Unity would serialize: references inside the original point at the clone.
        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value is Delegate || value.GetType().IsValueType) return value;
            Object o = value as Object;
            if (o != null) { Object c; return map.TryGetValue(o, out c) ? c : o; }
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            if (value is IDictionary dict)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry e in dict) copy[e.Key] = MapValue(e.Value, map);
                return copy;
            }
            if (!value.GetType().IsSerializable) return value;
            object clone = Activator.CreateInstance(value.GetType());
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
