// Stand-in for the Unity engine's Application, Debug and SystemInfo: the members that the game code
// calls. The folders and the reachability are settable, as the host or a test needs; the console is
// the screen, and Application.logMessageReceived hands each message on, as in the engine.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum LogType
    {
        Error,
        Log
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static string persistentDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "WelreNor");

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static event LogCallback logMessageReceived;

        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }

        internal static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Error ? "[Error] " + text : text);
            logMessageReceived?.Invoke(text, string.Empty, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Write(LogType.Log, message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Application.Write(LogType.Log, string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Application.Write(LogType.Error, message);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Environment.MachineName; }
        }
    }
}
