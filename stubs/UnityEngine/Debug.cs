// Stand-in for Unity's Debug and Application (UnityEngine): the log goes to the console and to
// Application.logMessageReceived; the host sets persistentDataPath and productName.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Warning, Log, Exception }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }

        public static void LogWarning(object message) { Write(message, LogType.Warning); }

        public static void LogError(object message) { Write(message, LogType.Error); }

        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }

        /// <summary>
        /// An empty body: Unity draws this line in the Scene view, but this stub draws nothing.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (Application.logMessageReceived != null) Application.logMessageReceived(text, string.Empty, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static LogCallback logMessageReceived;
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-standin");
        public static string productName { get; set; } = "Game";
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; } = string.Empty;
    }
}
