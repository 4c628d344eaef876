/*
 * Sets up Google Mobile Ads for the game. Awake copies the ad unit ID strings into the
 * interstitial and rewarded unit objects assigned in the inspector, and Start then initializes the
 * SDK and asks both rewarded units to load. Other scripts reach the controller through the static
 * Instance and ask whether an ad is ready by placement name. Shop, wheel and video-panel
 * placements use RV_Menus, while the level failed, complete and continue placements use RV_Level.
 * A second name lookup reports rewarded availability to GameAnalytics for the same placements.
 */
using UnityEngine;

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using GoogleMobileAds.Mediation.AppLovin;
using UnityEngine.UI;

public class GoogleMediationController : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake up; later instances still run their own Awake and Start
    /// but never replace it.
    /// </summary>
    public static GoogleMediationController Instance;
    InterstitialAd interstitial;
    RewardedAd rewardedAd;
    #region Interstitial Ads

    string ad_AppID= "## Your AppID Here ##";
    string ad_rewardVideoID = "## Video Ad ID ##";
    string ad_rewardedviode_levelID = "## Level Video Ad ID ##";

    [Header("Interstitial Ads")]
    public Interstitial_Units INT_levelComplete;
    string adID_int_levelComplete = "## Level Win AdUnitID  ##";

    public Interstitial_Units INT_levelfailed;
    string adID_int_levelFaied = "## Level Failed Ad UnitID ##";

    public Rewarded_Units RV_Menus;
    public Rewarded_Units RV_Level;

    #endregion

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        
        // Runs on every instance, not only the stored one, so each copy has its IDs before its own
        // Start requests ads.
        INT_levelfailed.ad_interstitialID = adID_int_levelFaied;
        INT_levelComplete.ad_interstitialID = adID_int_levelComplete;


        RV_Menus.ad_rewardedID = ad_rewardVideoID;
        RV_Level.ad_rewardedID = ad_rewardedviode_levelID;
    }

    public void Start()
    {
        // On iOS, the SDK pauses the app while a full-screen ad is showing.
        MobileAds.SetiOSAppPauseOnBackground(true);

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(ad_AppID);
        // Requested after initialization, when Awake has already filled both rewarded IDs.
        LoadMultipleRewardedAds();
    }

    public void LoadMultipleRewardedAds()
    {
        RV_Menus.RequestRewardBasedVideo();
        RV_Level.RequestRewardBasedVideo();
    }

    /// <summary>
    /// Maps a placement name to the rewarded unit that serves it. For example, "GemsShop" checks
    /// RV_Menus and "MenuContinue" checks RV_Level; any other name, including "Reward", returns
    /// false.
    /// </summary>
    public bool CheckMenu_Rv_Reaedy(string name)
    {
        bool ad_ready = false;
        switch (name)
        {
            case "LiveShop":
                ad_ready = RV_Menus.isrewardedAdReady();
                break;
            case "GemsShop":
                ad_ready = RV_Menus.isrewardedAdReady();
                break;
            case "BoostShop":
                ad_ready = RV_Menus.isrewardedAdReady();
                break;
            case "VideoAdPannel":
                ad_ready = RV_Menus.isrewardedAdReady();
                break;
            case "PrizeWheel":
                ad_ready = RV_Menus.isrewardedAdReady();
                break;
            case "SpinTickets":
                ad_ready = RV_Menus.isrewardedAdReady();
                break;
            case "MenuFailed":
                ad_ready = RV_Level.isrewardedAdReady();
                break;
            case "MenuComplete":
                ad_ready = RV_Level.isrewardedAdReady();
                break;
            case "MenuContinue":
                ad_ready = RV_Level.isrewardedAdReady();
                break;

            default:
                ad_ready = false;
                break;
        }
        return ad_ready;
    }

    /// <summary>
    /// Sends GameAnalytics a rewarded-available event tagged with the placement's menuPlacementType
    /// name, so "BoostShop" is sent as booster_shop. It does not check whether a unit has loaded,
    /// and ad_ready stays false in every branch.
    /// </summary>
    public bool Rv_Ready_ButtonsData(string name)
    {
        bool ad_ready = false;
        switch (name)
        {
            case "LiveShop":
                GameAnalytics.RewardedAvailable(menuPlacementType.life_shop.ToString());
                break;
            case "GemsShop":
                GameAnalytics.RewardedAvailable(menuPlacementType.gems_shop.ToString());
                break;
            case "BoostShop":
                GameAnalytics.RewardedAvailable(menuPlacementType.booster_shop.ToString());
                break;
            case "VideoAdPannel":
                GameAnalytics.RewardedAvailable(menuPlacementType.videoAd_panel.ToString());
                break;
            case "MenuFailed":
                GameAnalytics.RewardedAvailable(menuPlacementType.level_fail.ToString());
                break;
            case "MenuComplete":
                GameAnalytics.RewardedAvailable(menuPlacementType.level_win.ToString());
                break;
            case "PrizeWheel":
                GameAnalytics.RewardedAvailable(menuPlacementType.spin_wheel.ToString());
                break;
            case "SpinTickets":
                GameAnalytics.RewardedAvailable(menuPlacementType.spin_token.ToString());
                break;
            case "Reward":
                GameAnalytics.RewardedAvailable(menuPlacementType.ad_reward.ToString());
                break;
            case "MenuContinue":
                GameAnalytics.RewardedAvailable(menuPlacementType.level_continue.ToString());
                break;

            // Unknown names send no event.
            default:
                ad_ready = false;
                break;
        }
        return ad_ready;
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if (PlayerPrefs.GetInt("DisableAds") == 0)
            {
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("DisableAds") == 0)
            {
            }
        }
    }



}
