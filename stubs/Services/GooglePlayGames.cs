// Stand-in for the Google Play Games plugin (not the real service): sign-in, leaderboard scores
// kept per id, the board shown as text; and the plugin's types that src/ names but no job calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; }

        // A test may make sign-in refuse.
        public bool refuseSignIn;
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public bool authenticated { get; private set; }
        public ILocalUser localUser => this;

        public static PlayGamesPlatform Activate()
        {
            Instance = Instance ?? new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !refuseSignIn;
            callback(authenticated);
        }

        public void SignOut() => authenticated = false;

        // Keeps the best score per leaderboard; fails while signed out.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
            callback(authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[leaderboard]");
            foreach (KeyValuePair<string, long> board in scores) Console.WriteLine("  " + board.Key + ": " + board.Value);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { Success }

    public class PlayerStats { }
}

namespace GooglePlayGames.Native
{
    public interface TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class GoogleApiClient { }

    public interface PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
