// A stand-in for the Unity engine: it holds only what the game's scripts call, runs their scenes
// one frame at a time through Engine.Frame(), and draws and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // takes a GameObject out of the scene
        public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);

        // an active copy of a GameObject with copies of its components
        public static T Instantiate<T>(T original, Vector2 position, Quaternion rotation) where T : Object
        {
            // The rotation is ignored.
            var from = original as GameObject;
            var copy = new GameObject(from.name) { tag = from.tag };
            copy.transform.position = position;
            foreach (var component in from.components.Where(c => !(c is Transform)))
            {
                copy.Add((Component)component.MemberwiseClone());
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new();

        // joins the scene
        public GameObject(string name)
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // active objects only
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector2 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // runs the routine to its next yield, then again on the frame its wait is over
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float seconds = (routine.Current as WaitForSeconds)?.seconds ?? 0f;
                Engine.coroutines.Add((this, routine, Engine.frame + (int)Math.Round(seconds / Time.deltaTime)));
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // runs the scene one frame at a time, in Unity's order
    public static class Engine
    {
        public static List<GameObject> objects = new();
        internal static List<(MonoBehaviour owner, IEnumerator routine, int due)> coroutines = new();
        internal static int frame;
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Frame()
        {
            SceneManagement.SceneManager.Load();
            // Awake runs here on the frame after creation, together with Start, unlike Unity,
            // which calls Awake as the object is created or its scene loads.
            var fresh = Behaviours().Where(b => !b.started).ToList();
            fresh.ForEach(b => b.started = true);
            Send(fresh, "Awake");
            Send(fresh, "Start");
            Send(Behaviours(), "FixedUpdate");
            Collide();
            Send(Behaviours(), "Update");
            foreach (var coroutine in coroutines.Where(c => c.due <= frame).ToList())
            {
                coroutines.Remove(coroutine);
                coroutine.owner.StartCoroutine(coroutine.routine);
            }
            frame++;
            Input.keysDown.Clear();
            SceneManagement.SceneManager.Load();
        }

        static bool Live(Component component) => component.gameObject.activeSelf && objects.Contains(component.gameObject);

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static List<Collider2D> Colliders() => objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();

        // calls the scripts' own methods by name, on active objects only
        static void Send(IEnumerable<MonoBehaviour> behaviours, string method, params object[] args)
        {
            foreach (var behaviour in behaviours.Where(Live))
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
        }

        // each of two objects whose boxes begin to overlap gets the other's collider
        static void Collide()
        {
            var colliders = Colliders();
            var now = colliders.SelectMany(a => colliders.Where(b => b != a && a.Overlaps(b)).Select(b => (a, b))).ToHashSet();
            foreach (var (a, b) in now.Except(touching))
            {
                Send(a.gameObject.components.OfType<MonoBehaviour>(), "OnCollisionEnter2D", new Collision2D { collider = b });
            }
            touching = now;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame here is a fixed 0.02 s with one FixedUpdate, unlike Unity, whose deltaTime
        /// varies.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public enum KeyCode
    {
        X
    }

    // the host sets the axes' values and the keys pressed this frame
    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<KeyCode> keysDown = new();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// This never returns max, unlike Unity's float Range, which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        // the maximum is excluded
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 up => new Vector2(0f, 1f);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    // moves at once: no gravity, no push-back
    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;

        public void MovePosition(Vector2 position) => transform.position = position;
    }

    // a box of the host's size, centred on the object
    public class Collider2D : Component
    {
        public Vector2 size;

        internal bool Overlaps(Collider2D other) =>
            Math.Abs(transform.position.x - other.transform.position.x) * 2 < size.x + other.size.x &&
            Math.Abs(transform.position.y - other.transform.position.y) * 2 < size.y + other.size.y;
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // the first active collider whose box the segment crosses; touching edges don't count
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            float nearest = 1f;
            foreach (var collider in Engine.Colliders())
            {
                // the part of the segment inside the box; a zero step gives infinities, or NaN on an edge
                float enter = 0f, exit = 1f;
                var centre = collider.transform.position;
                foreach (var (from, by, middle, half) in new[] { (origin.x, direction.x, centre.x, collider.size.x / 2), (origin.y, direction.y, centre.y, collider.size.y / 2) })
                {
                    float t1 = (middle - half - from) / (by * distance), t2 = (middle + half - from) / (by * distance);
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter < exit && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
    }

    public class Animator : Component
    {
        Dictionary<string, int> values;

        public void SetInteger(string name, int value) => (values ??= new())[name] = value;
        /// <summary>
        /// A name never set throws here, unlike Unity, which warns and returns 0.
        /// </summary>
        public int GetInteger(string name) => values[name];
    }

    public class AudioClip : Object
    {
    }

    // plays nothing: writes the clip's name
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("(plays " + clip.name + ")");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public int fontSize;
    }

    public class Image : Component
    {
        public float fillAmount;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Unity's build settings: each scene's name with the code that makes its objects
        public static List<(string name, Action load)> scenes = new();
        static int active, asked = -1;
        public static void LoadScene(int sceneBuildIndex) => asked = sceneBuildIndex;
        public static void LoadScene(string sceneName) => asked = scenes.FindIndex(s => s.name == sceneName);
        public static Scene GetActiveScene() => new Scene { name = scenes[active].name, buildIndex = active };

        // the asked-for scene replaces the current one
        internal static void Load()
        {
            if (asked < 0)
            {
                return;
            }
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            active = asked;
            asked = -1;
            scenes[active].load();
        }
    }
}
