// Stand-in for the Unity engine (UnityEngine): Application and Resources, plain implementation.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        static string dataDir = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");

        // Settable by the host; setting it drops the PlayerPrefs read from the previous folder.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataDir); return dataDir; }
            set { dataDir = Path.GetFullPath(value).TrimEnd('/', '\\'); PlayerPrefs.Reload(); }
        }

        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Data");
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static string identifier => "com.velnetix.farmingsimulator";

        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Host side: the asset that Load returns for that path.
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static Object Load(string path) => assets.TryGetValue(path, out Object o) && o ? o : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
