// Stand-in for Google Play Games and Unity's Social, which can't run here: each board's best score
// is kept in memory, and the leaderboard UI prints it.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Leaderboards.best[board] = Math.Max(score, Leaderboards.best.GetValueOrDefault(board, long.MinValue));
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public static class Leaderboards
    {
        public static Dictionary<string, long> best = new Dictionary<string, long>();
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Console.WriteLine("Leaderboard " + leaderboardId + ": " + (Leaderboards.best.TryGetValue(leaderboardId, out long score) ? "best " + score : "no score yet"));
        }
    }
}
