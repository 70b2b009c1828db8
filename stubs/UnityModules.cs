// Stands in for the Unity engine's modules that the scripts use: navigation, UI, events, scenes
// and TextMesh Pro text. Only the members that the scripts and the scenes call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.AI
{
    // No navigation mesh: while enabled the agent walks straight over the ground plane toward its
    // destination, keeping its height.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public Vector3 velocity;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(bool live)
        {
            Vector3 way = destination - transform.position;
            way.y = 0;
            velocity = live ? way.normalized * MathF.Min(speed, way.magnitude / Time.deltaTime) : Vector3.zero;
            transform.position += velocity * Time.deltaTime;
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene builders that the host registers, by scene name.
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        public static string current;
        static string pending;

        // Every object goes and the named scene is built; asked for during a frame, after that frame.
        public static void LoadScene(string name)
        {
            pending = name;
            if (!Engine.inFrame)
                LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            Engine.Clear();
            current = pending;
            pending = null;
            builders[current]();
        }
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }
}
