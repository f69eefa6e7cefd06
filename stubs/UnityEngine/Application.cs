// Stand-in for the Unity engine: the application, device, time, logging and resources (see Engine.cs).
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    /// <summary>The platform, the paths and the network are set by the host.</summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string dataPath;
        public static string persistentDataPath;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = -1;

        public static string streamingAssetsPath
        {
            // In this stub it is always dataPath plus /StreamingAssets, even when platform is
            // Android, where Unity gives a location inside the APK.
            get { return dataPath + "/StreamingAssets"; }
        }

        public static void Quit()
        {
            Engine.quitRequested = true;
        }

        // The device's browser is not here: the address it would open is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float realtimeSinceStartup
        {
            get { return (float)(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalSeconds; }
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("WARNING " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR " + message);
        }
    }

    public static class LayerMask
    {
        private static readonly string[] builtinLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            // Only the built-in layer names are known here, so a project layer gives -1, while
            // Unity returns its index.
            return Array.IndexOf(builtinLayers, layerName);
        }
    }

    public static class Resources
    {
        /// <summary>The prefab at Assets/Resources/path.prefab, or null.</summary>
        public static Object Load(string path)
        {
            string file = Application.dataPath + "/Resources/" + path + ".prefab";
            return File.Exists(file) ? Engine.LoadPrefab(File.ReadAllText(file)) : null;
        }

        /// <summary>
        /// Does nothing in this stub; Unity frees assets that nothing references.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }
}
