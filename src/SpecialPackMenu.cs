/*
 * Fills in and shows the special offer packs panel each time it is enabled. InitilizeData picks
 * the design for slot 3 from the remote season offer, hides every slot and writes its item counts
 * from InitScript.packsValues at the same index. ChangeData then shows at most one pack: the
 * remote slot 3 pack first, otherwise the first fixed pack that is switched on and still under its
 * purchase limit. When the store is ready, the shown slot also gets localized prices and a
 * discount percentage. Buy clicks store the pending product details on InitScript statics before
 * asking UnityInAppsIntegration to buy.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using TheNextFlow.UnityPlugins;
using DG.Tweening;

public class SpecialPackMenu : MonoBehaviour
{

    public SpecialPackRef[] packsTexts;

    /// <summary>
    /// Fallback indexes into InAppIDs and gemsProducts for the remote pack's full and cut products,
    /// used when no ID matches. Nothing resets them, so matches persist across later enables.
    /// </summary>
    int remoteInappValue = 10;
    int remoteInapCutvalue = 9;

    public bool canCloseMenu;

    public SpecialPackRef seasonPack, originalPack, designPack1;

    void OnEnable()
    {
        InitilizeData();
    }

    void InitilizeData()
    {
        seasonPack.gameObject.SetActive(false);
        originalPack.gameObject.SetActive(false);
        designPack1.gameObject.SetActive(false);
        // Only slot 3 depends on the season offer; any value other than the two named ones,
        // including empty, uses originalPack.
        if (UnityRemoteData.seasonOffer == "Christmas2019")
            packsTexts[3] = seasonPack;
        else if (UnityRemoteData.seasonOffer == "Default_2")
            packsTexts[3] = designPack1;
        else if (UnityRemoteData.seasonOffer == "Default_1" || UnityRemoteData.seasonOffer == string.Empty)
            packsTexts[3] = originalPack;
        else
            packsTexts[3] = originalPack;

        // Each slot reads packsValues at its own index, so packsValues needs at least as many
        // entries as packsTexts. Every slot starts hidden, and only ChangeData turns one back on.
        for (int i = 0; i < packsTexts.Length; i++)
        {
            if (packsTexts[i].gameObject != null)
            {
                packsTexts[i].gameObject.SetActive(false);
                packsTexts[i].Gemstxt.text = InitScript.Instance.packsValues[i].Gems.ToString();
                packsTexts[i].Life_Timetxt.text = InitScript.Instance.packsValues[i].Life_Time.ToString();
                packsTexts[i].Bombtxt.text = InitScript.Instance.packsValues[i].Bomb.ToString();
                packsTexts[i].Colorful_bombtxt.text = InitScript.Instance.packsValues[i].Colorful_bomb.ToString();
                packsTexts[i].Energytxt.text = InitScript.Instance.packsValues[i].Energy.ToString();
                packsTexts[i].Extra_movestxt.text = InitScript.Instance.packsValues[i].Extra_moves.ToString();
                packsTexts[i].Shoveltxt.text = InitScript.Instance.packsValues[i].Shovel.ToString();
                packsTexts[i].Stripstxt.text = InitScript.Instance.packsValues[i].Strips.ToString();
            }
        }
        ChangeData();
    }

    void ChangeData()
    {
        // When offline, every slot stays hidden. The branches stop at the first match, so an
        // active remote pack hides the fixed packs even if those are active too.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The remote pack's purchase count is kept in PlayerPrefs under its uniqueIndex and
            // compared with MaxCount; each fixed pack uses its own SP counter compared with
            // mypacks maxCount.
            if (UnityRemoteData.sp_active && PlayerPrefs.GetInt(InitScript.Instance.packsValues[3].uniqueIndex, 0) < InitScript.Instance.packsValues[3].MaxCount)
                ChangeDataOnRemotePacks();
            else if (UnityRemoteData.sp1_active && PlayerPrefs.GetInt("SP1_PurchaseCount", 0) < InitScript.Instance.mypacks[0].maxCount)
                ChangeDataOnPacks(0);
            else if (UnityRemoteData.sp2_active && PlayerPrefs.GetInt("SP2_PurchaseCount", 0) < InitScript.Instance.mypacks[1].maxCount)
                ChangeDataOnPacks(1);
            else if (UnityRemoteData.sp3_active && PlayerPrefs.GetInt("SP3_PurchaseCount", 0) < InitScript.Instance.mypacks[2].maxCount)
                ChangeDataOnPacks(2);
            else
                Debug.Log("Inapp not activated or somthing went wrong");
        }
        else
            Debug.Log("Inapp not activated or somthing went wrong");
    }

    /// <summary>
    /// Fixed pack value 0 to 2 uses slot value, its offer price at localPrices[value + 3] and its
    /// actual price at value + 7, so pack 0 reads indexes 3 and 7.
    /// </summary>
    void ChangeDataOnPacks(int value)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && UnityInAppsIntegration.THIS != null && UnityInAppsIntegration.THIS.IsInitialized() && UnityInAppsIntegration.localPrices.Length > 0)
        {
            packsTexts[value].gameObject.SetActive(true);
            // If the actual price string reads "$0.01", the slot is shown with the prices already
            // in the prefab.
            if (UnityInAppsIntegration.localPrices.Length > 0 && UnityInAppsIntegration.localPrices[(value + 7)] != "$0.01")
            {
                packsTexts[value].offerPrice.text = UnityInAppsIntegration.localPrices[value + 3];
                packsTexts[value].actualPrice.text = UnityInAppsIntegration.localPrices[value + 7];
                // Actual 2 and offer 5 give a ratio of 40, shown as "60%".
                double ratio = (UnityInAppsIntegration.localpriceValues[value + 7] * 100f) / UnityInAppsIntegration.localpriceValues[value + 3];
                if (value != 3)
                    packsTexts[value].offerPercentage.text = (100 - System.Math.Ceiling(ratio)).ToString() + "%";
            }
        }
        // The name is written even when the store is not ready, although the slot then stays
        // hidden.
        packsTexts[value].packName.text = InitScript.Instance.mypacks[value].packName;
    }

    void ChangeDataOnRemotePacks()
    {
        packsTexts[3].gameObject.SetActive(true);
        packsTexts[3].packName.text = InitScript.Instance.packsValues[3].PackName;

        // If an ID appears more than once, the last position wins.
        for (int i = 0; i < LevelManager.Instance.InAppIDs.Length; i++)
        {
            if (InitScript.Instance.packsValues[3].PackId_Purchase == LevelManager.Instance.InAppIDs[i])
            {
                remoteInappValue = i;
            }
            if (InitScript.Instance.packsValues[3].PackId_Cut_Purchase == LevelManager.Instance.InAppIDs[i])
            {
                remoteInapCutvalue = i;
            }
        }

        // Dollar prices from gemsProducts are shown first. They are replaced with store-localized
        // strings only when the store is ready and neither price reads "$0.01".
        packsTexts[3].offerPrice.text = "$" + LevelManager.Instance.gemsProducts[remoteInapCutvalue].price.ToString();
        packsTexts[3].actualPrice.text = "$" + LevelManager.Instance.gemsProducts[remoteInappValue].price.ToString();
        if (Application.internetReachability != NetworkReachability.NotReachable && UnityInAppsIntegration.THIS != null && UnityInAppsIntegration.THIS.IsInitialized() && UnityInAppsIntegration.localPrices.Length > 0 && UnityInAppsIntegration.localPrices[remoteInapCutvalue] != "$0.01" && UnityInAppsIntegration.localPrices[remoteInappValue] != "$0.01")
        {
            packsTexts[3].offerPrice.text = UnityInAppsIntegration.localPrices[remoteInapCutvalue];
            packsTexts[3].actualPrice.text = UnityInAppsIntegration.localPrices[remoteInappValue];
            double ratio = (UnityInAppsIntegration.localpriceValues[remoteInappValue] * 100f) / UnityInAppsIntegration.localpriceValues[remoteInapCutvalue];
            // Math.Ceiling rounds up, so actual 1 and offer 3 give 33.33, then 34, shown as "66%".
            packsTexts[3].offerPercentage.text = (100 - System.Math.Ceiling(ratio)).ToString() + "%";
        }
    }

    public void BuyButtonClick(int packID_number)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, () =>
               {
                   Debug.Log("OK was pressed");
               });
            return;
        }

        // These statics are set before the store check, so they stay set even when no purchase
        // starts. packID_number indexes gemsProducts and InAppIDs in parallel.
        InitScript.waitedPurchaseGems = LevelManager.Instance.gemsProducts[packID_number].count;
        InitScript.product = BuyProductType.GEMS;
        InitScript.purchasePriceValue = LevelManager.Instance.gemsProducts[packID_number].price;

        if (UnityInAppsIntegration.THIS == null || !UnityInAppsIntegration.THIS.IsInitialized())
        {
            return;
        }
        UnityInAppsIntegration.THIS.BuyProductID(LevelManager.Instance.InAppIDs[packID_number]);
        GameAnalytics.TrackData("InApp_" + (packID_number) + " Clicked");
        if (canCloseMenu)
            GetComponent<AnimationManager>().CloseMenu();

    }

    public void BuyButtonRemoteClick()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            MobileNativePopups.OpenAlertDialog(ScriptLocalization.NETWORK__, ScriptLocalization.No_Internet_Access, ScriptLocalization.OK, () =>
            {
                Debug.Log("OK was pressed");
            });
            return;
        }
        // Buys the product at remoteInappValue, which is the PackId_Purchase match or index 10.
        // The gems credited come from packsValues[3], not from gemsProducts.
        InitScript.purchasePriceValue = LevelManager.Instance.gemsProducts[remoteInappValue].price;
        InitScript.waitedPurchaseGems = InitScript.Instance.packsValues[3].Gems;
        InitScript.product = BuyProductType.GEMS;

        if (UnityInAppsIntegration.THIS == null || !UnityInAppsIntegration.THIS.IsInitialized())
        {
            return;
        }
        UnityInAppsIntegration.THIS.BuyProductID(LevelManager.Instance.InAppIDs[remoteInappValue]);
        GameAnalytics.TrackData("InApp_" + (remoteInappValue) + " Clicked");
        GameAnalytics.ButtonTracks(CanvasGlobalMenu.Instance.SpecialBonusPack.name, "Buy");
        if (canCloseMenu)
            GetComponent<AnimationManager>().CloseMenu();
    }
}

/// <summary>
/// Data for one pack: the counts shown in the slot texts, two product IDs matched against InAppIDs,
/// and MaxCount with uniqueIndex, the PlayerPrefs key for the purchase count.
/// </summary>
[System.Serializable]
public class SpecialPackValues
{
    public bool isActive;
    public string PackName;
    public string PackId_Purchase;
    public string PackId_Cut_Purchase;
    public int MaxCount;
    public int Gems;
    public int Life_Time;
    public int Bomb;
    public int Colorful_bomb;
    public int Energy;
    public int Extra_moves;
    public int Shovel;
    public int Strips;
    public string uniqueIndex;
}
