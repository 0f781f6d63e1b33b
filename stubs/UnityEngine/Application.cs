// Stand-in for the engine (UnityEngine): Application, the running player. The host sets the folders
// (persistentDataPath for saved data such as PlayerPrefs, streamingAssetsPath for shipped files).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        private static string s_PersistentDataPath;
        private static string s_StreamingAssetsPath;
        private static string s_DataPath;

        /// <summary>Folder for data kept between runs (PlayerPrefs file); the host sets it. Default: ./PersistentData.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                {
                    s_PersistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                }
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }

        /// <summary>Folder of the files shipped with the player; the host sets it. Default: ./StreamingAssets.</summary>
        public static string streamingAssetsPath
        {
            get
            {
                if (s_StreamingAssetsPath == null)
                {
                    s_StreamingAssetsPath = Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets");
                }
                return s_StreamingAssetsPath;
            }
            set { s_StreamingAssetsPath = value; }
        }

        /// <summary>The player's data folder; the host may set it. Default: the current folder.</summary>
        public static string dataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    s_DataPath = Directory.GetCurrentDirectory();
                }
                return s_DataPath;
            }
            set { s_DataPath = value; }
        }

        /// <summary>The platform the player reports; the host may set it (default WindowsPlayer).</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;

        public static bool isMobilePlatform
        {
            get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; }
        }

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.WindowsEditor; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>The network state the player reports; the host may set it (default: local network).</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>True once Quit() was called; the host ends its frame loop then.</summary>
        public static bool quitRequested { get; private set; }

        /// <summary>No browser here: the address is written to the console.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
