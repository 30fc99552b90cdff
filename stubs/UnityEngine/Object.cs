// Stands in for Unity's engine: the scene objects, their components and scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal virtual bool exists { get { return true; } }

        public static implicit operator bool(Object o)
        {
            return o != null && o.exists;
        }

        /// <summary>Copies a GameObject, with its components, into the scene at that pose.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here; anything else throws InvalidCastException. The
            // copy is shallow: no children are copied, and each cloned component keeps the
            // original's references and arrays. Unity instead copies the whole hierarchy and
            // points references inside it at the copies.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component clone = copy.Attach((Component)c.MemberwiseClone());
                if (clone is MonoBehaviour)
                    ((MonoBehaviour)clone).started = false; // a copied script gets its own Start
            }
            return copy;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }
        internal override bool exists { get { return gameObject; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            for (Transform t = transform; t != null; t = t.parent)
                t.gameObject.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
        }

        internal void Call(string methodName, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            if (m != null)
                m.Invoke(this, args);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.scene.Add(this);
        }

        internal override bool exists { get { return !destroyed; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { activeSelf = value; }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>As Unity's serializer does, a null public field of a [Serializable] class gets a new instance.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            foreach (FieldInfo f in typeof(T).GetFields().Where(f => !f.IsStatic && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null && !typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null))
                f.SetValue(c, Activator.CreateInstance(f.FieldType));
            return (T)Attach(c);
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        /// <summary>
        /// A message that no script receives is silently ignored here. Unity's SendMessage logs an
        /// error by default when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                b.Call(methodName, args);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that no object has gives null here, whereas Unity throws when the tag is not
            // defined in the project.
            return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set { Vector3 p = position; Quaternion r = rotation; parentTransform = value; position = p; rotation = r; }
        }

        public Vector3 position
        {
            get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
        }

        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * point; }

        public void LookAt(Transform target) { forward = target.position - position; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }

    /// <summary>
    /// The engine's loop, which Unity runs and this stand-in leaves to a host: the scene, the
    /// builders of the scenes by name, the input of the next frame and the events to print.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static readonly List<string> events = new List<string>();
        public static Action<string> onEvent;
        public static string sceneName, pendingScene;
        public static int frameCount;
        public static Vector2? click;

        public static IEnumerable<KeyValuePair<string, int>> storedPrefs { get { return prefs; } }

        public static void Event(string text)
        {
            events.Add(text);
            if (onEvent != null)
                onEvent(text);
        }

        public static void Reset()
        {
            scene.Clear(); invokes.Clear(); prefs.Clear(); events.Clear(); GUI.drawn.Clear();
            frameCount = 0; Time.time = 0; pendingScene = null; click = null;
        }

        public static void Load(string name)
        {
            foreach (GameObject g in scene)
                g.destroyed = true;
            scene.Clear();
            invokes.Clear();
            sceneName = name;
            builders[name]();
            Event("scene loaded: " + name);
        }

        /// <summary>Due Invokes, Start before a script's first Update, Update, LateUpdate, OnGUI, then a pending LoadLevel.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.time = frameCount * Time.deltaTime;
            foreach (var due in invokes.Where(i => i.Item3 <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(due);
                if (due.Item1)
                    due.Item1.Call(due.Item2);
            }
            Run(null);
            Run("Update");
            Run("LateUpdate");
            GUI.drawn.Clear();
            // OnGUI runs once per frame here, whereas Unity calls it several times per frame, for
            // layout and for each GUI event.
            Run("OnGUI");
            click = null;
            Input.keyDown = null;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        static void Run(string methodName)
        {
            foreach (MonoBehaviour b in scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            {
                if (!b || !b.enabled || !b.gameObject.activeInHierarchy)
                    continue;
                if (!b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
                if (methodName != null)
                    b.Call(methodName);
            }
        }
    }
}
