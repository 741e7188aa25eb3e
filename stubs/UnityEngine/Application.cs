// Part of a plain stand-in for the Unity engine (assembly UnityEngine): Application (levels, platform,
// URLs, quit) and Debug (log lines kept in EngineHost.Logs).
using System;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20, BB10Player = 22 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Runs the scene the host registered under this index: at the end of the current frame
        /// when called from a script, at once when called between frames.</summary>
        public static void LoadLevel(int index)
        {
            if (!EngineHost.scenes.ContainsKey(index)) {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            EngineHost.RequestLoad(index);
        }

        public static void LoadLevel(string name)
        {
            foreach (var scene in EngineHost.scenes)
                if (scene.Value.name == name) { EngineHost.RequestLoad(scene.Key); return; }
            Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            Debug.Log("Application.Quit()");
        }

        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
            Debug.Log("Application.OpenURL(" + url + ")");
        }
    }

    /// <summary>Each line goes to EngineHost.Logs (errors start "Error: ") and,
    /// with EngineHost.EchoLog, to the console.</summary>
    public static class Debug
    {
        public static void Log(object message) { Write(Text(message)); }
        public static void LogError(object message) { Write("Error: " + Text(message)); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        static void Write(string line)
        {
            lock (EngineHost.Logs) EngineHost.Logs.Add(line); // scripts' worker threads log too
            if (EngineHost.EchoLog) Console.WriteLine(line);
        }
    }
}
