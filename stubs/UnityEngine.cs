// Stands in for the Unity engine: a plain replacement with only the members that the game's scripts,
// the asset replacements and the scenes call. Engine.Step plays the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Only an exactly zero vector gives zero here, where Unity also returns zero for vectors
        /// too small to normalize.
        /// </summary>
        public Vector3 normalized => magnitude > 0 ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color cyan => new Color(0, 1, 1, 1);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
        /// <summary>
        /// Returns one of 1,000,001 evenly spaced values from min to max, both ends included, not a
        /// continuous value as in Unity.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next(1000001) / 1000000f;
    }

    public static class Debug
    {
        static string last;

        // As the editor console's Collapse does, a message equal to the one before is not shown again.
        public static void Log(object message)
        {
            string text = message?.ToString();
            if (text != last)
                Console.WriteLine(text);
            last = text;
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
    }

    public static class Input
    {
        // What the host holds this frame; Engine.Step releases the buttons after each frame.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttonsDown = new HashSet<string>();
        /// <summary>
        /// Unknown names give false here, and 0 from the axis methods below; Unity throws for a
        /// button or axis that is not set up.
        /// </summary>
        public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
        /// <summary>
        /// No smoothing: the held value comes back at once, unlike Unity's GetAxis.
        /// </summary>
        public static float GetAxis(string name) => axes.GetValueOrDefault(name);
        public static float GetAxisRaw(string name) => axes.GetValueOrDefault(name);
    }

    public static class Physics
    {
        /// <summary>
        /// Unlike Unity, a ray that starts inside a box hits it at distance 0.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 way = direction.normalized;
            float nearest = float.MaxValue;
            foreach (Collider collider in Engine.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float distance = collider.Hit(origin, way);
                if (distance >= 0 && distance <= maxDistance && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.point = origin + way * distance;
                }
            }
            return nearest <= maxDistance;
        }
    }

    public class GameObject
    {
        public string name;
        /// <summary>
        /// Any string is accepted as a tag; Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent, unlike Unity, which sends them as the component is
            // added.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        // Calls the method of that name on every script of the object, private ones included.
        public void SendMessage(string methodName, object value)
        {
            // A method name that no script has is skipped silently, where Unity's SendMessage
            // reports an error when there is no receiver.
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                Engine.Call(script, methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

        // Runs the coroutine at once to its first yield; Engine.Step resumes it when its wait is over.
        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        internal void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines[routine] = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            else
                routines.Remove(routine);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Setting parent keeps localPosition, so the world position moves; Unity's parent setter
        /// keeps the world position instead.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        // A child's position is its parent's plus its local offset.
        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Rotated in Unity's order: z, then x, then y.
        public Vector3 up
        {
            get
            {
                float x = eulerAngles.x * MathF.PI / 180, y = eulerAngles.y * MathF.PI / 180, z = eulerAngles.z * MathF.PI / 180;
                return new Vector3(-MathF.Sin(z) * MathF.Cos(y) + MathF.Cos(z) * MathF.Sin(x) * MathF.Sin(y), MathF.Cos(z) * MathF.Cos(x),
                    MathF.Sin(z) * MathF.Sin(y) + MathF.Cos(z) * MathF.Sin(x) * MathF.Cos(y));
            }
        }

        /// <summary>
        /// Angles add up without wrapping and can go negative; Unity's eulerAngles come back within
        /// 0 to 360.
        /// </summary>
        public void Rotate(Vector3 euler) => eulerAngles = eulerAngles + euler;
    }

    // An axis-aligned box around its object's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            for (int i = 0; i < 3; i++)
                if (MathF.Abs(a[i] - b[i]) >= (size[i] + other.size[i]) / 2)
                    return false;
            return true;
        }

        // The distance along a unit ray to where it enters the box, or -1 when it misses.
        internal float Hit(Vector3 origin, Vector3 way)
        {
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float low = transform.position[i] - size[i] / 2 - origin[i], high = low + size[i];
                if (way[i] == 0)
                {
                    if (low > 0 || high < 0)
                        return -1;
                    continue;
                }
                near = MathF.Max(near, MathF.Min(low / way[i], high / way[i]));
                far = MathF.Min(far, MathF.Max(low / way[i], high / way[i]));
            }
            return near <= far ? near : -1;
        }
    }

    public class Material
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color GetColor(string name) => colors.GetValueOrDefault(name);
        public void SetColor(string name, Color color) => colors[name] = color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    // Playing prints the sound's object name: what the player would hear.
    public class AudioSource : Behaviour
    {
        public float length = 1;
        float endTime = -1;
        public bool isPlaying => Time.time < endTime;
        public void Stop() => endTime = -1;

        public void Play()
        {
            Console.WriteLine("♪ " + name);
            endTime = Time.time + length;
        }
    }

    public class Canvas : Behaviour { }

    public class ScriptableObject { }

    public class Texture2D { }
}
