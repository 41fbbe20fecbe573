// Stand-in for the Unity engine: the frame loop, scenes, input, camera, physics, files and logging.
// The Engine class is the host's part: it runs frames, takes taps, and holds scene builders and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public const float DeltaTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        internal static string pendingScene;
        internal static int frame;
        internal static double time;

        public static bool QuitRequested { get; internal set; }

        // Every object of the scene, inactive ones too, persistent ones included.
        public static IEnumerable<GameObject> Objects => roots.ToList().SelectMany(Tree);

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static List<MonoBehaviour> Behaviours() =>
            Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void AddResource(string path, GameObject prefab) => resources[path] = prefab;

        // An object kept out of the scene until it is instantiated.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name) { prefab = true };
            roots.Remove(prefab);
            return prefab;
        }

        // Every root not kept by DontDestroyOnLoad is destroyed; the scene's builder makes the new one.
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.Where(r => !r.persistent).ToList())
                Kill(root);
            scenes[name]();
        }

        // A tap at a screen point, seen by the scripts during the next frame.
        public static void Tap(Vector3 screenPoint) => Input.tap = screenPoint;

        // One frame; a button the host presses is handled after the Starts, as the event system's Update does.
        public static void Frame(Action press = null)
        {
            frame++;
            time = frame * (double)DeltaTime;
            List<MonoBehaviour> starting;
            while ((starting = Behaviours().Where(b => !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour behaviour in starting.Where(b => !b.destroyed && b.gameObject.activeInHierarchy && !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            press?.Invoke();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started))
                if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");
            foreach (Coroutine coroutine in Behaviours().SelectMany(b => b.routines).ToList())
                if (coroutine.owner.routines.Contains(coroutine) && frame >= coroutine.frame && time >= coroutine.time - 1e-6)
                    Step(coroutine);
            Input.tap = null;
            foreach (GameObject gone in destroyed.ToList())
                Kill(gone);
            destroyed.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / DeltaTime) && !QuitRequested; i++)
                Frame();
        }

        // Forgets every object, scene, resource, the time and the input.
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList())
                Kill(root);
            foreach (GameObject prefab in resources.Values)
                Kill(prefab);
            scenes.Clear();
            resources.Clear();
            destroyed.Clear();
            pendingScene = null;
            frame = 0;
            time = 0;
            Input.tap = null;
            QuitRequested = false;
            Screen.width = 1080;
            Screen.height = 1920;
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext())
            {
                coroutine.owner.routines.Remove(coroutine);
                return;
            }
            coroutine.frame = frame + 1;
            coroutine.time = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        // Awake for each component not yet awake under an object that has become active in the scene.
        internal static void Awake(GameObject root)
        {
            foreach (GameObject g in Tree(root).Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
        }

        static void Kill(GameObject root)
        {
            if (root.transform.parent == null)
                roots.Remove(root);
            else
                root.transform.Attach(null);
            foreach (GameObject g in Tree(root))
            {
                g.destroyed = true;
                foreach (Component component in g.components)
                {
                    component.destroyed = true;
                    (component as MonoBehaviour)?.StopAllCoroutines();
                }
            }
        }

        // Messages are found by name, private methods too.
        static void Send(MonoBehaviour behaviour, string message) =>
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
    }

    public static class Time
    {
        public static float deltaTime => Engine.DeltaTime;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    // Touch input as on the Android phone: a tap is one touch that ends in the frame it is seen.
    public static class Input
    {
        internal static Vector3? tap;

        public static int touchCount => tap == null ? 0 : 1;
        public static Vector3 mousePosition => tap ?? Vector3.zero;
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Ended };
        public static bool GetMouseButtonDown(int button) => false;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    // An orthographic camera looking along +z.
    public class Camera : Component
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main =>
            Engine.Objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera")).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float PixelWidth => rect.width * Screen.width;
        float PixelHeight => rect.height * Screen.height;
        float HalfWidth => orthographicSize * PixelWidth / PixelHeight;

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 eye = transform.position;
            float x = ((position.x - rect.x * Screen.width) / PixelWidth * 2 - 1) * HalfWidth;
            float y = ((position.y - rect.y * Screen.height) / PixelHeight * 2 - 1) * orthographicSize;
            return new Ray(new Vector3(eye.x + x, eye.y + y, eye.z), Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(rect.x * Screen.width + ((position.x - eye.x) / HalfWidth + 1) / 2 * PixelWidth,
                rect.y * Screen.height + ((position.y - eye.y) / orthographicSize + 1) / 2 * PixelHeight, position.z - eye.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active collider whose box (world position plus or minus half the world scale) holds the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (Collider collider in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>())
            {
                Vector3 centre = collider.transform.position, size = collider.transform.lossyScale;
                float distance = centre.z - ray.origin.z;
                if (Math.Abs(ray.origin.x - centre.x) <= Math.Abs(size.x) / 2 && Math.Abs(ray.origin.y - centre.y) <= Math.Abs(size.y) / 2
                    && distance >= 0 && distance <= nearest && (hitInfo.collider == null || distance < nearest))
                {
                    nearest = distance;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        static string dataPath;

        public static RuntimePlatform platform => RuntimePlatform.Android;

        // A folder under the user's home unless set, created when missing.
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".brain-games");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        // No browser here: the address is written out.
        public static void OpenURL(string url) => Console.WriteLine("open " + url);

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out GameObject prefab) ? prefab : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Public fields to and from JSON; malformed JSON throws ArgumentException, as in Unity.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Happens at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
    // Taps go to the world: UI buttons are pressed by the host's own command.
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() => false;
    }
}
