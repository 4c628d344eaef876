/*
 * Public handlers for UI buttons on the map, in-game and shop screens. Most of the panel openers
 * share one pattern: return early while InitScript.loadingmenu is set, play a click, activate a
 * panel held by CanvasGlobalMenu, report the screen or button to analytics, and clear
 * InitScript.mapScrolling while the panel is up. Update handles Escape on the map, Pause and
 * FreeReward check LevelManager state and network or ad readiness before acting, and the
 * online-only actions show a native alert when there is no connection.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;
using UnityEngine.SceneManagement;
using TheNextFlow.UnityPlugins;

public class GUIEvents : MonoBehaviour
{

    private static System.Action okCallback;
    private static System.Action cancelCallback;
    private static System.Action negativeCallback;

    /// <summary>
    /// Only meaningful inside Update: it is reset to false on each Escape release and then
    /// recomputed, so its initial true value is never read.
    /// </summary>
    bool isAnyMenuOpen = true;

    // Update is called once per frame
    void Update()
    {
        // GetKeyUp fires once on release, not every frame the key is held; Unity also reports the
        // Android back button as Escape.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            isAnyMenuOpen = false;
            // The loop stops at the first active child, so isAnyMenuOpen ends true if any menu is
            // open. With no children it stays false.
            foreach (Transform menu in GameObject.Find("CanvasGlobal").transform)
            {
                isAnyMenuOpen = menu.gameObject.activeSelf;
                if (menu.gameObject.activeSelf)
                {
                    break;
                }
            }
            // Escape opens the main menu only on the map and only when nothing under CanvasGlobal
            // is active; in every other state this does nothing.
            if (!isAnyMenuOpen && LevelManager.Instance.gameStatus == GameState.Map)
            {
                CanvasGlobalMenu.Instance.mainMenu.SetActive(true);
            }
        }
    }

    public void Play()
    {
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        // Throws if this object has no child named Loading, since Find returns null and the scene
        // load below is never reached.
        transform.Find("Loading").gameObject.SetActive(true);
        SceneManager.LoadScene("game");
    }

    public void Pause()
    {
        // && binds tighter than ||, so this returns when PopupstopTimer is set, or when a timed
        // level has 1.5 or less left; for example, a Limit of 1.2 on LIMIT.TIME blocks pausing.
        if(LevelManager.PopupstopTimer  ||  LevelManager.Instance.limitType == LIMIT.TIME  && LevelManager.Instance.Limit <= 1.5f)
        {
            return;
        }

        // No pause once a moves level has hit 0, or during the bomb-fail, win-animation, win or
        // game-over states.
        if ((LevelManager.Instance.limitType == LIMIT.MOVES && LevelManager.Instance.Limit <= 0) || (LevelManager.Instance.gameStatus == GameState.PreFailedBomb||  LevelManager.Instance.gameStatus == GameState.PreWinAnimations  || LevelManager.Instance.gameStatus == GameState.Win || LevelManager.Instance.gameStatus == GameState.GameOver))
        {
            return;
        }


        // Even past both guards, the pause menu opens only while Playing with no tutorial, no
        // active boost, dragging not blocked and no help shown; otherwise the tap is ignored
        // without a sound.
        if (LevelManager.Instance.gameStatus == GameState.Playing && !LevelManager.Instance.tuteEnabled && LevelManager.Instance.activatedBoost == null && !LevelManager.Instance.DragBlocked && !Help.instance.help)
        {

            CanvasGlobalMenu.Instance.menuPause.SetActive(true);

            SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        }
    }


    public void FreeReward(string menuName)
    {
        if(InitScript.loadingmenu ) {return;}
        // Unknown names keep the SpinWheel default, and "PrizeWheel" maps to the same value.
        RV_Menus menu= RV_Menus.SpinWheel;



        if (menuName == "BoostShop")
        {
         
            menu = RV_Menus.BoosterMenu;
        }
        else if (menuName == "PrizeWheel")
        {
            menu = RV_Menus.SpinWheel;
        }
        else if (menuName == "SpinTickets")
        {
            menu = RV_Menus.SpinTokens;
        }
        else if (menuName == "MapPage")
        {
            menu = RV_Menus.MapPage;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {

            // The toast and the ResetButton coroutine run only while InitScript.buttonPressed is
            // false; the coroutine runs on this object, so it stops if this object is deactivated.
            if (!InitScript.buttonPressed)
            {
                StartCoroutine(InitScript.Instance.ResetButton());
                ToastMessageScript.Instance.showToastOnUiThread(ScriptLocalization.No_Internet_Access);
            }
        }
        else if (!GoogleMediationController.Instance.RV_Menus.isrewardedAdReady())
        {
            if (!InitScript.buttonPressed)
            {
                StartCoroutine(InitScript.Instance.ResetButton());

                ToastMessageScript.Instance.showToastOnUiThread(ScriptLocalization.Ads_not_available);

                // Asks for a new video so a later tap can find one ready.
                GoogleMediationController.Instance.RV_Menus.RequestRewardBasedVideo();
            }
        }


        else


        {   
            // Every reward from this path is GetGems. menu only tells ShowRewardedAds which menu
            // it came from.
            InitScript.Instance.currentReward = RewardedAdsType.GetGems;
            InitScript.Instance.ShowRewardedAds(menu);
        }
    }

    /// <summary>
    /// Only records analytics: no click sound and no loadingmenu check.
    /// </summary>
    public void AdsButtonTrack(string menu)
    {
        GameAnalytics.ButtonTracks(menu, "Video_AdClick");
    }

    public void FBLoginMenuPlay()
    {

        GameAnalytics.ButtonTracks(CanvasGlobalMenu.Instance.menuPlay.name, "FB_LoginMenu");
    }

    public void ThemeManu()
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.themeChange.SetActive(true);

        AnalyticsU.changeScreen("Themes Menu");

        InitScript.mapScrolling = false;
    }
    public void SpotsChangeManu()
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.spotsChangeMenu.SetActive(true);

        AnalyticsU.changeScreen("Spots Change Menu");

        InitScript.mapScrolling = false;
    }

    public void OpenFacebookInfo()
    {
        if (InitScript.loadingmenu) { return; }

        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.facebookInfo.SetActive(true);
        InitScript.mapScrolling = false;
    }

    /// <summary>
    /// Same as ThemeManu but also logs the map button to GameAnalytics.
    /// </summary>
    public void ThemeManuMap()
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.themeChange.SetActive(true);

        AnalyticsU.changeScreen("Themes Menu");

        GameAnalytics.ButtonTracks("Map", "ThemeChange");
        InitScript.mapScrolling = false;
    }


    public void SpotsChangeMap()
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.spotsChangeMenu.SetActive(true);

        AnalyticsU.changeScreen("Spots Change Menu");

        GameAnalytics.ButtonTracks("Map", "SpotsChangeMenu");
        InitScript.mapScrolling = false;
    }
    /// <summary>
    /// Always opens CanvasGlobalMenu.settingsMenu.
    /// </summary>
    public void Settings(GameObject settings)
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.settingsMenu.SetActive(true);

        InitScript.mapScrolling = false;
    }

    public void GoMainMenu()
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.mainMenu.SetActive(true);
        AnalyticsU.changeScreen("Main Menu");

        GameAnalytics.ButtonTracks("Map", "MainMenu");
        InitScript.mapScrolling = false;
    }

    public void OpenLetterMap()
    {
        // The loadingmenu check lives in OpenFacebookInfo, so the analytics event below is still
        // sent when that call returned early.
        OpenFacebookInfo();

        GameAnalytics.ButtonTracks("Map", "FB_LoginMenu");
    }

    public void LifeShopMap()
    {
        if (InitScript.loadingmenu) { return; }
        // With infinite life active, the tap does nothing at all.
        if (InfiniteLifeTimer.Instance.isInfinite_Life) { return; }
        // The click plays even when lives are full and the shop then stays closed.
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        if (InitScript.lifes < InitScript.Instance.CapOfLife)
        {
            CanvasGlobalMenu.Instance.liveShop.SetActive(true);
            // Price is 2 per missing life: CapOfLife 5 with 2 lifes gives (5 - 2) * 2 = 6. Throws
            // if the Image/BuyLife/Price path is absent.
            CanvasGlobalMenu.Instance.liveShop.transform.Find("Image/BuyLife/Price").GetComponent<UnityEngine.UI.Text>().text = ((InitScript.Instance.CapOfLife - InitScript.lifes) * 2).ToString();
            AnalyticsU.changeScreen("Life Shop");

            GameAnalytics.ButtonTracks("Map", "LiveShop");
            InitScript.mapScrolling = false;
        }
    }

    public void OpenGemsMap()
    {

        if (InitScript.loadingmenu) { return; }

        // Of all the handlers, only this one checks SoundBase.Instance for null before playing the
        // click.
        if (SoundBase.Instance != null)
        {
            SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        }
        CanvasGlobalMenu.Instance.gemsShop.SetActive(true);
        AnalyticsU.changeScreen("Gems Shop");

        GameAnalytics.ButtonTracks("Map", "GemsShop");
        InitScript.mapScrolling = false;
    }

    public void OpenSpeccialPack()
    {
        if (InitScript.loadingmenu) { return; }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, () => {
                Debug.Log("OK was pressed");
            });
        }
        else
        {
            SoundBase.Instance.PlaySound(SoundBase.Instance.click);
            CanvasGlobalMenu.Instance.SpecialBonusPack.SetActive(true);
            AnalyticsU.changeScreen("Special Pack");
            // Reports the stored OpenLevel value, which is 0 when the key was never set.
            GameAnalytics.SpecialPackClicked(PlayerPrefs.GetInt("OpenLevel"));

            GameAnalytics.ButtonTracks("Map", "SpecialPack");
            InitScript.mapScrolling = false;
        }

    }

    public void SpinWheel()
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        CanvasGlobalMenu.Instance.prizeWheel.SetActive(true);

        AnalyticsU.changeScreen("Spin Wheel");

        GameAnalytics.ButtonTracks("Map", "PrizeWheel");
        InitScript.mapScrolling = false;
    }

    public void OpenDailyRewads()
    {
        if (InitScript.loadingmenu) { return; }
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        DailyRewardsInterface.Instance.OnOpenPannel();

        CanvasGlobalMenu.Instance.dailyReward.SetActive(true);
        AnalyticsU.changeScreen("Daily Reward");

        GameAnalytics.ButtonTracks("Map", "DailyReward");
        InitScript.mapScrolling = false;
    }
    /// <summary>
    /// No loadingmenu check here; when offline the alert replaces the login attempt and no
    /// analytics event is sent.
    /// </summary>
    public void FaceBookLogin()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, () =>
            {
                Debug.Log("OK was pressed");
            });
        }
        else
        {

            SocialController.Instance.LoginToFacebook();
            GameAnalytics.ButtonTracks("FaceBookMenu", "Login");
        }
    }
    /// <summary>
    /// Same offline alert as the login; the share and its analytics run only with a connection.
    /// </summary>
    public void Share()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, () =>
            {
                Debug.Log("OK was pressed");
            });
        }
        else
        {
            FacebookManager.THIS.Share();
            GameAnalytics.ButtonTracks(CanvasGlobalMenu.Instance.menuComplete.name, "Share");
        }
    }

    public void SpotsMatch3()
    {
       
        // Counts taps per promo under "CP_" plus the promo index, starting from 0 when the key is
        // absent.
        PlayerPrefs.SetInt("CP_" + InitScript.crossPromo_uniqueIndex, PlayerPrefs.GetInt("CP_" + InitScript.crossPromo_uniqueIndex, 0)+1);

        // The referrer's utm fields are percent-encoded (%3D for '=', %26 for '&'), so they stay
        // inside the single referrer parameter of the store URL.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + InitScript.crossPromo_PackageID +
                                                        "&referrer=" + "utm_source%3D" + InitScript.crossPromo_UTM_Source + "%26utm_medium%3D" + InitScript.crossPromo_UTM_Medium);
        // Runs after the counter above is updated, so CheckCrossPromo sees the new count.
        InitScript.Instance.CheckCrossPromo();
        GameAnalytics.CrossPromo(InitScript.crossPromo_PackageID);
    }
}
