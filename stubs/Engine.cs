// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, components,
// coroutines, Time) and, as its own addition, a player loop that runs one frame of the scene.
// Not the engine: only what the game's scripts call, doing that work in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be passed here, and any other object makes the cast throw;
            // Unity also clones from a component.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in source.components)
            {
                copy.components.Add(component.CloneTo(copy));
            }
            PlayerLoop.Say("created " + copy.name);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        /// <summary>
        /// A destroyed component is only flagged and stays in its object's component list, where
        /// Unity removes it.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
            {
                PlayerLoop.destroying.Add((obj, Time.time + t));
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    PlayerLoop.Say(gameObject.name + " " + GetType().Name + (value ? " on" : " off"));
                }
                on = value;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// A routine that yields anything but WaitForSeconds, such as null, resumes in the same
        /// frame when started from Start, Update or OnGUI, where Unity waits a frame; a yielded
        /// coroutine is not waited on.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(routine);
            return new Coroutine();
        }
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: AddComponent adds no required component, unlike Unity.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            PlayerLoop.scene.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                PlayerLoop.Say(name + (value ? " shown" : " hidden"));
            }
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.scene.Find(o => o.activeSelf && o.name == name);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>The stand-in's scene is flat: each object is its own root.</summary>
        public Transform root => this;

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public static class Time
    {
        public static float time;
    }

    /// <summary>The stand-in's own: runs the frames that the engine would run.</summary>
    public static class PlayerLoop
    {
        public static float frameTime = 0.05f;
        public static List<GameObject> scene = new List<GameObject>();
        public static List<string> log = new List<string>();
        internal static List<(Object obj, float at)> destroying = new List<(Object, float)>();
        static List<(IEnumerator routine, float at)> waiting = new List<(IEnumerator, float)>();
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>Prints an effect that a player would see or hear, and keeps it in the log.</summary>
        public static void Say(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        public static void Clear()
        {
            scene.Clear();
            log.Clear();
            destroying.Clear();
            waiting.Clear();
            started.Clear();
            GUI.drawn.Clear();
            Application.levelToLoad = null;
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        public static void RunFrame()
        {
            GUI.drawn.Clear();
            List<MonoBehaviour> behaviours = scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours)
            {
                if (started.Add(b))
                {
                    Call(b, "Start");
                }
            }
            behaviours.ForEach(b => Call(b, "Update"));
            behaviours.ForEach(b => Call(b, "OnGUI"));
            float now = Time.time + 0.001f;
            foreach ((IEnumerator routine, float at) in waiting.FindAll(w => w.at <= now))
            {
                waiting.Remove((routine, at));
                Resume(routine);
            }
            foreach ((Object obj, float at) in destroying.FindAll(d => d.at <= now))
            {
                destroying.Remove((obj, at));
                if (!obj.destroyed)
                {
                    obj.destroyed = true;
                    scene.Remove(obj as GameObject);
                    Say("destroyed " + obj.name);
                }
            }
            Input.keysDown.Clear();
            Input.touches.Clear();
            GUI.click = null;
            Time.time += frameTime;
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            // GetMethod without binding flags sees only public methods, so a private Start, Update
            // or OnGUI is never called, unlike in Unity.
            behaviour.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(behaviour, null);
        }
    }
}
