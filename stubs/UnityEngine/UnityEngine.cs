// Stands in for the Unity engine, which these machines lack: the members the game's scripts call,
// the little engine work that makes them behave (scenes, prefabs, script messages, frames), and
// Engine, by which a host plays Unity's part. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Copies the prefab and its components with their field values into the active scene.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored here, while Unity applies it to the copy.
            var copy = new GameObject { name = original.name + "(Clone)" };
            copy.transform.position = position;
            foreach (var component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject is destroyed, and at once; Unity also destroys components and
            // waits until the current frame ends.
            if (obj is GameObject gameObject && Engine.Objects.Remove(gameObject))
            {
                gameObject.SendMessage("OnDestroy");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Camera : Component { }

    public class Transform : Component
    {
        public Vector3 position;

        public void Translate(Vector3 translation) => position += translation;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        // A new object is in the active scene.
        public GameObject()
        {
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent here, while Unity calls it on a script as soon as it is added to an
            // active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

        // Calls the method of that name on each script of the object.
        public void SendMessage(string methodName)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(script, methodName);
            }
        }
    }

    // Keeps the points it is given; nothing is drawn.
    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[0];
        public bool useWorldSpace;
        public Material material = new Material();
        public float startWidth;
        public float endWidth;

        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }

        public void SetPositions(Vector3[] points) => Array.Copy(points, positions, Math.Min(points.Length, positions.Length));

        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Material
    {
        public Color color;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
        /// <summary>
        /// This is all zeros here, while Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static readonly Quaternion identity;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public record struct Rect(float x, float y, float width, float height);

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Time
    {
        /// <summary>
        /// This is fixed here; in Unity it is the measured length of the last frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);
        public static int depth;

        /// <summary>
        /// This draws nothing here, unlike Unity.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// This is a settable field here; Unity's is read-only.
        /// </summary>
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "Assembly-CSharp")).FullName;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are held in memory only, so they end with the process; Unity keeps them on disk.
        /// </summary>
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key) => values.TryGetValue(key, out var value) ? value : "";
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Resources
    {
        /// <summary>
        /// The type argument is ignored, unlike Unity, which returns an asset only if it has that
        /// type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) => Engine.Prefabs.GetValueOrDefault(path);
    }

    // What a host drives the engine by: the scene builders and prefabs it registers, frames and the
    // active scene.
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string ActiveScene { get; private set; }
        private static bool inFrame;
        private static string sceneToLoad;

        // A prefab is in no scene.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            Objects.Remove(prefab);
            Prefabs[path] = prefab;
        }

        // Start once to each script not yet started, then Update, then OnGUI; a scene loaded meanwhile
        // opens at the end.
        public static void Frame()
        {
            inFrame = true;
            Send("Start", script => !script.started);
            Send("Update", script => script.started);
            Send("OnGUI", script => script.started);
            inFrame = false;
            if (sceneToLoad != null)
            {
                LoadScene(sceneToLoad);
                sceneToLoad = null;
            }
        }

        private static void Send(string message, Func<MonoBehaviour, bool> due)
        {
            foreach (var script in Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(due).ToArray())
            {
                if (Objects.Contains(script.gameObject))
                {
                    script.started = true;
                    Call(script, message);
                }
            }
        }

        // Script messages are found by name, private ones included; an exception one throws is logged.
        internal static void Call(MonoBehaviour script, string message)
        {
            try
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        public static void LoadScene(string sceneName)
        {
            // Outside a frame the scene loads at once here, while Unity finishes a load in the
            // next frame.
            if (inFrame)
            {
                sceneToLoad = sceneName;
            }
            else if (!Scenes.TryGetValue(sceneName, out var build))
            {
                Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            }
            else
            {
                Quit();
                ActiveScene = sceneName;
                build();
                Objects.ToList().ForEach(o => o.SendMessage("OnLevelWasLoaded"));
            }
        }

        // Destroys every object of the active scene, as quitting or leaving a scene does.
        public static void Quit() => Objects.ToList().ForEach(Object.Destroy);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
