// Stand-in for the Unity engine (not Unity): game objects, components, Unity's message order,
// frames and coroutines, and the host-side calls (Engine) with which the Player and the tests
// load scenes, run frames and send input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// The object goes at once, with OnDisable and OnDestroy sent during this call; Unity's
        /// Destroy only marks it and removes it at the end of the frame.
        /// </summary>
        public static void DestroyObject(GameObject o) { Engine.Destroy(o); }

        public static void DontDestroyOnLoad(GameObject o) { o.kept = true; }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            // Every object gets a RectTransform here, where Unity gives a plain Transform to
            // objects outside a canvas; EventSystem.RaycastAll depends on this.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
            Engine.roots.Add(transform);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            // While a scene is being built, Awake and OnEnable wait for Load's WakeAll; Unity
            // calls them inside AddComponent on an active object.
            if (!Engine.building && activeInHierarchy) Engine.Wake(c as MonoBehaviour);
            return c;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// Inactive children are included, while Unity's GetComponentsInChildren without arguments
        /// skips them.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component { return Engine.Tree(this).SelectMany(o => o.components.OfType<T>()).ToArray(); }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            List<MonoBehaviour> enabled = value ? null : Engine.Tree(this).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.onEnabled).ToList();
            activeSelf = value;
            if (!value) enabled.ForEach(Engine.Disable);
            else if (!Engine.building) Engine.WakeAll(Engine.Tree(this));
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public AudioSource audio { get { return gameObject.audio; } }
        public Animation animation { get { return gameObject.animation; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public Collider collider { get { return gameObject.collider; } }
        public Collider2D collider2D { get { return gameObject.collider2D; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: turning it off stops Start and Update through Alive but sends no OnEnable
        /// or OnDisable, unlike Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { routine.done = true; }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        /// <summary>
        /// Fixed whatever localRotation holds; Unity turns this axis by the object's rotation.
        /// </summary>
        public Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain, with none of the
            // rotation or scale Unity applies: a parent at (2, 1) and a child at local (1, 0) give
            // (3, 1).
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        internal List<Transform> Siblings { get { return parentTransform == null ? Engine.roots : parentTransform.children; } }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Siblings.Remove(this);
            parentTransform = newParent;
            Siblings.Add(this);
            position = world;
        }

        public int GetSiblingIndex() { return Siblings.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            Siblings.Remove(this);
            Siblings.Insert(Math.Min(index, Siblings.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object wait;
        float resumeAt;
        int stepFrame;

        internal bool Ready()
        {
            if (done || !owner || !owner.gameObject.activeInHierarchy) return false;
            if (wait is WaitForSeconds) return Engine.time >= resumeAt - 0.0001f;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            // Any other yielded value, WaitForEndOfFrame included, resumes on the next frame;
            // Unity resumes after WaitForEndOfFrame late in the same frame.
            return stepFrame < Engine.frame;
        }

        internal void Step()
        {
            stepFrame = Engine.frame;
            Engine.Guard(() =>
            {
                if (!routine.MoveNext()) { done = true; return; }
                wait = routine.Current;
                if (wait is WaitForSeconds) resumeAt = Engine.time + ((WaitForSeconds)wait).seconds;
            }, () => done = true);
        }
    }

    /// <summary>The host's part (what Unity's player does around the scripts); not a Unity API.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Transform> roots = new List<Transform>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        internal static bool building;
        internal static string pendingScene;
        internal static int frame;
        internal static float time;

        /// <summary>Every line printed since the last Reset.</summary>
        public static readonly List<string> Output = new List<string>();
        public static string LoadedScene { get; private set; }

        public static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        public static void Register(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys every object, kept ones too, and clears the output.</summary>
        public static void Reset()
        {
            objects.Where(o => o.transform.parent == null).ToList().ForEach(Destroy);
            coroutines.Clear();
            Output.Clear();
            pendingScene = null;
        }

        public static void Load(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Print("Error: scene '" + name + "' is not registered");
                return;
            }
            objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Destroy);
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            LoadedScene = name;
            Print("scene loaded: " + name);
            WakeAll(objects.Skip(first));
        }

        public static void Frame()
        {
            frame++;
            time += FrameTime;
            List<MonoBehaviour> live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live)
                if (Alive(m) && !m.started) { m.started = true; Send(m, "Start"); }
            foreach (MonoBehaviour m in live)
                if (Alive(m) && m.started) Send(m, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        /// <summary>The live objects, parents before children, later siblings drawn on top.</summary>
        public static IEnumerable<GameObject> SceneObjects() { return roots.ToList().SelectMany(r => Tree(r.gameObject)); }

        public static GameObject Find(string name) { return SceneObjects().FirstOrDefault(o => o.name == name); }

        /// <summary>Presses the object, drags it through the points (a frame at each) and releases it.</summary>
        public static void Drag(GameObject target, params Vector2[] points)
        {
            PointerEventData data = new PointerEventData(EventSystem.current) { position = target.transform.position, pointerDrag = target };
            Input.mousePosition = data.position;
            Handle<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            Handle<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
            foreach (Vector2 point in points)
            {
                data.position = point;
                Input.mousePosition = point;
                Handle<IDragHandler>(target, h => h.OnDrag(data));
                Frame();
            }
            Handle<IEndDragHandler>(target, h => h.OnEndDrag(data));
            Handle<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            Frame();
        }

        /// <summary>Presses the button when it is active and interactable; false when it is not.</summary>
        public static bool Click(GameObject target)
        {
            Button button = target.GetComponent<Button>();
            bool pressed = button && target.activeInHierarchy && button.interactable && button.onClick != null;
            if (pressed) Guard(button.onClick);
            Frame();
            return pressed;
        }

        public static void Guard(Action action, Action onError = null)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Print("Exception: " + e.GetType().Name + ": " + e.Message);
                if (onError != null) onError();
            }
        }

        static void Handle<T>(GameObject target, Action<T> call)
        {
            foreach (T handler in target.components.OfType<T>().ToList())
                if (target.activeInHierarchy) Guard(() => call(handler));
        }

        static bool Alive(MonoBehaviour m) { return m && m.enabled && m.awoken && m.gameObject.activeInHierarchy; }

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (m == null) return;
            if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
            if (m && m.enabled && !m.onEnabled && m.gameObject.activeInHierarchy) { m.onEnabled = true; Send(m, "OnEnable"); }
        }

        internal static void WakeAll(IEnumerable<GameObject> created)
        {
            foreach (GameObject o in created.ToList())
                if (o && o.activeInHierarchy) o.components.OfType<MonoBehaviour>().ToList().ForEach(Wake);
        }

        internal static void Disable(MonoBehaviour m)
        {
            m.onEnabled = false;
            Send(m, "OnDisable");
            StopCoroutines(m);
        }

        internal static void Destroy(GameObject o)
        {
            if (o.destroyed) return;
            o.transform.children.ToList().ForEach(c => Destroy(c.gameObject));
            foreach (MonoBehaviour m in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (m.onEnabled) Disable(m);
                if (m.awoken) Send(m, "OnDestroy");
            }
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            o.transform.Siblings.Remove(o.transform);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            c.Step();
            if (!c.done) coroutines.Add(c);
            return c;
        }

        /// <summary>Calls the message declared nearest the component's own class, private ones included.</summary>
        static void Send(MonoBehaviour m, string message)
        {
            string key = m.GetType().FullName + "." + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method != null) Guard(() => method.Invoke(m, null));
        }
    }
}
