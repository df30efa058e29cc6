// Stand-in for the Unity engine (UnityEngine): Application (platform, paths, and the host's Step / Reset), Time, Debug.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        // The stand-in plays the phone.
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Host: runs one frame of the given length (see the contract for the order inside a step).
        public static void Step(float deltaTime)
        {
            Engine.Step(deltaTime);
        }

        // Tests: back to a fresh engine (every object destroyed, scenes, input, timers and prefs cache cleared).
        public static void Reset()
        {
            Engine.Reset();
            SceneManagement.SceneManager.Reset();
            Input.Reset();
            AudioListener.pause = false;
            PlayerPrefs.Reset();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message ?? "Null");
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
