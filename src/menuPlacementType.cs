/// <summary>
/// Menu placement names with implicit values 0 to 10 in the order they are declared.
/// </summary>
public enum menuPlacementType
{
    life_shop,
    gems_shop,
    booster_shop,
    videoAd_panel,
    level_fail,
    level_win,
    spin_wheel,
    spin_token,
    ad_reward,
    level_continue,
    special_reward
}
