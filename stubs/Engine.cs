// Stand-in for the Unity engine's object model and player loop: objects, components, message
// methods, coroutines, invokes, frames and scene loads, run by the console host in example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => other == null ? destroyed : ReferenceEquals(this, other) && !destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Destruction happens at once in this stub, so the object already compares equal to null
        /// right after the call; Unity waits until the end of the current frame.
        /// </summary>
        public static void Destroy(Object o) => Engine.Destroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, keep, awoken;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            Engine.objects.Add(this);
            awoken = !Engine.building;
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        public GameObject() : this("New Game Object") { }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            if (!value && activeInHierarchy) Engine.Deactivate(this);
            active = value;
            if (value && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy && awoken) Engine.Wake(b);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in components.ToList())
                found |= Engine.Send(c, methodName, value);
            // With no receiver, this stub throws MissingMethodException, while Unity only logs an
            // error and carries on.
            if (!found && options == SendMessageOptions.RequireReceiver) throw new MissingMethodException(name + " has no receiver for " + methodName);
        }

        /// <summary>
        /// A name containing slashes is compared as plain text here, while Unity treats it as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            found.AddRange(t.gameObject.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in t.children) Collect(child, found);
        }
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable", null);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == this && i.method == methodName);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>The host's side of the engine: frames, scene builders and the message dispatch.</summary>
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        static bool inFrame;
        static string pendingScene;

        public static string ActiveScene { get; private set; } = "";
        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        /// <summary>Every object ever made that is not destroyed, active or not, with that name.</summary>
        public static GameObject FindAny(string name) => objects.FirstOrDefault(o => o.name == name);

        /// <summary>Clears every object and timer, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Destroy(go);
            coroutines.Clear(); invokes.Clear(); loading.Clear();
            pendingScene = null;
            Time.timeScale = 1; Time.time = 0; Time.timeSinceLevelLoad = 0; Time.frameCount = 0;
            AudioListener.volume = 1;
            Input.Reset();
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action builder)) throw new ArgumentException("Scene '" + name + "' is not registered");
            if (inFrame) { pendingScene = name; return; }
            pendingScene = null;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Destroy(go);
            Time.timeSinceLevelLoad = 0;
            ActiveScene = name;
            List<GameObject> kept = objects.ToList();
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (GameObject go in objects.Except(kept).Where(o => o.transform.parent == null).ToList())
                if (go.activeInHierarchy) Activate(go);
            foreach (GameObject go in kept)
                foreach (Component c in go.components.ToList()) Send(c, "OnLevelWasLoaded", name);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            AsyncOperation op = new AsyncOperation { scene = name };
            loading.Add(op);
            return op;
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float step)
        {
            inFrame = true;
            try
            {
                Time.unscaledDeltaTime = step;
                Time.deltaTime = step * Time.timeScale;
                Time.time += Time.deltaTime;
                Time.timeSinceLevelLoad += Time.deltaTime;
                Time.frameCount++;
                foreach (Behaviour b in Live()) if (!b.started) { b.started = true; Send(b, "Start", null); }
                // FixedUpdate runs exactly once per frame whenever timeScale is above zero,
                // whatever the step; Unity runs it zero or more times per frame on its own fixed
                // timestep.
                if (Time.timeScale > 0) foreach (Behaviour b in Live()) if (b.started) Send(b, "FixedUpdate", null);
                foreach (Behaviour b in Live()) if (b.started) Send(b, "Update", null);
                foreach (Invocation i in invokes.ToList())
                {
                    if (!invokes.Contains(i) || i.due > Time.time) continue;
                    if (i.repeat >= 0) i.due += Math.Max(i.repeat, 0.0001f); else invokes.Remove(i);
                    Send(i.owner, i.method, null);
                }
                foreach (Coroutine co in coroutines.ToList())
                    if (coroutines.Contains(co) && co.resumeAt <= Time.time && co.resumeFrame <= Time.frameCount) Step(co);
                GUI.drawn.Clear();
                // OnGUI is sent once per frame here, while Unity may call it several times per
                // frame, once for each GUI event.
                foreach (Behaviour b in Live()) Send(b, "OnGUI", null);
                Input.EndFrame();
            }
            finally { inFrame = false; }
            foreach (AsyncOperation op in loading.ToList())
            {
                // Progress here only climbs 0.3 per frame, reaching 0.3, then 0.6, then 0.9 on the
                // third frame, when the scene loads and isDone is set; in Unity, progress follows
                // the actual loading work.
                op.progress = Math.Min(op.progress + 0.3f, 0.9f);
                if (op.progress < 0.9f) continue;
                loading.Remove(op);
                LoadScene(op.scene);
                op.progress = 1; op.isDone = true;
            }
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static IEnumerable<Behaviour> Live() => objects.ToList().Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.ToList()).OfType<Behaviour>().Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy);

        internal static void Step(Coroutine co)
        {
            if (co.owner.destroyed) { coroutines.Remove(co); return; }
            if (!co.routine.MoveNext()) { coroutines.Remove(co); return; }
            // Only WaitForSeconds delays a coroutine here; any other yielded value, including an
            // AsyncOperation or another Coroutine, resumes on the next frame, whereas Unity waits
            // for the operation or the nested coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            co.resumeFrame = Time.frameCount + 1;
        }

        internal static void Wake(Behaviour b)
        {
            if (building || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake", null); }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            if (building) return;
            go.awoken = true;
            foreach (Behaviour b in go.components.ToList().OfType<Behaviour>()) Wake(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) Deactivate(child.gameObject);
            foreach (Behaviour b in go.components.ToList().OfType<Behaviour>())
            {
                if (b.awoken && b.enabled) Send(b, "OnDisable", null);
                coroutines.RemoveAll(c => c.owner == b);
            }
        }

        internal static void Destroy(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
                foreach (Component c in go.components.ToList()) { Send(c, "OnDestroy", null); Forget(c); }
                go.destroyed = true;
                go.transform.SetParent(null);
                objects.RemoveAll(x => ReferenceEquals(x, go));
            }
            else if (o is Component c)
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable", null);
                Send(c, "OnDestroy", null);
                Forget(c);
                c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        /// <summary>Calls the message method of that name, nearest class first, with the value when it takes one.</summary>
        internal static bool Send(Component target, string name, object value)
        {
            if (target.destroyed) return false;
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                methods[(type, name)] = method;
            }
            if (method == null) return false;
            ParameterInfo[] ps = method.GetParameters();
            try
            {
                if (ps.Length == 0) method.Invoke(target, null);
                else if (value == null || ps[0].ParameterType.IsInstanceOfType(value)) method.Invoke(target, new[] { value });
                else method.Invoke(target, new[] { Convert.ChangeType(value, ps[0].ParameterType) });
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }
}
