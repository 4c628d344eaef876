using System;
using System.IO;
using Facebook.Unity;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Parse;
using TheNextFlow.UnityPlugins;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// A test on the host's scenes, with the device and the services as a new install finds them, and
/// the log kept so the test can read it.
/// </summary>
public abstract class SceneTest : EngineTest, IDisposable
{
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Console.SetOut(log);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.systemLanguage = SystemLanguage.English;
        Application.version = "1.0";
        FB.LogOut();
        FB.nextAccount = null;
        ParseStore.Clear();
        MobileNativePopups.Close();
        PlayGamesPlatform.Instance.SignOut();
        PlayGamesPlatform.signInSucceeds = true;
        RewardedAd.fills = false;
        UnityPurchasing.catalogue.Clear();
        SocialController.FriendsMapData.Clear();
        SocialController.serverHits = SocialController.completedHits = 0;
        InitScript.otherData.Clear();
        InfiniteLifeTimer.Instance?.OnInfiniteLife(0);
        InitScript.buttonPressed = false;
        InitScript.crossPromo_PackageID = "";
        UnityRemoteData.sp_active = UnityRemoteData.sp1_active = UnityRemoteData.sp2_active = UnityRemoteData.sp3_active = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Log
    {
        get { return log.ToString(); }
    }

    /// <summary>
    /// Loads a scene as the player starts it, with its first frame run.
    /// </summary>
    protected void Start(string scene = "map")
    {
        Engine.LoadScene(scene);
        Engine.Frames(1);
    }

    /// <summary>
    /// Runs host commands, as a run piped into the host would.
    /// </summary>
    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    protected static GameObject Find(string path)
    {
        return Commands.Find(path);
    }

    protected static bool Shown(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static string TextOf(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }
}
