// Stand-in for Unity's Social API with the games service behind it: Authenticate signs in the
// player whose id BIRD_PLAYER gives and fails when none is given; reported scores are kept for
// the run, and ShowLeaderboardUI prints the board.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }

        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static ILocalUser localUser { get; } = new LocalUser();

        class LocalUser : ILocalUser
        {
            public string id { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                string player = Environment.GetEnvironmentVariable("BIRD_PLAYER");
                id = string.IsNullOrEmpty(player) ? null : player;
                callback(id != null);
            }
        }

        /// <summary>The board keeps each player's best score.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            string key = board + " " + localUser.id;
            if (localUser.id != null)
            {
                scores[key] = Math.Max(score, scores.GetValueOrDefault(key));
            }
            callback(localUser.id != null);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("leaderboard:");
            foreach (KeyValuePair<string, long> entry in scores.OrderByDescending(e => e.Value))
            {
                Console.WriteLine("  " + entry.Key + " " + entry.Value);
            }
        }
    }
}
