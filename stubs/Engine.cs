// Stand-in for the Unity engine: objects, components and the host's scene and frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Destroys at once, removing the object and calling OnDestroy inside this call; Unity
        /// waits until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj) => Scene.Destroy(obj);

        /// <summary>
        /// Components of inactive objects are found too, unlike Unity's FindObjectsOfType, which
        /// skips inactive objects by default.
        /// </summary>
        public static T[] FindObjectsOfType<T>() => Scene.objects.SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Scene.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) (component as MonoBehaviour)?.Awake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            active = value;
            // Only this object's own behaviours get Awake, and OnEnable and OnDisable never run
            // here. In Unity, activating also wakes active children and calls OnEnable, and
            // deactivating calls OnDisable.
            if (value) foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Awake();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

        // World values are read through the parents; the scripts set them on roots only.
        public Vector3 position
        {
            // Parent scale is ignored here, unlike Unity, whose world position includes it.
            get => parent == null ? localPosition : parent.position + Quaternion.Euler(parent.eulerAngles) * localPosition;
            set => localPosition = value;
        }

        public Vector3 eulerAngles
        {
            // Angles are added per axis, while Unity composes the rotations; the two only agree
            // when the turns share one axis.
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = value;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal int frame;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started, destroyed;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        // Each yielded value waits one frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, frame = Scene.frame };
            if (routine.MoveNext()) coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutines.Remove(coroutine);

        internal void Awake()
        {
            if (awoken || !gameObject.activeInHierarchy) return;
            awoken = true;
            Call("Awake");
        }

        internal void Call(string method)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info == null) continue;
                info.Invoke(this, null);
                return;
            }
        }
    }

    /// <summary>
    /// The host's part: the scene's objects, the frame loop and the wiring of serialized fields.
    /// </summary>
    public static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frame;

        /// <summary>
        /// One frame: Start where it has not run, Update, then the coroutines started before this frame.
        /// </summary>
        public static void Frame(float deltaTime = 1 / 60f)
        {
            frame++;
            Time.deltaTime = deltaTime;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (var behaviour in behaviours.Where(Runs).Where(b => !b.started).ToArray())
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours.Where(Runs).ToArray()) behaviour.Call("Update");
            foreach (var behaviour in behaviours.Where(Runs))
                foreach (var coroutine in behaviour.coroutines.Where(c => c.frame < frame).ToArray())
                    if (behaviour.coroutines.Contains(coroutine) && !coroutine.routine.MoveNext()) behaviour.coroutines.Remove(coroutine);
        }

        private static bool Runs(MonoBehaviour behaviour) => !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                objects.Remove(gameObject);
                foreach (var component in gameObject.components.ToArray()) Destroy(component);
            }
            else if (obj is MonoBehaviour behaviour && !behaviour.destroyed)
            {
                behaviour.destroyed = true;
                behaviour.gameObject.components.Remove(behaviour);
                if (behaviour.awoken) behaviour.Call("OnDestroy");
            }
        }

        public static void Clear()
        {
            foreach (var gameObject in objects.ToArray()) Destroy(gameObject);
        }

        /// <summary>
        /// Sets fields by name, private ones too, as a loaded scene does: pairs of name and value.
        /// </summary>
        public static T Wire<T>(T target, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
            {
                var type = target.GetType();
                FieldInfo field;
                while ((field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null) type = type.BaseType;
                field.SetValue(target, fields[i + 1]);
            }
            return target;
        }

        /// <summary>
        /// A new object with the component, wired while inactive, then activated (Awake runs).
        /// </summary>
        public static T Place<T>(string name, params object[] fields) where T : Component, new()
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(false);
            var component = Wire(gameObject.AddComponent<T>(), fields);
            gameObject.SetActive(true);
            return component;
        }
    }
}
