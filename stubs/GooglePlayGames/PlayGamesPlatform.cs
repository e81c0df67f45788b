// Stands in for Google Play Games (GooglePlayGames.PlayGamesPlatform): a plain local sign-in, leaderboard and achievement record.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) instance = new PlayGamesPlatform();
                return instance;
            }
        }

        internal static void ResetStandIn()
        {
            instance = null;
        }

        public readonly PlayGamesLocalUser localUser = new PlayGamesLocalUser();

        /// <summary>Host side: how many times the leaderboard was shown.</summary>
        public int LeaderboardShownCount { get; private set; }

        /// <summary>Host side: the latest steps set per achievement id.</summary>
        public readonly Dictionary<string, int> AchievementSteps = new Dictionary<string, int>();

        /// <summary>This stand-in has no player image.</summary>
        public string GetUserImageUrl()
        {
            return null;
        }

        public void ShowLeaderboardUI()
        {
            LeaderboardShownCount++;
            Debug.Log("PlayGames: leaderboard shown");
        }

        public void SetStepsAtLeast(string achievementID, int steps, Action<bool> callback)
        {
            AchievementSteps[achievementID] = steps;
            if (callback != null) callback(true);
        }
    }

    public class PlayGamesLocalUser
    {
        /// <summary>The local player's name; the host may set it.</summary>
        public string userName = "Player";

        public bool authenticated { get; private set; }

        /// <summary>Signs in at once and calls back true.</summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null) callback(true);
        }
    }
}
