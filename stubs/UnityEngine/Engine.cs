// A stand-in for the Unity engine: its objects, components and frame loop, with only the members
// that the game's scripts, the example and the tests call. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static implicit operator bool(Object obj) => obj != null;

        /// <summary>The first component of type T on an active GameObject, else null.</summary>
        public static T FindFirstObjectByType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.added.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Calls the named method of this behaviour, private or not, once the delay has passed.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((Time.time + time, this, methodName));

        public static void print(object message) => System.Console.WriteLine(message);

        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    /// <summary>The engine's part: the scene's objects and the frame loop that drives their behaviours.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> added = new List<MonoBehaviour>();
        internal static readonly List<(float due, MonoBehaviour target, string method)> invokes =
            new List<(float due, MonoBehaviour target, string method)>();

        /// <summary>Makes Input.GetKeyDown(key) true during the next frame.</summary>
        public static void Press(KeyCode key) => Input.down.Add(key);

        /// <summary>Runs one frame of the given length.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // As when a scene loads: every new behaviour is awake before any starts, and all have
            // started before any updates.
            MonoBehaviour[] starting = added.ToArray();
            added.Clear();
            foreach (MonoBehaviour behaviour in starting)
            {
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in starting)
            {
                behaviour.Call("Start");
            }
            var due = invokes.Where(i => i.due <= Time.time).ToArray();
            invokes.RemoveAll(i => i.due <= Time.time);
            foreach (var invoke in due)
            {
                invoke.target.Call(invoke.method);
            }
            foreach (GameObject obj in objects.ToArray())
            {
                foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (obj.activeSelf)
                    {
                        behaviour.Call("Update");
                    }
                }
            }
            Input.down.Clear();
        }

        /// <summary>Empties the scene and restarts the clock.</summary>
        public static void Clear()
        {
            objects.Clear();
            added.Clear();
            invokes.Clear();
            Input.down.Clear();
            Time.time = 0f;
        }
    }
}
