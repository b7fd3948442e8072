// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): no Play services here, so the player is never signed in
// and every call answers as the plugin does for a signed-out player.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; private set; }

        readonly PlayGamesClientConfiguration configuration;

        PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
            localUser = new PlayGamesLocalUser();
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(configuration); }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get; }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { NotSignedIn("LoadUsers"); callback(new IUserProfile[0]); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { NotSignedIn("ReportProgress"); callback?.Invoke(false); }
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) { NotSignedIn("IncrementAchievement"); callback?.Invoke(false); }
        public void LoadAchievements(Action<IAchievement[]> callback) { NotSignedIn("LoadAchievements"); callback(new IAchievement[0]); }
        public void ReportScore(long score, string board, Action<bool> callback) { NotSignedIn("ReportScore"); callback?.Invoke(false); }
        public void LoadFriends(ILocalUser user, Action<bool> callback) { NotSignedIn("LoadFriends"); callback?.Invoke(false); }
        public void ShowAchievementsUI() { NotSignedIn("ShowAchievementsUI"); }
        public void ShowLeaderboardUI() { NotSignedIn("ShowLeaderboardUI"); }
        public void ShowLeaderboardUI(string leaderboardId) { NotSignedIn("ShowLeaderboardUI"); }

        /// <summary>
        /// The plugin prints these messages even with debug logging off, while this stub prints
        /// them only when DebugLogEnabled is set.
        /// </summary>
        static void NotSignedIn(string call) { Log(call + " can only be called after authentication."); }

        static void Log(string message)
        {
            if (DebugLogEnabled) Debug.LogWarning(" [Play Games Plugin] " + message);
        }

        class PlayGamesLocalUser : ILocalUser
        {
            public string userName => string.Empty;
            public string id => "0";
            public IUserProfile[] friends => new IUserProfile[0];

            public void Authenticate(Action<bool> callback)
            {
                Log("Authenticate: no Play services here, the player stays signed out.");
                callback(false);
            }
        }
    }
}
