// Stand-in for the Firebase SDK (Firebase, Firebase.Analytics): the dependency check answers
// Available; events, the user id and user properties are recorded and printed.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        /// <summary>
        /// This stub always completes at once with Available, whereas Firebase first checks Google
        /// Play services on Android and may try to fix them.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal string text;
        public Parameter(string name, string value) { text = name + "=" + value; }
        public Parameter(string name, long value) { text = name + "=" + value; }
        public Parameter(string name, double value) { text = name + "=" + value; }
    }

    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";
        public static List<string> Recorded = new List<string>();

        static void Record(string entry)
        {
            lock (Recorded) Recorded.Add(entry);
            Debug.Log("Analytics: " + entry);
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled) => Record("collection " + enabled);
        public static void SetUserId(string id) => Record("user id " + id);
        public static void SetUserProperty(string name, string value) => Record("property " + name + "=" + value);
        public static void LogEvent(string name, params Parameter[] parameters) =>
            Record("event " + name + " " + string.Join(" ", parameters.Select(p => p.text)));
    }
}
