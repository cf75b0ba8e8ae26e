// A plain stand-in for the Unity engine, which is not to be had here: only the members that the
// scripts call, plus Engine.Frame, Application.Quit and SceneManager.scenes for the host that plays them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static List<GameObject> scene = new List<GameObject>();

        /// <summary>
        /// A destroyed object stays true here, because Destroy only takes it out of the scene list;
        /// in Unity it compares false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;

        /// <summary>
        /// Removes the object at once and ignores components in this stub; Unity destroys after the
        /// current frame's updates and can remove a single component.
        /// </summary>
        public static void Destroy(Object obj) => scene.Remove(obj as GameObject);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Here the copy keeps the original's name and is always active; Unity appends
            // "(Clone)" and keeps the original's active state.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            return copy;
        }

        // Components of the active objects in the scene; one that leaves it is skipped as the caller goes on.
        public static IEnumerable<T> FindObjectsOfType<T>() where T : Component =>
            scene.ToArray().SelectMany(g => g.components.OfType<T>()).Where(Live);

        internal static bool Live(Component c) => c.gameObject.active && scene.Contains(c.gameObject);
    }

    public class GameObject : Object
    {
        public string name, tag = "Untagged";
        public Transform transform = new Transform();
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "") { this.name = name; scene.Add(this); }

        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.active && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Console.WriteLine(message);

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;
        public void Translate(Vector3 translation) => position = position + translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(float x, float y, float z) => rotation.eulerAngles = rotation.eulerAngles + new Vector3(x, y, z);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    // A 2D box: it meets another where both the x and the y spans overlap.
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public bool Intersects(Bounds b) =>
            Math.Abs(center.x - b.center.x) < extents.x + b.extents.x && Math.Abs(center.y - b.center.y) < extents.y + b.extents.y;
    }

    public class Camera : Component
    {
        public float aspect, orthographicSize;
        /// <summary>
        /// Throws when no MainCamera object is active in this stub, where Unity gives null.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Sized by the scale alone, as if every sprite were a unit square; Unity uses the sprite's
        /// own size.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class Collider : Component
    {
        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        internal static string[] down = { };
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void DeleteKey(string key) => prefs.Remove(key);
    }

    public static class Application
    {
        /// <summary>
        /// Only sends OnApplicationQuit here and the program keeps running, unlike Unity, which
        /// closes the player.
        /// </summary>
        public static void Quit()
        {
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>()) b.Call("OnApplicationQuit");
        }
    }

    // The host's frame: Start before a behaviour's first Update, then Update, then OnTriggerEnter for new overlaps.
    public static class Engine
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Frame(float deltaTime, params string[] buttons)
        {
            Time.deltaTime = deltaTime;
            Input.down = buttons;
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (!b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started)) b.Call("Update");
            var colliders = Object.FindObjectsOfType<Collider>().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders)
                foreach (var b in colliders)
                    if (a != b && Object.Live(a) && Object.Live(b) && a.bounds.Intersects(b.bounds) && now.Add((a, b)) && !touching.Contains((a, b)))
                        foreach (var m in a.gameObject.components.OfType<MonoBehaviour>()) m.Call("OnTriggerEnter", b);
            touching = now;
        }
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
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's table: what builds each scene.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Builds the scene at once in this stub; Unity finishes loading in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Object.scene.Clear();
            scenes[sceneName]();
        }
    }
}
