/// <summary>
/// A single-member enum, so its only value, 0, is also its default.
/// </summary>
public enum RewardedAdsType
{
    GetGems
}
