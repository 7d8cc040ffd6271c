// Stand-in for the Unity engine (UnityEngine.dll): time, device, saved preferences, resources,
// the animator and the physics components the scripts touch.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Writes to the console.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Frame time. Each frame the host runs is one physics step long.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// How the device reaches the internet.
    /// </summary>
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>
    /// The device. The host sets its connection.
    /// </summary>
    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    /// <summary>
    /// Marks a private field that a scene or prefab sets.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// An inspector heading; no effect here.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// A text file from a Resources folder.
    /// </summary>
    public class TextAsset : Object
    {
        private readonly string m_text;

        public TextAsset(string text)
        {
            m_text = text;
        }

        public string text
        {
            get { return m_text; }
        }
    }

    /// <summary>
    /// Loads assets by path: the prefabs the host built, then text files from the Resources
    /// folder beside the assembly.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (Assets.TryGetValue(path, out asset))
            {
                return asset as T;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (typeof(T) == typeof(TextAsset) && Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
                {
                    return (T)(Object)new TextAsset(File.ReadAllText(file));
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Saved preferences, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> s_values = new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return s_values.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return s_values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            s_values[key] = value;
        }

        public static void DeleteAll()
        {
            s_values.Clear();
        }
    }

    /// <summary>
    /// Plays named states. The stand-in's states have no clips, so each ends on the frame after
    /// it starts.
    /// </summary>
    public class Animator : Behaviour
    {
        private string m_state;
        private int m_playFrame;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_state = stateName;
            m_playFrame = Time.frameCount;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo(m_state, Time.frameCount > m_playFrame ? 1f : 0f);
        }
    }

    /// <summary>
    /// The state an Animator is in and how far through it is.
    /// </summary>
    public struct AnimatorStateInfo
    {
        private readonly string m_name;
        private readonly float m_normalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            m_name = name;
            m_normalizedTime = normalizedTime;
        }

        public float normalizedTime
        {
            get { return m_normalizedTime; }
        }

        public bool IsName(string name)
        {
            return m_name == name;
        }
    }

    /// <summary>
    /// A physics body; the scripts only switch it kinematic.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    /// <summary>
    /// A box-shaped collider.
    /// </summary>
    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }
}
