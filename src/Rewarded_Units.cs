using GoogleMobileAds.Api;

/// <summary>
/// A rewarded ad placement: its unit id and the ad loaded for it.
/// </summary>
[System.Serializable]
public class Rewarded_Units
{
    public string ad_rewardedID;
    private RewardedAd rewardedAd;

    public void RequestRewardBasedVideo()
    {
        rewardedAd = new RewardedAd(ad_rewardedID);
        rewardedAd.LoadAd(new AdRequest.Builder().Build());
    }

    public bool isrewardedAdReady()
    {
        return rewardedAd != null && rewardedAd.IsLoaded();
    }

    /// <summary>
    /// Shows the loaded ad; onReward runs once the player has earned its reward.
    /// </summary>
    public void ShowRewardedAd(System.Action onReward)
    {
        if (!isrewardedAdReady())
        {
            return;
        }
        rewardedAd.OnUserEarnedReward += (sender, reward) => onReward();
        rewardedAd.Show();
    }
}
