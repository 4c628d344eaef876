/*
 * Drives the shops, special packs, ads, rewards and cross promotion through host commands. Store
 * prices come from the host's store command, and payments are completed by hand through
 * ProcessPurchase. Most tests flip Application.internetReachability or UnityRemoteData flags
 * between calls to check both online and offline paths.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : SceneTest
{
    private void StoreWithPrices()
    {
        // Each product id gets a store price. The gems_250 price of 2.49 differs from the 1.99 the
        // shop shows offline, which lets the tests tell store prices from catalogue ones.
        Run("store gems_100=0.99 gems_250=2.49 gems_600=0.01 pack1_offer=9.99 pack2_offer=9.99 pack3_offer=9.99 pack4_offer=12.99 pack1_full=2.99 pack2_full=3.99 pack3_full=4.99 pack4_full=3.99");
    }

    [Fact]
    public void TheLifeShopOpensBelowTheCapWithTwoGemsAMissingLife()
    {
        Start();
        Run("call CanvasGlobal GUIEvents LifeShopMap");
        Assert.False(Shown("CanvasGlobal/LiveShop"));
        // The default lives open no shop. With 2 lives the price is 6, which at two gems a missing
        // life means three missing and a cap of five.
        PlayerPrefs.SetInt("Lifes", 2);
        Start();
        Run("call CanvasGlobal GUIEvents LifeShopMap");
        Assert.True(Shown("CanvasGlobal/LiveShop"));
        Assert.Equal("6", TextOf("CanvasGlobal/LiveShop/Image/BuyLife/Price"));

        // DisableButtons swaps the buy button for the info panel, and closing the shop and opening
        // it again restores the buy button.
        Run("call CanvasGlobal/LiveShop LifeShop DisableButtons");
        Assert.False(Shown("CanvasGlobal/LiveShop/Image/BuyLife"));
        Assert.True(Shown("CanvasGlobal/LiveShop/Image/Info"));
        Run("call CanvasGlobal/LiveShop GameObject SetActive false", "call CanvasGlobal GUIEvents LifeShopMap");
        Assert.True(Shown("CanvasGlobal/LiveShop/Image/BuyLife"));
        Assert.False(Shown("CanvasGlobal/LiveShop/Image/Info"));
    }

    [Fact]
    public void TheLifeShopStaysClosedDuringInfiniteLifeAcrossALevel()
    {
        PlayerPrefs.SetInt("Lifes", 1);
        Start();
        // The infinite life is started, a level is played and the map is reloaded, and the shop
        // must still refuse to open. After 60.1 more seconds, the life given by argument 1 has run
        // out and the shop opens.
        Run("call InfiniteLifeTimer InfiniteLifeTimer OnInfiniteLife 1", "call CanvasGlobal GUIEvents Play", "frames 2", "scene map",
            "call CanvasGlobal GUIEvents LifeShopMap");
        Assert.False(Shown("CanvasGlobal/LiveShop"));
        Engine.Wait(60.1f);
        Run("call CanvasGlobal GUIEvents LifeShopMap");
        Assert.True(Shown("CanvasGlobal/LiveShop"));
    }

    [Fact]
    public void TheGemsShopShowsStorePricesOnlineAndBuyingIsNotPaid()
    {
        StoreWithPrices();
        Start();
        Run("call CanvasGlobal GUIEvents OpenGemsMap");
        Assert.Equal("100", TextOf("CanvasGlobal/GemsShop/Pack1/Count"));
        Assert.Equal("$2.49", TextOf("CanvasGlobal/GemsShop/Pack2/Price"));
        Assert.Equal("$4.99", TextOf("CanvasGlobal/GemsShop/Pack3/Price"));

        // Buying pack 1 waits for 250 gems and records 1.99 as the price, the catalogue figure
        // rather than the store's 2.49. The host store logs the purchase as not paid, so no gems
        // arrive.
        Run("call CanvasGlobal/SpecialBonusPack SpecialPackMenu BuyButtonClick 1");
        Assert.Equal(250, InitScript.waitedPurchaseGems);
        Assert.Equal(1.99f, InitScript.purchasePriceValue);
        Assert.Contains("Store: purchase of gems_250 not paid", Log);
        Assert.Equal(0, InitScript.Gems);
    }

    [Fact]
    public void OfflineTheGemsShopKeepsTheCataloguePrices()
    {
        StoreWithPrices();
        Start();
        // Going offline after Start, the shop falls back to the $1.99 catalogue price for pack 2.
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("call CanvasGlobal GUIEvents OpenGemsMap");
        Assert.Equal("$1.99", TextOf("CanvasGlobal/GemsShop/Pack2/Price"));
    }

    [Fact]
    public void APaidPurchaseGivesTheGemsCountsItAndTurnsAdsOff()
    {
        StoreWithPrices();
        Start();
        Run("call CanvasGlobal/SpecialBonusPack SpecialPackMenu BuyButtonClick 2");
        // ProcessPurchase completes the payment. The 600 gems are saved, the in-app purchase count
        // becomes 1 and ads are turned off.
        UnityInAppsIntegration.THIS.ProcessPurchase(new PurchaseEventArgs(new Product { id = "gems_600" }));
        Assert.Equal(600, PlayerPrefs.GetInt("Gems"));
        Assert.Equal(1, InitScript.otherData["InApp_PurchaseCount"]);
        Assert.Equal(1, PlayerPrefs.GetInt("DisableAds"));
    }

    [Fact]
    public void TheSpecialPackShowsTheFirstPackStillToBeHad()
    {
        StoreWithPrices();
        // With the first two packs active, the first one not yet bought is shown. Its 70% comes
        // from the offer and full prices: (9.99 - 2.99) / 9.99 is 70.07%.
        UnityRemoteData.sp1_active = true;
        UnityRemoteData.sp2_active = true;
        Start();
        Assert.True(Shown("MapUI/SpecialPack"));
        Run("call CanvasGlobal GUIEvents OpenSpeccialPack");
        Assert.True(Shown("CanvasGlobal/SpecialBonusPack/Pack1"));
        Assert.False(Shown("CanvasGlobal/SpecialBonusPack/Pack2"));
        Assert.Equal("Starter Pack", TextOf("CanvasGlobal/SpecialBonusPack/Pack1/packName"));
        Assert.Equal("300", TextOf("CanvasGlobal/SpecialBonusPack/Pack1/Gemstxt"));
        Assert.Equal("$9.99", TextOf("CanvasGlobal/SpecialBonusPack/Pack1/offerPrice"));
        Assert.Equal("$2.99", TextOf("CanvasGlobal/SpecialBonusPack/Pack1/actualPrice"));
        Assert.Equal("70%", TextOf("CanvasGlobal/SpecialBonusPack/Pack1/offerPercentage"));

        // A recorded purchase of pack 1 makes the reopened menu skip to pack 2.
        PlayerPrefs.SetInt("SP1_PurchaseCount", 1);
        Run("call CanvasGlobal/SpecialBonusPack GameObject SetActive false", "call CanvasGlobal GUIEvents OpenSpeccialPack");
        Assert.False(Shown("CanvasGlobal/SpecialBonusPack/Pack1"));
        Assert.True(Shown("CanvasGlobal/SpecialBonusPack/Pack2"));
    }

    [Fact]
    public void TheRemotePackComesFirstWithTheStorePricesOfItsIds()
    {
        StoreWithPrices();
        // With sp_active, the remote pack takes the place of pack 1 and uses the store prices of
        // the pack4 ids: (12.99 - 3.99) / 12.99 is 69.3%, shown as 69%.
        UnityRemoteData.sp_active = true;
        UnityRemoteData.sp1_active = true;
        Start();
        Run("call CanvasGlobal GUIEvents OpenSpeccialPack");
        Assert.True(Shown("CanvasGlobal/SpecialBonusPack/OriginalPack"));
        Assert.False(Shown("CanvasGlobal/SpecialBonusPack/Pack1"));
        Assert.Equal("$12.99", TextOf("CanvasGlobal/SpecialBonusPack/OriginalPack/offerPrice"));
        Assert.Equal("69%", TextOf("CanvasGlobal/SpecialBonusPack/OriginalPack/offerPercentage"));
        // The remote buy waits for 1000 gems and asks the store for pack4_full.
        Run("call CanvasGlobal/SpecialBonusPack SpecialPackMenu BuyButtonRemoteClick");
        Assert.Equal(1000, InitScript.waitedPurchaseGems);
        Assert.Contains("purchase of pack4_full not paid", Log);

        // With the purchase integration set to null, both buy paths must return without logging an
        // error.
        UnityInAppsIntegration.THIS = null;
        Run("call CanvasGlobal/SpecialBonusPack SpecialPackMenu BuyButtonRemoteClick", "call CanvasGlobal/SpecialBonusPack SpecialPackMenu BuyButtonClick 1");
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void OfflineTheSpecialPackOnlyShowsTheNoInternetDialog()
    {
        UnityRemoteData.sp1_active = true;
        Start();
        // Offline, the pack menu stays closed and only the network dialog opens. A new
        // availability check then hides the map's pack button.
        Application.internetReachability = NetworkReachability.NotReachable;
        Run("call CanvasGlobal GUIEvents OpenSpeccialPack");
        Assert.False(Shown("CanvasGlobal/SpecialBonusPack"));
        Assert.Contains("Dialog: NETWORK ! | No Internet Access | [1] OK", Log);
        Run("call InitScript InitScript CheckSpecialPackAvailability");
        Assert.False(Shown("MapUI/SpecialPack"));
    }

    [Fact]
    public void AFreeRewardNeedsTheNetworkAndAReadyAd()
    {
        RewardedAd.fills = true;
        Start();
        Application.internetReachability = NetworkReachability.NotReachable;
        // Two quick offline calls give a single toast. Online with a filled ad, a call pays 2 gems
        // and shows the gem reward popup. A call right after finds no ad ready, and after 1.1
        // seconds the next one pays 2 more.
        Run("call CanvasGlobal GUIEvents FreeReward MapPage", "call CanvasGlobal GUIEvents FreeReward MapPage");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "Toast: No Internet Access"));
        Engine.Wait(1.1f);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run("call CanvasGlobal GUIEvents FreeReward MapPage");
        Assert.Equal(2, PlayerPrefs.GetInt("Gems"));
        Assert.True(Shown("CanvasGlobal/Reward"));
        Assert.Equal("gem", Find("CanvasGlobal/Reward/Icon").GetComponent<Image>().sprite.name);
        Assert.Equal("You got 2 free gems", TextOf("CanvasGlobal/Reward/Info"));

        Run("call CanvasGlobal GUIEvents FreeReward MapPage");
        Assert.Contains("Toast: Ads not available", Log);
        Engine.Wait(1.1f);
        Run("call CanvasGlobal GUIEvents FreeReward MapPage");
        Assert.Equal(4, PlayerPrefs.GetInt("Gems"));
    }

    [Fact]
    public void MapAdButtonsAndAdButtonStyles()
    {
        // The saved counters appear on AdCounters. ActivateMapAdButton 3 swaps AdButton1 for
        // AdButton3, and 7 brings AdButton1 back.
        PlayerPrefs.SetInt("AdLoadCount", 4);
        PlayerPrefs.SetInt("VideoAdShowCount", 2);
        Start();
        Assert.False(Shown("MapUI/AdButton1"));
        Run("call CanvasGlobal CanvasGlobalMenu ActivateMapAdButton 3");
        Assert.True(Shown("MapUI/AdButton3"));
        Assert.False(Shown("MapUI/AdButton1"));
        Run("call CanvasGlobal CanvasGlobalMenu ActivateMapAdButton 7");
        Assert.True(Shown("MapUI/AdButton1"));

        // Style 9 changes nothing, so style 2 stays on the life, continue and gems buttons.
        Run("call CanvasGlobal CanvasGlobalMenu ChangeAdButtonStyle 2", "call CanvasGlobal CanvasGlobalMenu ChangeAdButtonStyle 9");
        Assert.Equal("ad_life_2", Find("CanvasGlobal/LiveShop/AdButton/Icon").GetComponent<Image>().sprite.name);
        Assert.Equal("ad_life_2", Find("CanvasGlobal/MenuContinue/AdButton/Icon").GetComponent<Image>().sprite.name);
        Assert.Equal("ad_play_2", Find("CanvasGlobal/GemsShop/AdButton/Icon").GetComponent<Image>().sprite.name);
        Assert.Equal("ad_bg_2", Find("CanvasGlobal/GemsShop/AdButton").GetComponent<Image>().sprite.name);
        Assert.Equal("L - 4 :: S - 0\nVl - 0 :: Vs - 2", TextOf("MapUI/AdCounters"));
    }

    [Fact]
    public void TheRewardBoxGivesItsRewardClosesAndIsWholeAgain()
    {
        Start();
        // The box is cut to its first reward type, worth sr_maxDiamonds gems, here 1. The two
        // clicks claim only once, the reward shows 1.6 seconds later, and 2.2 seconds after that
        // the box has closed.
        UnityRemoteData.sr_maxDiamonds = 1;
        RemoteRewardMenu box = Find("CanvasGlobal/RemoteReward").GetComponent<RemoteRewardMenu>();
        RewardsItem[] rewards = box.rewardTypes;
        box.rewardTypes = new[] { rewards[0] };
        Run("call CanvasGlobal/RemoteReward GameObject SetActive true", "call CanvasGlobal/RemoteReward RemoteRewardMenu OnRewardClick",
            "call CanvasGlobal/RemoteReward RemoteRewardMenu OnRewardClick");
        Engine.Wait(1.6f);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "SpecialRewardClaimed"));
        Assert.True(Shown("CanvasGlobal/RemoteReward/Panel/Reward"));
        Assert.Equal("+1", TextOf("CanvasGlobal/RemoteReward/Panel/Reward/Count"));
        Assert.Equal(1, PlayerPrefs.GetInt("Gems"));
        Engine.Wait(2.2f);
        Assert.False(Shown("CanvasGlobal/RemoteReward"));
        // Reopened, the box is whole again: full scale, reward hidden and idle animation. The
        // second reward type gives 30 minutes of infinite life.
        Run("call CanvasGlobal/RemoteReward GameObject SetActive true");
        Assert.Equal(Vector3.one, Find("CanvasGlobal/RemoteReward/Panel").transform.localScale);
        Assert.False(Shown("CanvasGlobal/RemoteReward/Panel/Reward"));
        Assert.Equal("idle", Find("CanvasGlobal/RemoteReward/Panel/Box").GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.tracks[0].animation);

        box.rewardTypes = new[] { rewards[1] };
        Run("call CanvasGlobal/RemoteReward RemoteRewardMenu OnRewardClick");
        Engine.Wait(1.6f);
        Assert.Equal("30 min", TextOf("CanvasGlobal/RemoteReward/Panel/Reward/Count"));
        Assert.True(InfiniteLifeTimer.Instance.isInfinite_Life);
    }

    [Fact]
    public void TheSpinWheelAndTheDailyRewardsOpenWithTheDayInARow()
    {
        Start();
        // With the day counter at 7 and a last day of yesterday, the rewards restart at Day 1.
        // Another claim on the next day in a row moves them to Day 2.
        PlayerPrefs.SetString("DailyRewardLastDay", System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("DailyRewardDay", 7);
        Run("call CanvasGlobal GUIEvents SpinWheel", "call CanvasGlobal GUIEvents OpenDailyRewads");
        Assert.True(Shown("CanvasGlobal/PrizeWheel"));
        Assert.True(Shown("CanvasGlobal/DailyReward"));
        Assert.Equal("Day 1", TextOf("CanvasGlobal/DailyReward/Day"));
        PlayerPrefs.SetString("DailyRewardLastDay", System.DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        Run("call CanvasGlobal GUIEvents OpenDailyRewads");
        Assert.Equal("Day 2", TextOf("CanvasGlobal/DailyReward/Day"));
    }

    [Fact]
    public void TheCrossPromoCountsTheClickOpensTheStoreAndChecksAgain()
    {
        Start();
        // CheckCrossPromo shows the button once the package id and UTM values are set. The id is
        // changed before the click, and the link uses the new one. The click counts in CP_0, opens
        // the store with the UTM values url-encoded into the referrer, and checks again, which
        // hides the button.
        Run("set InitScript crossPromo_PackageID com.example.spotsmatch", "set InitScript crossPromo_UTM_Source map",
            "set InitScript crossPromo_UTM_Medium button", "call InitScript InitScript CheckCrossPromo");
        Assert.True(Shown("MapUI/CrossPromo"));
        Assert.Equal("spots_match", Find("MapUI/CrossPromo").GetComponent<Image>().sprite.name);
        InitScript.crossPromo_PackageID = "com.example.other";
        Run("call CanvasGlobal GUIEvents SpotsMatch3");
        Assert.Equal(1, PlayerPrefs.GetInt("CP_0"));
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.other&referrer=utm_source%3Dmap%26utm_medium%3Dbutton", Log);
        Assert.False(Shown("MapUI/CrossPromo"));
    }

    [Fact]
    public void KochavaGetsTheSamplePurchase()
    {
        Start();
        // The demo component's sample event is logged as a purchase with a price of 0.99.
        Run("call KochavaDemo KochavaDemo SendEvent");
        Assert.Contains("Kochava: Purchase \"Gold Token\" price 0.99", Log);
    }
}
