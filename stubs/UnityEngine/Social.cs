// Stand-in for Unity's Social (sign-in, leaderboards, achievements): a local user that signs in,
// keeps reported scores and achievements in memory and prints them when the leaderboard is shown.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        static readonly ILocalUser _user = new LocalUser();
        static readonly Dictionary<string, long> _scores = new Dictionary<string, long>();
        static readonly Dictionary<string, double> _achievements = new Dictionary<string, double>();

        public static ILocalUser localUser { get { return _user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!_scores.TryGetValue(board, out best) || score > best) _scores[board] = score;
            callback(_user.authenticated);
        }

        public static void ReportProgress(string achievement, double progress, Action<bool> callback)
        {
            _achievements[achievement] = progress;
            callback(_user.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            // Instead of opening the platform's leaderboard screen as Unity does, this stub prints
            // each board's best reported score as a line.
            if (_scores.Count == 0) Engine.Print("leaderboard empty");
            foreach (KeyValuePair<string, long> score in _scores) Engine.Print("leaderboard " + score.Key + " " + score.Value);
        }
    }
}
