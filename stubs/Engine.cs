// Stands in for the Unity engine's player loop: Step plays one frame of the scene's objects.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static bool inFrame;
        static int frames;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        // One frame of 0.02 s: Start, FixedUpdate, triggers, Update, coroutines, then the agents walk.
        public static void Step()
        {
            inFrame = true;
            // Every frame lasts exactly Time.deltaTime, 0.02 s, and FixedUpdate runs once per
            // frame. In Unity the frame time varies, and FixedUpdate can run zero or several times
            // in a frame.
            Time.time = ++frames * Time.deltaTime;
            MonoBehaviour[] scripts = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Live(s)))
            {
                script.started = true;
                Call(script, "Start");
            }
            Each(scripts, "FixedUpdate");
            // Unlike Unity, trigger messages need no Rigidbody here, and no OnTriggerExit is ever
            // sent.
            Triggers();
            Each(scripts, "Update");
            // Coroutines of a disabled script wait here; Unity does not pause coroutines when a
            // script is disabled.
            foreach (MonoBehaviour script in scripts.Where(Ready))
                foreach (var routine in script.routines.Where(r => Time.time >= r.Value - 0.001f).ToArray())
                    script.Resume(routine.Key);
            foreach (NavMeshAgent agent in objects.SelectMany(o => o.GetComponents<NavMeshAgent>()))
                agent.Move(Live(agent));
            Input.buttonsDown.Clear();
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        internal static void Clear()
        {
            objects.Clear();
            touching.Clear();
        }

        internal static IEnumerable<Collider> Colliders() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>());

        // Calls a message by name, private ones included, with the argument where it takes one.
        internal static void Call(MonoBehaviour script, string name, object arg = null)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        static bool Live(Behaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        static bool Ready(MonoBehaviour script) => script.started && Live(script);

        static void Each(MonoBehaviour[] scripts, string message)
        {
            foreach (MonoBehaviour script in scripts.Where(Ready))
                Call(script, message);
        }

        static void Send(Collider to, string message, Collider other)
        {
            foreach (MonoBehaviour script in to.GetComponents<MonoBehaviour>().Where(Ready))
                Call(script, message, other);
        }

        // OnTriggerEnter the frame two boxes begin to overlap, where one is a trigger; OnTriggerStay after.
        static void Triggers()
        {
            Collider[] colliders = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if ((!pair.Item1.isTrigger && !pair.Item2.isTrigger) || !pair.Item1.Overlaps(pair.Item2))
                        continue;
                    now.Add(pair);
                    string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                    Send(pair.Item1, message, pair.Item2);
                    Send(pair.Item2, message, pair.Item1);
                }
            touching = now;
        }
    }
}
