// Stand-in for the Unity engine: the members the game's scripts call, and the little the engine does
// for them (messages, coroutines, a plain physics step). Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // About z first, then x, then y.
        public static Quaternion Euler(Vector3 e) => Turn(0, 1, 0, e.y) * Turn(1, 0, 0, e.x) * Turn(0, 0, 1, e.z);

        static Quaternion Turn(float x, float y, float z, float degrees)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        // In degrees, 0 to 360.
        public Vector3 eulerAngles {
            get {
                Vector3 f = this * Vector3.forward;
                return new Vector3(Degrees(MathF.Asin(-f.y)), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2((this * Vector3.right).y, (this * Vector3.up).y)));
            }
        }

        static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            // Unlike Unity's Lerp, t is not clamped to 0..1 here.
            Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public enum KeyCode { None, Space }

    public static class Time {
        /// <summary>
        /// Fixed at 0.02 here, while Unity measures the time of each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Physics {
        /// <summary>
        /// Starts at zero here, unlike Unity's default of (0, -9.81, 0), so bodies fall only after
        /// a script sets it.
        /// </summary>
        public static Vector3 gravity;
    }

    // Set by whoever plays the player; held for one frame.
    public static class Input {
        public static bool touch;
        public static KeyCode key;
        public static float horizontal;
        public static Vector3 acceleration;
        public static bool GetMouseButtonDown(int button) => button == 0 && touch;
        public static bool GetKeyDown(KeyCode code) => code == key;
        public static float GetAxis(string axis) => axis == "Horizontal" ? horizontal : 0;
    }

    public static class PlayerPrefs {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    // The engine's part: the scene's objects, messages to them, and frames.
    public static class Engine {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void NewScene()
        {
            objects.Clear();
            coroutines.Clear();
        }

        public static void Send(string message)
        {
            foreach (GameObject o in objects.ToArray())
                o.SendMessage(message);
        }

        // Steps the coroutines, moves every Rigidbody, then lets go of the input.
        public static void Frame()
        {
            // Unlike Unity, no Update or FixedUpdate is sent, and a coroutine steps once a frame
            // whatever it yields, with no wait for a WaitForSeconds.
            foreach (IEnumerator routine in coroutines.ToArray())
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
            // No collisions are detected and angularVelocity is never applied here, while Unity
            // does both.
            foreach (Rigidbody body in objects.Select(o => o.GetComponent<Rigidbody>()).OfType<Rigidbody>())
            {
                body.velocity += Physics.gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }
            Input.touch = false;
            Input.key = KeyCode.None;
            Input.horizontal = 0;
            Input.acceleration = Vector3.zero;
        }
    }

    public class GameObject {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake does not run as the component is added, unlike Unity; here it arrives only
            // through Engine.Send.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) { activeSelf = value; }

        // To every script of the object, private methods included.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
            {
                // A method that no script has is skipped silently here, where Unity's default
                // SendMessage reports an error.
                MethodInfo method = script.GetType().GetMethod(methodName, MonoBehaviour.Flags);
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // Translate is in the object's own space.
    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public void Translate(Vector3 translation) { position += rotation * translation; }
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    public class MonoBehaviour : Component {
        internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions;

        public static void print(object message) { Console.WriteLine(message); }

        // Runs to the first yield now, then one step a frame.
        public void StartCoroutine(string methodName)
        {
            IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, Flags).Invoke(this, null);
            if (routine.MoveNext())
                Engine.coroutines.Add(routine);
        }
    }

    // AddForce is a force over one frame, on a mass of 1.
    public class Rigidbody : Component {
        public Vector3 velocity, angularVelocity;
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public class Animator : Component {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    public class AudioClip {
        public string name;
    }

    public class AudioSource : Component {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("audio " + clip.name);
        }

        public void Stop() { isPlaying = false; }
    }

    public class TextMesh : Component {
        public string text;
    }

    public class Collider : Component { }

    public class Collision {
        public GameObject gameObject;
    }
}
