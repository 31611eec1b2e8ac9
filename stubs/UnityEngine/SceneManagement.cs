// Stand-in for the Unity engine: the build's scenes, each made by a method that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return Engine.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly List<Scene> scenes = new List<Scene>();
        internal static readonly List<Action> makers = new List<Action>();
        internal static int active = -1, pending = -1;

        public static int sceneCountInBuildSettings
        {
            get { return scenes.Count; }
        }

        /// <summary>
        /// For the host: adds the next scene of the build. Its maker creates the scene's objects.
        /// </summary>
        public static void AddScene(string name, Action maker)
        {
            scenes.Add(new Scene { buildIndex = scenes.Count, name = name });
            makers.Add(maker);
        }

        /// <summary>
        /// The scene is swapped at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            pending = scenes.First(s => s.name == sceneName).buildIndex;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation { scene = sceneBuildIndex };
            Engine.operations.Add(operation);
            return operation;
        }

        public static Scene GetActiveScene()
        {
            return scenes[active];
        }
    }
}
