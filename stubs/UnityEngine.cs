// Stand-in for the Unity engine: only the members the game's scripts call, and the engine's own part of running them (frames, invokes, prefabs, scenes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 up => new(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    }

    public static class Engine
    {
        public static Action[] Scenes;
        public static readonly List<GameObject> Objects = new();
        internal static readonly List<(MonoBehaviour Target, string Method, float At, float Repeat)> Invokes = new();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var scripts = Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(Alive))
            {
                Call(script, "Update");
            }
            var due = Invokes.FindAll(i => i.At <= Time.time);
            Invokes.RemoveAll(i => i.At <= Time.time);
            foreach (var invoke in due.Where(i => Alive(i.Target)))
            {
                if (invoke.Repeat > 0)
                {
                    Invokes.Add((invoke.Target, invoke.Method, invoke.At + invoke.Repeat, invoke.Repeat));
                }
                Call(invoke.Target, invoke.Method);
            }
        }

        public static void RemoveFromScene(GameObject gameObject)
        {
            Objects.Remove(gameObject);
            gameObject.transform.children.ForEach(c => RemoveFromScene(c.gameObject));
        }

        private static bool Alive(MonoBehaviour script) => Objects.Contains(script.gameObject);

        private static void Call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }

    public class Object
    {
        /// <summary>
        /// Copies keep the original's name, where Unity adds "(Clone)".
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var copy = Copy(original, null, map);
            foreach (var component in map.Values.OfType<Component>())
            {
                foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                }
            }
            return copy;
        }

        /// <summary>
        /// Removal here is immediate, where Unity holds destruction until after the current Update
        /// loop.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.transform.SetParent(null, false);
            Engine.RemoveFromScene(gameObject);
        }

        public static T[] FindObjectsOfType<T>() => Engine.Objects.SelectMany(o => o.components.OfType<T>()).ToArray();

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            map[original] = copy;
            copy.components.Clear();
            original.components.ForEach(c => map[c] = copy.Add(c.Clone()));
            copy.transform.children = new();
            copy.transform.SetParent(parent, false);
            original.transform.children.ForEach(c => Copy(c.gameObject, copy.transform, map));
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        internal readonly List<Component> components = new();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.Objects.Add(this);
            foreach (var type in components.Contains(typeof(RectTransform)) ? components : components.Prepend(typeof(Transform)))
            {
                Add((Component)Activator.CreateInstance(type));
            }
        }

        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>
        /// A single float here, where Unity's localScale is a Vector3.
        /// </summary>
        public float localScale = 1;
        public Transform parent { get; internal set; }
        internal List<Transform> children = new();

        public Vector3 position => parent == null ? localPosition : parent.position + localPosition * parent.lossyScale;

        private float lossyScale => parent == null ? localScale : parent.lossyScale * localScale;

        public void Translate(Vector3 translation) => localPosition += translation;

        /// <summary>
        /// worldPositionStays is ignored and localPosition is always kept, as Unity does only for
        /// false; with true Unity adjusts the local position to keep the world one.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition
        {
            get => localPosition;
            set => localPosition = value;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invokes.Add((this, methodName, Time.time + time, repeatRate));
    }

    public class Camera : Component
    {
        /// <summary>
        /// The first Camera found, with no check of the MainCamera tag that Unity uses.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Random
    {
        private static readonly System.Random Generator = new();

        public static int Range(int min, int max) => Generator.Next(min, max);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept only in memory for the process, where Unity keeps them between sessions.
        /// </summary>
        private static readonly Dictionary<string, int> Values = new();

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioClip
    {
    }

    public class AudioSource : Component
    {
        public float time;
        public bool isPlaying;
        public int oneShots;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        /// <summary>
        /// Only counts calls; unlike Unity, no clip is played.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => oneShots++;
    }

    public class Animator : Component
    {
        public string trigger;

        public void SetTrigger(string name) => trigger = name;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public bool raycastTarget = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Objects.Clear();
            Engine.Invokes.Clear();
            Engine.Scenes[sceneBuildIndex]();
        }
    }
}
