using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's data (gems, lifes, tickets, level) kept in PlayerPrefs, and the shared state of
/// the map's menus.
/// </summary>
public class InitScript : MonoBehaviour
{
    public static InitScript Instance;

    public static int Gems;
    public static int lifes;
    public static int Tickets;
    public static int userLevel;

    public static bool mapScrolling = true;
    public static bool buttonPressed;
    public static Transform canvasGlobal;
    public static Dictionary<string, object> otherData = new Dictionary<string, object>();

    public static int waitedPurchaseGems;
    public static BuyProductType product;
    public static float purchasePriceValue;

    public static string crossPromo_PackageID = "";
    public static string crossPromo_UTM_Source = "";
    public static string crossPromo_UTM_Medium = "";
    public static int crossPromo_uniqueIndex;

    public int CapOfLife = 5;
    public int totalLevelsNum = 2500;
    public string levelRewards = "";
    public SpecialPackValues[] packsValues;
    public SpecialPack[] mypacks;
    public CrossPromoIcons[] crossPromoIcons;
    public RewardedAdsType currentReward;
    public bool isInappPurchased;

    /// <summary>
    /// True while the loading overlay shows, so the menu buttons wait for it.
    /// </summary>
    public static bool loadingmenu
    {
        get { return CanvasGlobalMenu.Instance != null && CanvasGlobalMenu.Instance.loading.activeSelf; }
    }

    void Awake()
    {
        Instance = this;
        canvasGlobal = GameObject.Find("CanvasGlobal").transform;
        if (!PlayerPrefs.HasKey("Lifes"))
        {
            DataReset();
        }
        Gems = PlayerPrefs.GetInt("Gems");
        lifes = PlayerPrefs.GetInt("Lifes");
        Tickets = PlayerPrefs.GetInt("Tickets");
        userLevel = PlayerPrefs.GetInt("CurrentUnlockedLevel", 1);
        levelRewards = PlayerPrefs.GetString("LevelRewards", levelRewards);
    }

    void Start()
    {
        CheckSpecialPackAvailability();
        CheckCrossPromo();
    }

    /// <summary>
    /// Back to a new player's data: no progress, full lifes, and level 1 open.
    /// </summary>
    public void DataReset()
    {
        for (int i = 1; i <= totalLevelsNum; i++)
        {
            PlayerPrefs.DeleteKey("Score" + i);
            PlayerPrefs.DeleteKey(string.Format("Level.{0:000}.StarsCount", i));
            PlayerPrefs.DeleteKey("LevelParseStatus_" + i);
        }
        foreach (BoostType boost in System.Enum.GetValues(typeof(BoostType)))
        {
            PlayerPrefs.DeleteKey("" + boost);
        }
        otherData.Clear();
        Gems = 0;
        lifes = CapOfLife;
        Tickets = 0;
        userLevel = 1;
        PlayerPrefs.SetInt("Gems", Gems);
        PlayerPrefs.SetInt("Lifes", lifes);
        PlayerPrefs.SetInt("Tickets", Tickets);
        PlayerPrefs.SetInt("CurrentUnlockedLevel", userLevel);
        PlayerPrefs.SetInt("Score0", 1);
        PlayerPrefs.Save();
    }

    public void AddGems(int count)
    {
        Gems += count;
        PlayerPrefs.SetInt("Gems", Gems);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Holds buttonPressed for a moment, so repeated taps are ignored.
    /// </summary>
    public IEnumerator ResetButton()
    {
        buttonPressed = true;
        yield return new WaitForSeconds(1f);
        buttonPressed = false;
    }

    /// <summary>
    /// The same rule as SpecialPackMenu.ChangeData: the button shows while a pack can be had.
    /// </summary>
    public void CheckSpecialPackAvailability()
    {
        bool available = Application.internetReachability != NetworkReachability.NotReachable &&
            ((UnityRemoteData.sp_active && PlayerPrefs.GetInt(packsValues[3].uniqueIndex, 0) < packsValues[3].MaxCount) ||
             (UnityRemoteData.sp1_active && PlayerPrefs.GetInt("SP1_PurchaseCount", 0) < mypacks[0].maxCount) ||
             (UnityRemoteData.sp2_active && PlayerPrefs.GetInt("SP2_PurchaseCount", 0) < mypacks[1].maxCount) ||
             (UnityRemoteData.sp3_active && PlayerPrefs.GetInt("SP3_PurchaseCount", 0) < mypacks[2].maxCount));
        CanvasGlobalMenu.Instance.specialpackButton.SetActive(available);
    }

    /// <summary>
    /// Shows the cross-promo button with the icon of crossPromo_PackageID, or hides it when no
    /// icon matches.
    /// </summary>
    public void CheckCrossPromo()
    {
        CanvasGlobalMenu.Instance.crossPromoButton.SetActive(false);
        foreach (CrossPromoIcons promo in crossPromoIcons)
        {
            if (promo.packName == crossPromo_PackageID)
            {
                CanvasGlobalMenu.Instance.crosspromo_Icon.sprite = promo.icon;
                CanvasGlobalMenu.Instance.crossPromoButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the menus' rewarded ad; once it is watched, currentReward is given.
    /// </summary>
    public void ShowRewardedAds(RV_Menus menu)
    {
        GoogleMediationController.Instance.RV_Menus.ShowRewardedAd(() =>
        {
            if (currentReward == RewardedAdsType.GetGems)
            {
                AddGems(2);
                CanvasGlobalMenu.Instance.reward.SetActive(true);
                CanvasGlobalMenu.Instance.reward.GetComponent<RewardIcon>().SetIconSprite(0);
                GameAnalytics.EarnVirtualCurrency(currencyType.gems.ToString(), 2, menuPlacementType.ad_reward, sourceType.free);
            }
        });
    }

    /// <summary>
    /// Takes the level rewards restored from the server into the saved data.
    /// </summary>
    public void GetLevelRewardsFromParse(int levels)
    {
        PlayerPrefs.SetString("LevelRewards", levelRewards);
    }
}
