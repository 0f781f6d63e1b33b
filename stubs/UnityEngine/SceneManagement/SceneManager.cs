// Stand-in for the engine (UnityEngine.SceneManagement): scene loading. No scene exists here: loading one
// (in the next frame, like the engine) destroys the scene's objects except those kept by DontDestroyOnLoad
// (in Single mode) and adds a blank placeholder root object named after the scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public static class SceneManager
    {
        private sealed class PendingLoad
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
        }

        private static readonly List<PendingLoad> s_Pending = new List<PendingLoad>();

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Queue(sceneName, mode);
        }

        private static AsyncOperation Queue(string sceneName, LoadSceneMode mode)
        {
            PendingLoad p = new PendingLoad();
            p.Name = sceneName;
            p.Mode = mode;
            p.Operation = new AsyncOperation();
            s_Pending.Add(p);
            return p.Operation;
        }

        /// <summary>Called by EngineLoop at the start of a frame.</summary>
        internal static void ProcessPendingLoad()
        {
            if (s_Pending.Count == 0)
            {
                return;
            }
            PendingLoad[] pending = s_Pending.ToArray();
            s_Pending.Clear();
            for (int i = 0; i < pending.Length; i++)
            {
                PendingLoad p = pending[i];
                if (p.Mode == LoadSceneMode.Single)
                {
                    Transform[] roots = EngineLoop.GetRoots();
                    for (int j = 0; j < roots.Length; j++)
                    {
                        if (!roots[j].m_GameObject.m_DontDestroyOnLoad)
                        {
                            EngineLoop.DestroyNow(roots[j].m_GameObject);
                        }
                    }
                }
                GameObject.CreatePlaceholderInScene(p.Name);
                p.Operation.Complete();
            }
        }
    }
}
