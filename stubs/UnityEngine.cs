// Stand-in for the Unity engine: only the members that the game's scripts call, and Engine, the
// small loop that the engine runs for them. No physics, rendering or scene files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Destroy takes effect at once here; Unity delays it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o)
        {
            o.destroyed = true;
            if (o is GameObject go)
            {
                Engine.objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf = true;
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        public GUITexture guiTexture => GetComponent<GUITexture>();
        public GUIText guiText => GetComponent<GUIText>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.who == this && i.method == methodName);

        /// <summary>
        /// Later steps run one per frame whatever the routine yields; Unity would wait out a
        /// yielded WaitForSeconds and return a Coroutine, which this stub does not.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GUITexture : Component
    {
        public Rect pixelInset;
        public Color color;

        public Rect GetScreenRect()
        {
            var p = gameObject.transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : Component
    {
        public string text = "";
    }

    public class Camera : Component
    {
        public static Camera main => FindObjectOfType<Camera>();
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class Screen
    {
        /// <summary>
        /// Plain fields the tests can set; in Unity these are read-only and come from the display.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool held, released;
        /// <summary>
        /// The button index is ignored; every index reads the one simulated press.
        /// </summary>
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => released;
    }

    public static class Time
    {
        /// <summary>
        /// Settable here so tests can reset the clock; Unity's Time.time is read-only.
        /// </summary>
        public static float time, timeScale = 1;
    }

    public static class Application
    {
        public static string loadedLevelName = "", levelToLoad, openedURL;

        /// <summary>
        /// Only records the name for the host to open after the frame; Unity loads the scene
        /// itself.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            levelToLoad = name;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            openedURL = url;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, unlike Unity, which saves these values between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The engine's loop, driven by the host: each frame advances Time.time by frameLength × timeScale,
    /// calls Start once and Update on every active MonoBehaviour, then runs the Invoke'd methods whose
    /// time has come and steps the coroutines.
    /// </summary>
    public static class Engine
    {
        public const float frameLength = 1f / 32;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour who, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour who, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        public static void Press(Vector3 at)
        {
            Input.mousePosition = at;
            Input.held = true;
        }

        public static void Release()
        {
            Input.held = false;
            Input.released = true;
        }

        public static void Frame()
        {
            Time.time += frameLength * Time.timeScale;
            var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b)) Call(b, "Update");
            Input.released = false;
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.who) Call(i.who, i.method);
            }
            foreach (var c in coroutines.ToList())
                if (!c.who || !c.routine.MoveNext()) coroutines.Remove(c);
        }

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
    }
}
