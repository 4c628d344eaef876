/*
 * Checks the social features: Facebook login backed by the Parse store, friend markers, the level
 * leaderboard, score sending, sharing and Play Games achievements. The helpers write saved
 * progress, log in an account that the host's fb command supplies, and log out through the confirm
 * dialog. Rows are read straight from ParseStore. Frames and waits after commands let the
 * asynchronous logins and saves finish before the assertions.
 */
using System.Linq;
using Facebook.Unity;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SocialTests : SceneTest
{
    private void SaveProgress(int unlocked)
    {
        // Levels 1 to unlocked - 1 get score i * 100 and i % 3 + 1 stars. For unlocked 4 that
        // gives 100, 200 and 300 with 2, 3 and 1 stars, under keys such as Level.002.StarsCount.
        PlayerPrefs.SetInt("CurrentUnlockedLevel", unlocked);
        for (int i = 1; i < unlocked; i++)
        {
            PlayerPrefs.SetInt("Score" + i, i * 100);
            PlayerPrefs.SetInt(string.Format("Level.{0:000}.StarsCount", i), i % 3 + 1);
        }
    }

    private void Login(string account)
    {
        // The fb command picks the account the login will get, and the 20 frames let the login and
        // the first sync finish.
        Run("fb " + account, "call CanvasGlobal GUIEvents FaceBookLogin");
        Engine.Frames(20);
    }

    private void Logout()
    {
        // Dialog 1 confirms the question FBLogout asks, while dialog 2 would decline it.
        Run("call SocialController SocialController FBLogout", "dialog 1");
        Engine.Wait(0.3f);
        Engine.Frames(2);
    }

    private static ParseObject[] Rows(string className)
    {
        return ParseStore.Rows(className).ToArray();
    }

    [Fact]
    public void AFirstLoginSavesThePlayerAndALaterOneRestoresIt()
    {
        Start();
        SaveProgress(4);
        PlayerPrefs.SetInt("Gems", 42);
        PlayerPrefs.SetInt("Shovel", 3);
        Start();
        Login("1002 Bob");

        // The first login creates one user with the name and Facebook id. It also creates one
        // playerdata row pointing at that user, holding gems, the Shovel count as Boost_5 and the
        // unlocked level as strings, plus one levelsReward row and a score row for each of levels
        // 1 to 3.
        ParseObject user = Rows("_User").Single();
        Assert.Equal("Bob", user["displayname"]);
        Assert.Equal("1002", ((System.Collections.Generic.Dictionary<string, string>)user["profile"])["facebookId"]);
        Run("call CanvasGlobal GUIEvents Settings CanvasGlobal/SettingsMenu");
        Assert.True(Shown("CanvasGlobal/SettingsMenu/Logout"));
        Assert.Equal("ID: " + user.ObjectId, TextOf("CanvasGlobal/SettingsMenu/UserId"));
        ParseObject player = Rows("playerdata").Single();
        Assert.Equal("42", player["Gems_"]);
        Assert.Equal("3", player["Boost_5"]);
        Assert.Equal("4", player["UserLevels_"]);
        Assert.Equal(user.ObjectId, player.Get<ParseUser>("userid").ObjectId);
        Assert.Single(Rows("levelsReward"));
        Assert.Equal(new[] { 1, 2, 3 }, Rows("FBUserScore").Select(r => r.Get<int>("level")).OrderBy(l => l));
        Assert.Equal(1, PlayerPrefs.GetInt("OnfirstLogin"));
        Assert.False(Shown("CanvasGlobal/Loading"));

        // Logout resets progress to level 1. Logging in again restores it from the server without
        // adding a second playerdata row.
        Logout();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentUnlockedLevel"));
        Login("1002 Bob");
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentUnlockedLevel"));
        Assert.Equal(42, PlayerPrefs.GetInt("Gems"));
        Assert.Equal(3, PlayerPrefs.GetInt("Shovel"));
        Assert.Equal(300, PlayerPrefs.GetInt("Score3"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level.002.StarsCount"));
        Assert.Single(Rows("playerdata"));
    }

    [Fact]
    public void ManyLevelsAreSentInBatchesOfAHundredForEachAccount()
    {
        Start();
        // Ann sends 229 levels and Bob 149. Only Bob's count is checked, one row for each of his
        // levels, and both the update flag and the loading overlay must be off at the end.
        SaveProgress(230);
        Login("1001 Ann");
        Logout();
        SaveProgress(150);
        Login("1002 Bob");
        Assert.Equal(149, Rows("FBUserScore").Count(r => (string)r["fbID"] == "1002"));
        Assert.False(UserUpdatedData.levelsUpdateding);
        Assert.False(Shown("CanvasGlobal/Loading"));
    }

    [Fact]
    public void FriendsShowOnTheMapAtTheirLevel()
    {
        Start();
        SaveProgress(4);
        Login("1002 Bob");
        Logout();
        // Bob and Dee are saved at level 4 and Cy at level 1, since each logout resets progress.
        // Ann, who is friends with all three, gets two markers: one at level 4's saved height with
        // Dee's picture and one at level 1.
        PlayerPrefs.SetInt("CurrentUnlockedLevel", 4);
        Login("1004 Dee");
        Logout();
        Login("1003 Cy");
        Logout();
        PlayerPrefs.SetInt("CurrentUnlockedLevel", 4);
        Login("1001 Ann 1002:Bob 1003:Cy 1004:Dee");
        Start();
        Engine.Frames(20);

        Transform friends = Find("Map/Friends").transform;
        Assert.Equal(2, friends.childCount);
        Assert.Equal(PlayerPrefs.GetFloat("Level_Y_4"), friends.GetChild(0).localPosition.y);
        Assert.Equal("picture 1004", friends.GetChild(0).GetComponent<Image>().sprite.name);
        Assert.Equal(PlayerPrefs.GetFloat("Level_Y_1"), friends.GetChild(1).localPosition.y);
    }

    [Fact]
    public void LoginNeedsTheNetwork()
    {
        Start();
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("fb 1002 Bob", "call CanvasGlobal GUIEvents FaceBookLogin");
        Assert.False(FB.IsLoggedIn);
        Assert.Contains("Dialog: NETWORK ! | No Internet Access", Log);
        Run("dialog 1");
        Assert.False(TheNextFlow.UnityPlugins.MobileNativePopups.IsOpen);
    }

    [Fact]
    public void AFailedParseLoginLogsOutWithAnAlert()
    {
        // A start with a Facebook session that was never synced logs in to Parse from Awake.
        FB.nextAccount = new FacebookAccount { id = "1002", firstName = "Bob" };
        // The session is opened and the network cut before any scene loads, so the Parse login
        // cannot connect. The game must then close the session, log the error, show the network
        // dialog and drop the loading overlay.
        FB.LogInWithReadPermissions(null, result => { });
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Engine.Frames(5);
        Assert.False(FB.IsLoggedIn);
        Assert.Contains("ParseLogin: Erroe code ConnectionFailed", Log);
        Assert.Contains("Dialog: NETWORK !", Log);
        Assert.False(Shown("CanvasGlobal/Loading"));
    }

    [Theory]
    [InlineData("playerdata")]
    [InlineData("FBUserScore")]
    public void AServerRowThatCantBeReadEndsTheFirstLoginWithAnAlert(string className)
    {
        // A row from an older version, without the fields the game reads now.
        Start();
        // The Parse user is created directly and the row is saved with only its userid, so the
        // login that follows finds a row it cannot read.
        ParseFacebookUtils.LogInAsync("1002", "token-1002", System.DateTime.Now);
        ParseObject row = new ParseObject(className);
        row["userid"] = ParseUser.CurrentUser;
        row.SaveAsync();
        Login("1002 Bob");
        Assert.False(FB.IsLoggedIn);
        // Splitting on the dialog text gives one more piece than there are matches, so this checks
        // that the dialog opened exactly once and that the first login was not marked done.
        Assert.Equal(1, Log.Split("Dialog: NETWORK !").Length - 1);
        Assert.Equal(0, PlayerPrefs.GetInt("OnfirstLogin"));
    }

    [Fact]
    public void ACancelledLoginLeavesTheLoadingOff()
    {
        Start();
        Run("fb cancel", "call CanvasGlobal GUIEvents FaceBookLogin");
        Assert.False(FB.IsLoggedIn);
        Assert.False(Shown("CanvasGlobal/Loading"));
    }

    [Fact]
    public void LogoutAsksThenClearsProgressAndKeepsTheSettings()
    {
        Start();
        SaveProgress(3);
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("GameTheme", 5);
        Login("1002 Bob");
        // Dialog 2 declines the logout, so the session stays open and Score2 keeps the 200 that
        // SaveProgress wrote.
        Run("call SocialController SocialController FBLogout", "dialog 2");
        Engine.Wait(0.3f);
        Assert.True(FB.IsLoggedIn);
        Assert.Equal(200, PlayerPrefs.GetInt("Score2"));

        // A confirmed logout clears the Facebook and Parse sessions and the progress but keeps
        // Sound and GameTheme. It ends on the map with level 2 locked again.
        Logout();
        Assert.False(FB.IsLoggedIn);
        Assert.Null(ParseUser.CurrentUser);
        Assert.Equal(0, PlayerPrefs.GetInt("Score2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(5, PlayerPrefs.GetInt("GameTheme"));
        Assert.Equal("map", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Shown("Map/Location1/Button2/Lock"));
    }

    [Fact]
    public void AWonLevelIsSentOnceAndOnlyAHigherScoreReplacesIt()
    {
        Start();
        // A win sent while logged out writes nothing. Sends made with the network off leave the
        // parse status of both levels at 0.
        Run("call SocialController SocialController SendUserLevelDatanWin 5 800 2");
        Engine.Frames(3);
        Assert.Empty(Rows("FBUserScore"));
        Login("1002 Bob");
        Run("net off", "call SocialController SocialController SendUserLevelData 5 800 2", "call SocialController SocialController SendUserLevelDatanWin 6 800 2", "frames 3", "net on");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelParseStatus_5") + PlayerPrefs.GetInt("LevelParseStatus_6"));
        Run("call SocialController SocialController SendUserLevelDatanWin 5 800 2");
        Engine.Frames(3);
        // The status of level 5 is cleared by hand before each new win so the win is sent again. A
        // lower 700 leaves the saved 800, while 900 replaces both the score and the stars.
        PlayerPrefs.SetInt("LevelParseStatus_5", 0);
        Run("call SocialController SocialController SendUserLevelDatanWin 5 700 3");
        Engine.Frames(3);
        Assert.Equal(800, Rows("FBUserScore").Single().Get<int>("score"));
        PlayerPrefs.SetInt("LevelParseStatus_5", 0);
        Run("call SocialController SocialController SendUserLevelDatanWin 5 900 1");
        Engine.Frames(3);
        Assert.Equal(900, Rows("FBUserScore").Single().Get<int>("score"));
        Assert.Equal(1, Rows("FBUserScore").Single().Get<int>("stars"));

        // The boost and reward sends update the single playerdata and levelsReward rows, storing
        // their values as strings.
        Run("call SocialController SocialController SendUserBoostDataInGame Gems_ 77", "call SocialController SocialController SendLevelsRewardData level_Reward 1,2");
        Engine.Frames(3);
        Assert.Equal("77", Rows("playerdata").Single()["Gems_"]);
        Assert.Equal("1,2", Rows("levelsReward").Single()["level_Reward"]);
    }

    [Fact]
    public void TheLevelPopupShowsFriendsHighestFirstWithoutZeroScores()
    {
        Start();
        // Bob has 100 on level 1, Cy 0 and Ann 50. The popup lists Bob first with 100 and Ann
        // second, and Cy's third row is kept but hidden because of its zero score.
        SaveProgress(3);
        Login("1002 Bob");
        Logout();
        PlayerPrefs.SetInt("CurrentUnlockedLevel", 2);
        PlayerPrefs.SetInt("Score1", 0);
        Login("1003 Cy");
        Logout();
        SaveProgress(2);
        PlayerPrefs.SetInt("Score1", 50);
        Login("1001 Ann 1002:Bob 1003:Cy");
        Start();
        Engine.Frames(20);
        Run("call Map/Location1/Button1 LevelButton OnClick");
        Engine.Frames(3);

        Transform entries = Find("CanvasGlobal/MenuPlay/Leadboard/Container").transform;
        Assert.Equal(3, entries.childCount);
        Assert.Equal("Bob", entries.GetChild(0).Find("Name").GetComponent<Text>().text);
        Assert.Equal("100", entries.GetChild(0).Find("Score").GetComponent<Text>().text);
        Assert.Equal("2", entries.GetChild(1).Find("Place").GetComponent<Text>().text);
        Assert.Equal("Ann", entries.GetChild(1).Find("Name").GetComponent<Text>().text);
        Assert.Equal("picture 1001", entries.GetChild(1).Find("Icon").GetComponent<Image>().sprite.name);
        Assert.False(entries.GetChild(2).gameObject.activeSelf);
        Assert.True(Find("CanvasGlobal/MenuPlay/Leadboard").GetComponent<Image>().enabled);
    }

    [Fact]
    public void OfflineTheLevelPopupShowsOnlyThePlayerOnTheNewestLevel()
    {
        Start();
        SaveProgress(2);
        PlayerPrefs.SetInt("Score2", 70);
        Login("1002 Bob");
        // Offline, the popup lists only the player, as You, with the 70 saved for OpenLevel 2.
        PlayerPrefs.SetInt("OpenLevel", 2);
        Application.internetReachability = NetworkReachability.NotReachable;
        CanvasGlobalMenu.Instance.menuPlay.SetActive(true);
        Run("call CanvasGlobal/MenuPlay/Leadboard LeadboardManager ShowLeaderBoard");

        Transform entries = Find("CanvasGlobal/MenuPlay/Leadboard/Container").transform;
        Assert.Equal(1, entries.childCount);
        Assert.Equal("You", entries.GetChild(0).Find("Name").GetComponent<Text>().text);
        Assert.Equal("70", entries.GetChild(0).Find("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void LoggedOutTheLevelPopupOffersTheLogin()
    {
        Start();
        Run("call Map/Location1/Button1 LevelButton OnClick");
        // Logged out, the leaderboard offers the login button and hides its background.
        Assert.True(Shown("CanvasGlobal/MenuPlay/Leadboard/Login"));
        Assert.False(Find("CanvasGlobal/MenuPlay/Leadboard").GetComponent<Image>().enabled);
    }

    [Fact]
    public void ShareNeedsTheNetwork()
    {
        Start();
        Application.internetReachability = NetworkReachability.NotReachable;
        // Offline, share only opens the network dialog. Online, it logs a share of the game's link
        // and title.
        Run("call CanvasGlobal GUIEvents Share");
        Assert.Contains("Dialog: NETWORK !", Log);
        Assert.DoesNotContain("Facebook: share", Log);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run("call CanvasGlobal GUIEvents Share");
        Assert.Contains("Facebook: share https://example.com/connect-the-spots \"Connect the spots\"", Log);
    }

    private int Reports(string achievement)
    {
        // Counts the progress reports logged for one achievement id.
        return System.Text.RegularExpressions.Regex.Matches(Log, "achievement " + achievement + " progress").Count;
    }

    [Fact]
    public void PlayGamesSignsInByHandThenAtStartAndCatchesUpAchievements()
    {
        Start();
        // No GoogleLogin is saved, so the start does not sign in. A manual login at level 120
        // reports the 10 and 100 milestones once each but not 200, stores GoogleLogin 1, shows the
        // achievements button and greys the icon.
        Assert.True(Shown("MapUI/GooglePlay"));
        Assert.DoesNotContain("Play Games: sign-in", Log);
        PlayerPrefs.SetInt("CurrentUnlockedLevel", 120);
        Run("call TestGPGMenu TestGPGMenu Login");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(1, PlayerPrefs.GetInt("GoogleLogin"));
        Assert.True(Shown("MapUI/Achievements"));
        Assert.Equal("gpg_grey", Find("MapUI/GooglePlay").GetComponent<Image>().sprite.name);
        Assert.Equal(1, Reports("ACHIEVEMENT_ID_LEVEL_100"));
        Assert.Equal(1, Reports("ACHIEVEMENT_ID_LEVEL_10"));
        Assert.Equal(0, Reports("ACHIEVEMENT_ID_LEVEL_200"));

        Run("call TestGPGMenu TestGPGMenu ShowAchivements", "call TestGPGMenu TestGPGMenu ShowLeaderBoard");
        Assert.Contains("Play Games: achievements screen", Log);
        Assert.Contains("Play Games: leaderboard screen", Log);
        // The catch-up already reported level 50 once, so one of these two wins adds the second
        // report.
        Run("call TestGPGMenu TestGPGMenu UnlockAchivementOnWin 51", "call TestGPGMenu TestGPGMenu UnlockAchivementOnWin 50");
        Assert.Equal(2, Reports("ACHIEVEMENT_ID_LEVEL_50"));

        // Logging in while signed in asks to sign out. Dialog 1 confirms, which clears GoogleLogin
        // and restores the coloured icon.
        Run("call TestGPGMenu TestGPGMenu Login", "dialog 1");
        Assert.False(Social.localUser.authenticated);
        Assert.Equal(0, PlayerPrefs.GetInt("GoogleLogin"));
        Assert.Equal("gpg_color", Find("MapUI/GooglePlay").GetComponent<Image>().sprite.name);
    }

    [Theory]
    [InlineData(50, "10", "50")]
    [InlineData(3500, "3000", "3500")]
    public void AMilestoneIsCaughtUpOnceTheLevelIsPastIt(int unlocked, string reported, string notYet)
    {
        // A milestone is reported only once the unlocked level is above it: at 50, milestone 10 is
        // reported but 50 is not.
        Start();
        PlayerPrefs.SetInt("CurrentUnlockedLevel", unlocked);
        Run("call TestGPGMenu TestGPGMenu Login");
        Assert.Equal(1, Reports("ACHIEVEMENT_ID_LEVEL_" + reported));
        Assert.Equal(0, Reports("ACHIEVEMENT_ID_LEVEL_" + notYet));
    }

    [Fact]
    public void AFailedSignInChangesNothingAndOfflineAnAlertShows()
    {
        Start();
        // The gpg off command makes the sign-in fail, leaving the pref and the button unchanged.
        Run("gpg off", "call TestGPGMenu TestGPGMenu Login");
        Assert.Equal(0, PlayerPrefs.GetInt("GoogleLogin"));
        Assert.False(Shown("MapUI/Achievements"));
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("call TestGPGMenu TestGPGMenu ShowAchivements");
        Assert.Contains("Dialog: NETWORK !", Log);
    }

    [Fact]
    public void APlayerWhoSignedInBeforeIsSignedInAtStart()
    {
        // A GoogleLogin of 1 from an earlier sign-in makes Start sign in on its own.
        PlayerPrefs.SetInt("GoogleLogin", 1);
        Start();
        Assert.True(Social.localUser.authenticated);
        Assert.True(Shown("MapUI/Achievements"));
    }
}
