// Stand-in for the Unity engine: Application and Debug. Debug.Log* raise Application.logMessageReceived.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            // A PersistentData folder beside the program, created if absent, unlike Unity's
            // per-platform folder.
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
        }

        //! 課金の代役はこの機械の中で答えるので、つながっている
        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        internal static void Log(object message_, LogType type_)
        {
            // Only raises the event, so with no handler nothing is printed, unlike Unity.
            logMessageReceived?.Invoke(message_?.ToString(), Environment.StackTrace, type_);
        }
    }

    public static class Debug
    {
        public static void Log(object message_)
        {
            Application.Log(message_, LogType.Log);
        }

        public static void LogWarning(object message_)
        {
            Application.Log(message_, LogType.Warning);
        }

        public static void LogError(object message_)
        {
            Application.Log(message_, LogType.Error);
        }

        public static void LogAssertion(object message_)
        {
            Application.Log(message_, LogType.Assert);
        }
    }
}
