// Stand-in for the Google Play Games plug-in (a sign-in service): a social platform whose sign-in
// answers as the host's `gpg on|off` says; reported achievements and opened screens are logged.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        /// <summary>
        /// Whether the next sign-in succeeds.
        /// </summary>
        public static bool signInSucceeds = true;
        private static PlayGamesPlatform instance;
        private bool signedIn;

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        /// <summary>
        /// The platform is made once; later calls keep it, and its sign-in, as they are.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = instance ?? new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated
        {
            get { return signedIn; }
        }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = signInSucceeds && Application.internetReachability != NetworkReachability.NotReachable;
            Debug.Log("Play Games: sign-in " + (signedIn ? "succeeded" : "failed"));
            callback(signedIn);
        }

        public void SignOut()
        {
            signedIn = false;
            Debug.Log("Play Games: signed out");
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Play Games: achievement " + achievementID + " progress " + progress);
            callback(signedIn);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games: achievements screen");
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games: leaderboard screen");
        }
    }
}
