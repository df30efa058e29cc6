// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes registered by the host, loaded at the end of a step; AsyncOperation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        sealed class Entry
        {
            public string name;
            public int buildIndex;
            public Action build;
        }

        static readonly List<Entry> scenes = new List<Entry>();
        static Entry pending;
        static AsyncOperation pendingOperation;

        // Host: the builder creates the scene's objects when it is loaded.
        public static void RegisterScene(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(e => e.name == name || e.buildIndex == buildIndex);
            scenes.Add(new Entry { name = name, buildIndex = buildIndex, build = build });
        }

        public static void LoadScene(string sceneName)
        {
            Request(scenes.Find(e => e.name == sceneName), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Request(scenes.Find(e => e.buildIndex == sceneBuildIndex), sceneBuildIndex.ToString());
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Request(scenes.Find(e => e.buildIndex == sceneBuildIndex), sceneBuildIndex.ToString()))
            {
                return null;
            }
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        // The load itself happens at the end of the step.
        static bool Request(Entry entry, string what)
        {
            if (entry == null)
            {
                Debug.LogError("Scene '" + what + "' couldn't be loaded because it has not been added to the build settings.");
                return false;
            }
            pending = entry;
            pendingOperation = null;
            return true;
        }

        internal static void RunPendingLoad()
        {
            if (pending == null)
            {
                return;
            }
            Entry entry = pending;
            AsyncOperation operation = pendingOperation;
            pending = null;
            pendingOperation = null;
            foreach (GameObject go in Engine.gameObjects.ToArray())
            {
                if (!go.destroyed && (object)go.transform.parentValue == null && !go.keepOnLoad)
                {
                    Engine.DestroyNow(go);
                }
            }
            entry.build();
            if (operation != null)
            {
                // Progress stays 0 until the whole load runs at the end of the step and then jumps
                // straight to 1, whereas Unity reports intermediate progress while the scene
                // loads.
                operation.progress = 1f;
                operation.isDone = true;
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            pending = null;
            pendingOperation = null;
        }
    }
}
