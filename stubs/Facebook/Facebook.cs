// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON and the example menus'
// MenuBase and LogView): calls answer through their callbacks as the SDK does with no user
// logged in and no app link; events are printed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static string Serialize(Dictionary<string, object> values) =>
            "{" + string.Join(",", values.Select(v => $"\"{v.Key}\":\"{v.Value}\"")) + "}";
    }
}

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
    }

    public class Result : IResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
    }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public static class Constants
    {
        public static bool IsMobile => true;
    }

    public static class FB
    {
        public static string AppId { get; set; } = "";

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) =>
            Debug.Log("FB app event: " + logEvent + " " + MiniJSON.Json.Serialize(parameters));

        public static void GetAppLink(FacebookDelegate<IResult> callback) =>
            callback(new Result { RawResult = MiniJSON.Json.Serialize(new Dictionary<string, object> { ["url"] = "" }) });

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IResult> callback) =>
                callback(new Result { Error = "No active access token" });

            public static void FetchDeferredAppLinkData(FacebookDelegate<IResult> callback) => GetAppLink(callback);
        }
    }
}

namespace Facebook.Unity.Example
{
    public static class LogView
    {
        public static void AddLog(string log) => Debug.Log("Log: " + log);
    }

    /// <summary>A menu drawn each frame with GUILayout; its status line shows the last result.</summary>
    public abstract class MenuBase : MonoBehaviour
    {
        protected string Status { get; set; } = "Ready";

        protected abstract void GetGui();

        protected bool Button(string label) => GUILayout.Button(label);

        protected void HandleResult(IResult result)
        {
            Status = result.Error != null ? "Error: " + result.Error : "Success: " + result.RawResult;
            LogView.AddLog(Status);
        }

        void OnGUI()
        {
            GetGui();
            GUILayout.Label(GetType().Name + " status: " + Status);
        }
    }
}
