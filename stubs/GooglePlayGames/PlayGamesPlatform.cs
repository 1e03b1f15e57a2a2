// Stand-in for Google Play Games (GooglePlayGames) and Unity's social API (UnityEngine.Social,
// UnityEngine.SocialPlatforms): a local player signs in at once; ReportScore keeps the best score
// per board in memory and answers success; the leaderboard and achievements screens write the
// boards to the log.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled = false;

        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Debug.Log("Play Games stand-in: activated");
            return new PlayGamesPlatform();
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    // The callers import this namespace; nothing of it is called.
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        void Authenticate(Action<bool> callback);
    }

    class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string userName { get { return "Local player"; } }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("Social stand-in: " + userName + " signed in");
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ILocalUser user = new LocalUser();
        static Dictionary<string, long> boards = new Dictionary<string, long>();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!boards.TryGetValue(board, out best) || score > best) boards[board] = score;
            Debug.Log("Social stand-in: score " + score + " reported to " + board);
            callback(true);
        }

        public static void ShowLeaderboardUI() { LogBoards("leaderboards"); }
        public static void ShowAchievementsUI() { LogBoards("achievements"); }

        static void LogBoards(string screen)
        {
            string s = "Social stand-in: " + screen + " screen:";
            foreach (KeyValuePair<string, long> b in boards) s += " " + b.Key + "=" + b.Value;
            Debug.Log(boards.Count == 0 ? s + " (no scores)" : s);
        }
    }
}
