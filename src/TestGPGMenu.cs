/*
 * Connects the game to Google Play Games sign-in, achievements and leaderboards, and keeps a
 * sign-in button icon and an achievements button in step with the sign-in state. Awake sets up and
 * activates the Play Games platform, so every later Social call goes to it. Start signs in
 * silently when a saved flag says the player signed in before. Login, ShowAchivements and
 * ShowLeaderBoard check for a network first, then either act on the signed-in user or start a
 * sign-in. Each successful sign-in calls UnlockOnStart, which reports every level milestone the
 * saved progress has passed. UnlockAchivementOnWin reports a single milestone at the moment a
 * level is won.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Facebook.Unity;
using UnityEngine.UI;
using I2.Loc;
using TheNextFlow.UnityPlugins;

/// <summary>
/// Lives on a scene object, and DontDestroyOnLoad keeps that object across scene loads. The button
/// and sprite fields are set in the Inspector, and Awake dereferences both buttons at once.
/// </summary>
public class TestGPGMenu : MonoBehaviour {
    /// <summary>
    /// Only the first instance to run Awake is stored here. Later instances still run the rest of
    /// Awake but leave this reference unchanged.
    /// </summary>
    public static TestGPGMenu Instance = null;

    /// <summary>
    /// Stays hidden from Awake until a sign-in succeeds; this code never hides it again, even after
    /// sign-out.
    /// </summary>
    public GameObject AchiveButton;
    public GameObject LoginButton;

    /// <summary>
    /// Shows the sign-in state: it gets the grey sprite after a successful sign-in and the
    /// colorImage sprite after sign-out or a failed silent sign-in.
    /// </summary>
    public Image icon;
    public Sprite colorImage;
    public Sprite grey;
    /// <summary>
    /// Runs before Start, so the platform is active before Start tries a silent sign-in.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Both buttons start hidden. Start shows the login button again, and the achievements
        // button appears only after authentication succeeds.
        AchiveButton.SetActive(false);
        LoginButton.SetActive(false);
        // A default configuration with no extra options is built and passed to InitializeInstance
        // before Activate is called. Activate makes PlayGamesPlatform the Social.Active
        // implementation, which is what lets Login cast Social.Active to PlayGamesPlatform.
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate the Google Play Games platform

        PlayGamesPlatform.Activate();
        // Keeps this object, and with it the Instance reference and the button and sprite
        // references, alive across scene changes.
        DontDestroyOnLoad(this.gameObject);

    }
    /// <summary>
    /// Tries a silent sign-in only for players who signed in before. Everyone else must press the
    /// login button, which calls Login.
    /// </summary>
    private void Start()
    {
        // Shown in every case, including when the method returns early below for lack of a
        // network.
        LoginButton.SetActive(true);
        // PlayerPrefs.GetInt returns 0 when the key is missing, so on a fresh install no sign-in
        // is tried. Login and the two show methods store 1 here after a successful sign-in, and
        // signing out through Login stores 0.
        if (PlayerPrefs.GetInt("GoogleLogin") != 0)
        {
            // With no network, Start returns without a dialog and leaves the icon sprite as it is
            // set in the scene.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
           // Authenticate completes asynchronously, so the buttons and icon change only when the
           // callback runs, which may be well after Start returns.
           Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    AchiveButton.SetActive(true);
                    // The sprite is set before UnlockOnStart runs. UnlockOnStart only reads the
                    // saved level, so the order of these two lines does not matter.
                    icon.sprite = grey;
                    UnlockOnStart();
                }
                else
                {
                    // A failed silent sign-in leaves the GoogleLogin flag set, so Start will try
                    // again on the next launch.
                    icon.sprite = colorImage;
                }
            });
        }
    }
    /// <summary>
    /// Works as a sign-in and sign-out toggle: with no network it shows an alert, when signed in it
    /// asks before signing out, and otherwise it starts a sign-in.
    /// </summary>
    public void Login()
    {
        // The same offline check and localized alert appear in ShowAchivements and
        // ShowLeaderBoard, and all three return before touching Social.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            
            // The OK callback only logs, so the dialog has no effect on state.
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access,ScriptLocalization.OK, () =>
            {
                Debug.Log("OK was pressed");

            });

            return;
        }
        // Because Social.localUser.authenticated decides the branch, a second tap while a sign-in
        // is still pending starts another Authenticate call.
        if(Social.localUser.authenticated)
        {
            // OpenAlertDialog takes one callback per button. The first callback runs on Sign Out
            // and the second on Cancel; Cancel leaves everything as it is.
            MobileNativePopups.OpenAlertDialog("Google Play Games", "Are you sure!..Want to logout from google play games", "Sign Out", "Cancel", () => {
                //On Button 1 Click
                icon.sprite = colorImage;
                ((PlayGamesPlatform)Social.Active).SignOut();
                // Storing 0 stops Start from signing in silently on the next launch, until a later
                // sign-in stores 1 again.
                PlayerPrefs.SetInt("GoogleLogin", 0);
                GameAnalytics.ButtonTracks("GooglePlay", "Logout");
            }, () => {
                //On Button 2 Click
            });
        }
        
        else
        {
            // A failed sign-in here changes nothing: the icon keeps its sprite and the flag keeps
            // its value.
            Social.localUser.Authenticate((bool success) => {
                if (success)
                {
                    AchiveButton.SetActive(true);
                    UnlockOnStart();
                    icon.sprite = grey;
                    // From here on, Start will try a silent sign-in on each launch.
                    PlayerPrefs.SetInt("GoogleLogin", 1);
                    GameAnalytics.ButtonTracks("GooglePlay", "Login");
                }

            });
        }
    }

    /// <summary>
    /// When signed in, it opens the platform achievements screen. Otherwise it only signs in, and
    /// this call does not open the screen; a second call after the sign-in succeeds does.
    /// </summary>
    public void ShowAchivements()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__,ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, () =>
            {
                Debug.Log("OK was pressed");

            });

            return;
        }
        // Social.ShowAchievementsUI goes to PlayGamesPlatform because Awake activated it.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            // The success branch matches the one in Login, apart from the analytics label, so all
            // three entry points leave the same state after a sign-in.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    AchiveButton.SetActive(true);
                    UnlockOnStart();
                    icon.sprite = grey;
                    PlayerPrefs.SetInt("GoogleLogin", 1);
                    // Records the sign-in under the label "Achievement" so it can be told apart
                    // from the "Login" label used by Login.
                    GameAnalytics.ButtonTracks("GooglePlay", "Achievement");
                }
            });
        }
    }
    /// <summary>
    /// Has the same shape as ShowAchivements but opens the leaderboard screen. A sign-in started
    /// here records no analytics event.
    /// </summary>
    public void ShowLeaderBoard()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, () =>
            {
                Debug.Log("OK was pressed");

            });

            return;
        }
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            // On success it enables the achievements button, syncs milestones and stores the flag;
            // it does not open the leaderboard in this call.
            Social.localUser.Authenticate((bool success) =>
           {
               if (success)
               {
                   AchiveButton.SetActive(true);
                   UnlockOnStart();
                   icon.sprite = grey;
                   PlayerPrefs.SetInt("GoogleLogin", 1);

               }
           });
        }
    }
    /// <summary>
    /// Reports one milestone when the given level number equals a milestone exactly. For example,
    /// 50 reports the level-50 ID and 51 matches no case and reports nothing. Wins while signed out
    /// are not queued; they are covered only when UnlockOnStart runs after a later sign-in.
    /// </summary>
    public void UnlockAchivementOnWin(int levelnum)
    {
        // No sign-in is started here, so the method does nothing while signed out.
        if (Social.localUser.authenticated)
        {


            // There is no default case, so any level that is not in this list of 19 milestones
            // falls through with no report.
            switch (levelnum)
            {

                case 10:
                    {
                        // A progress of 100 marks the achievement as fully complete. The empty
                        // callback discards the result, so a failed report is neither retried nor
                        // logged.
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                    }
                    break;
                case 50:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                    }
                    break;
                case 100:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                    }
                    break;
                case 200:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                    }
                    break;
                case 300:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                    }
                    break;
                case 350:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                    }
                    break;
                case 400:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                    }
                    break;
                case 450:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                    }
                    break;
                case 500:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                    }
                    break;
                case 600:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                    }
                    break;
                case 700:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                    }
                    break;
                case 800:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                    }
                    break;
                case 900:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
                    }
                    break;
                case 1000:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1000", 100, (bool success) => { });
                    }
                    break;
                case 1500:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1500", 100, (bool success) => { });
                    }
                    break;
                case 2000:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2000", 100, (bool success) => { });
                    }
                    break;
                case 2500:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2500", 100, (bool success) => { });
                    }
                    break;
                case 3000:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_3000", 100, (bool success) => { });
                    }
                    break;
                // The highest milestone. UnlockOnStart has to list the same 19 ID strings so that
                // players who were offline when they won can still catch up.
                case 3500:
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_3500", 100, (bool success) => { });
                    }
                    break;



            }
        }
    }


    /// <summary>
    /// Brings the achievements in line with saved progress by reporting every milestone below the
    /// saved level. It runs after each successful sign-in in Start, Login, ShowAchivements and
    /// ShowLeaderBoard. Reporting an achievement that is already complete again just repeats the
    /// completed state, so repeated calls are harmless.
    /// </summary>
    public void UnlockOnStart()
    {
        // All four callers call this only from a successful Authenticate callback, so this check
        // normally passes; it guards direct calls made while signed out.
        if (Social.localUser.authenticated)
        {
            // The key is read but never written in this class. If it is missing, GetInt returns 0,
            // which matches no branch, so nothing is reported.
            int levelnum = PlayerPrefs.GetInt("CurrentUnlockedLevel");
            // A milestone is due once the level is past it, so each range is exclusive at its
            // lower end and inclusive at its upper end; they must stay in ascending order. A new
            // milestone needs a new range here and a new case in UnlockAchivementOnWin, with the
            // same ID string in both.
            if (levelnum > 10 && levelnum <= 50)
            {
                // Example: a saved level of 30 falls in (10, 50] and reports only the level-10
                // milestone. A saved level of exactly 10 matches no branch, so level 10 on its own
                // is reported only by UnlockAchivementOnWin.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
            }
            else if (levelnum > 50 && levelnum <= 100)
            {
                // Each range repeats every ID of the ranges below it, so one call catches up on
                // all earlier milestones even if none were reported before.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
            }
            else if (levelnum > 100 && levelnum <= 200)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                // Example: a saved level of 120 falls in (100, 200] and reports the 10, 50 and 100
                // milestones, which is three calls.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
            }
            else if (levelnum > 200 && levelnum <= 300)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                // Example: a saved level of exactly 300 falls in this branch and reports up to
                // 200. The 300 milestone needs a level of at least 301 here, or a win at level 300
                // through UnlockAchivementOnWin.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
            }
            else if (levelnum > 300 && levelnum <= 350)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
            }
            else if (levelnum > 350 && levelnum <= 400)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                // Milestones 350, 400 and 450 are 50 levels apart, so these ranges are narrower
                // than the 100-level ranges above 500.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
            }
            else if (levelnum > 400 && levelnum <= 450)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
            }
            else if (levelnum > 450 && levelnum <= 500)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
            }
            else if (levelnum > 500 && levelnum <= 600)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
            }
            else if (levelnum > 600 && levelnum <= 700)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                // The 600 milestone enters the list only once the saved level passes 600.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
            }
            else if (levelnum > 700 && levelnum <= 800)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
            }
            else if (levelnum > 800 && levelnum <= 900)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
            }
            else if (levelnum > 900 && levelnum <= 1000)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
            }
            else if (levelnum > 1000 && levelnum <= 1500)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
                // Above 1000 the milestones are 500 levels apart, so the catch-up list grows by
                // one ID every 500 levels.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1000", 100, (bool success) => { });
            }
            else if (levelnum > 1500 && levelnum <= 2000)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1000", 100, (bool success) => { });
                // Example: a saved level of 1600 falls in (1500, 2000] and reports 15 milestones,
                // from 10 up to 1500.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1500", 100, (bool success) => { });
            }
            else if (levelnum > 2000 && levelnum <= 2500)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2000", 100, (bool success) => { });
            }
            else if (levelnum > 2500 && levelnum <= 3000)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2500", 100, (bool success) => { });
            }
            else if (levelnum > 3000 && levelnum <= 3500)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2500", 100, (bool success) => { });
                // Example: a saved level of exactly 3500 falls in this branch and reports 18
                // milestones up to 3000; the 3500 milestone needs the open range below.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_3000", 100, (bool success) => { });
            }
            else if (levelnum > 3500)
            {
                // The only open-ended range, so every saved level above 3500 reports all 19
                // milestones. A milestone added above 3500 would need this bound raised and a new
                // top range added.
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_10", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_50", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_100", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_200", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_300", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_350", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_400", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_450", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_600", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_700", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_800", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_900", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_1500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_2500", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_3000", 100, (bool success) => { });
                Social.ReportProgress("ACHIEVEMENT_ID_LEVEL_3500", 100, (bool success) => { });
            }

        }
    }
}
