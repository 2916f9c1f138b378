// Stand-in for the sign-in and leaderboard service (UnityEngine.Social): signs in a local player,
// keeps the scores reported to it and prints the board when asked to show it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class LocalUser
    {
        public string userName = "Player";
        public bool authenticated;
        public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        public static Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (var s in scores) Debug.Log($"Leaderboard {s.Key}: {localUser.userName} {s.Value}");
        }

        internal static void Reset() { localUser = new LocalUser(); scores.Clear(); }
    }
}
