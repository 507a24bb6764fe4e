// Stand-in for the engine's UI, events, scene loading and 2D namespaces (UnityEngine.UI, .Events,
// .SceneManagement, .U2D). The host registers its scenes with SceneManager.Register.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_Calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        [NonSerialized] public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static string s_Pending;

        public static string activeScene { get; private set; }

        // Host: a scene of the build, made by the given action.
        public static void Register(string sceneName, Action build) => s_Scenes[sceneName] = build;

        // Asked for during a frame, the load comes at its end; else at once.
        public static void LoadScene(string sceneName)
        {
            s_Pending = sceneName;
            if (!Runtime.s_InFrame)
            {
                Load();
            }
        }

        internal static void Load()
        {
            Action build = s_Scenes[s_Pending];
            activeScene = s_Pending;
            s_Pending = null;
            Runtime.Unload();
            Runtime.Build(build);
        }
    }
}

namespace UnityEngine.U2D
{
    // Only named by a using; nothing in it is called.
    public class SpriteAtlas : Object
    {
    }
}
