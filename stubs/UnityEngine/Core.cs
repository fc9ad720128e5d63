// Stand-in for the Unity engine, not Unity: the objects, components, lifecycle, coroutines and frames
// that the game calls, doing what the engine does for them. Engine.Frame plays one frame for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// This stub destroys at once and calls no OnDestroy; Unity destroys after the current
        /// frame's update and calls OnDestroy.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) g.Kill();
            else if (o is Component c) { c.gameObject.components.Remove(c); c.dead = true; }
        }

        // The original is a prefab from Resources.Load: the copy is built from it anew.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => (T)(Object)Resources.Build(((GameObject)(Object)original).asset, parent);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal string asset;
        internal bool keep;
        bool active = true;

        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Every object gets a RectTransform here, even outside a Canvas, where Unity gives a
            // plain Transform.
            transform = (Transform)AddComponent(typeof(RectTransform), false);
            if (inScene) Transform.roots.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !dead && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            // Awake runs once, as in Unity, but OnEnable and OnDisable are never called here,
            // unlike Unity, which calls them on each change.
            if (value) Wake();
            else foreach (Coroutine c in Engine.routines) if (!c.owner.gameObject.activeInHierarchy) c.stopped = true;
        }

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        internal void Wake()
        {
            foreach (MonoBehaviour m in Tree().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) m.Wake();
        }

        internal void Kill()
        {
            foreach (GameObject g in Tree().ToList()) { g.dead = true; g.components.ForEach(c => c.dead = true); }
            (transform.parent?.children ?? Transform.roots).Remove(transform);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);

        internal Component AddComponent(Type type, bool wake)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (wake) (c as MonoBehaviour)?.Wake();
            return c;
        }

        // An active object by name, or by path "A/B/C" from an object named A.
        public static GameObject Find(string path)
        {
            string[] p = path.Split('/', 2);
            return Transform.roots.SelectMany(r => r.gameObject.Tree()).Where(o => o.name == p[0])
                .Select(o => p.Length > 1 ? o.transform.Find(p[1])?.gameObject : o)
                .FirstOrDefault(o => o != null && o.activeInHierarchy);
        }

        public void SendMessage(string method, object value)
        {
            // A method no component has is skipped silently here; Unity's default SendMessage logs
            // an error when nothing receives it.
            foreach (Component c in components.ToList()) c.Call(method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal object Call(string method, params object[] args)
            => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal static List<Transform> roots = new List<Transform>();
        internal List<Transform> children = new List<Transform>();
        internal Vector3 local;

        public Transform parent { get; private set; }

        internal void SetParent(Transform p)
        {
            (parent?.children ?? roots).Remove(this);
            parent = p;
            (p?.children ?? roots).Add(this);
        }

        public Vector3 position
        {
            // Rotation and scale, which Unity applies, are ignored here.
            get => (parent?.position ?? Vector3.zero) + local;
            set => local = value - (parent?.position ?? Vector3.zero);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string n in path.Split('/')) if ((t = t.children.FirstOrDefault(c => c.name == n)) == null) return null;
            return t;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => local; set => local = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;

        internal void Wake()
        {
            if (awoken || !gameObject.activeInHierarchy) return;
            awoken = true;
            Call("Awake");
            Engine.starting.Add(this);
        }

        /// <summary>
        /// The first step runs even on an inactive object here; Unity refuses to start a coroutine
        /// there and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        public Coroutine StartCoroutine(string method) => StartCoroutine((IEnumerator)Call(method));

        public void StopCoroutine(Coroutine routine) => routine.stopped = true;
    }

    public class YieldInstruction
    {
        internal virtual bool ready => true;
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped;
    }

    public class WaitForSeconds : YieldInstruction
    {
        readonly double end;
        public WaitForSeconds(float seconds) => end = Engine.now + seconds;
        internal override bool ready => Engine.now >= end - 1e-6;
    }

    public class AsyncOperation : YieldInstruction
    {
        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone;
        internal override bool ready => isDone;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    // The engine's loop, played by the host (and tests) one frame at a time.
    public static class Engine
    {
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
        internal static double now;

        /// <summary>
        /// No Update, LateUpdate or FixedUpdate is ever called in this stub, unlike Unity, which
        /// calls them every frame; only Start and coroutines run.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            // Coroutines started during this frame go on from the next.
            List<Coroutine> running = routines.ToList();
            foreach (MonoBehaviour m in starting.ToList())
            {
                if (m.dead) starting.Remove(m);
                else if (m.enabled && m.gameObject.activeInHierarchy) { starting.Remove(m); m.Call("Start"); }
            }
            SceneManager.Step();
            foreach (Coroutine c in running)
            {
                // A yielded IEnumerator resumes on the next frame here, while Unity runs it as a
                // nested coroutine and waits for it to finish.
                if (Alive(c) && (c.routine.Current as YieldInstruction)?.ready != false) Step(c);
            }
            routines.RemoveAll(c => !Alive(c));
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) c.stopped = true;
        }

        static bool Alive(Coroutine c) => !c.stopped && !c.owner.dead && c.owner.gameObject.activeInHierarchy;

        // A new world for the next run: every object goes, game time runs again.
        public static void Reset()
        {
            foreach (Transform t in Transform.roots.ToList()) Object.Destroy(t.gameObject);
            routines.Clear();
            starting.Clear();
            Time.timeScale = 1;
            SceneManager.Load(null);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string name = path.Split('/').Last();
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
            // Any path gives a new object here, unlike Unity, where Load returns null for a
            // missing asset.
            return (T)(Object)new GameObject(name, false) { asset = path };
        }

        // The prefab: the object named after the path, with the script of that name, a child for each
        // of its public engine-object fields, and the children listed in Resources/<path>.txt.
        internal static GameObject Build(string path, Transform parent)
        {
            string name = path.Split('/').Last();
            GameObject go = new GameObject(name + "(Clone)");
            go.transform.SetParent(parent);
            Type type = Type.GetType(name + ", Assembly-CSharp");
            if (type != null)
            {
                Component script = go.AddComponent(type, false);
                foreach (FieldInfo f in type.GetFields().Where(f => typeof(Object).IsAssignableFrom(f.FieldType)))
                {
                    GameObject child = Child(f.Name, go.transform).gameObject;
                    // A button comes with its image, as Unity's default button does.
                    if (f.FieldType == typeof(UI.Button)) child.AddComponent<UI.Image>();
                    f.SetValue(script, f.FieldType == typeof(GameObject) ? child
                        : typeof(Transform).IsAssignableFrom(f.FieldType) ? child.transform : child.AddComponent(f.FieldType, false));
                }
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] p = line.Split(' ');
                Transform t = go.transform;
                foreach (string n in p[0].Split('/')) t = t.Find(n) ?? Child(n, t);
                t.local = new Vector3(float.Parse(p[1]), float.Parse(p[2]), 0);
            }
            go.Wake();
            return go;
        }

        static Transform Child(string name, Transform parent)
        {
            Transform t = new GameObject(name).transform;
            t.SetParent(parent);
            return t;
        }
    }

    public class Sprite : Object { }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Null unless set here, unlike Unity, where it finds the enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main;
    }
}
