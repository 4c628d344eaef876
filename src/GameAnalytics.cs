/*
 * Game analytics events that are only written to the Unity log: each public method passes its
 * event name and arguments to Track, which builds one line. No state is kept, so calls may come in
 * any order.
 */
using UnityEngine;

/// <summary>
/// The game's analytics events; each is written to the log, standing in for the analytics service.
/// </summary>
public static class GameAnalytics
{
    /// <summary>
    /// Joins the values with spaces after the name, so ButtonTracks("Map", "Play") logs "Analytics:
    /// ButtonTracks Map Play".
    /// </summary>
    private static void Track(string eventName, params object[] values)
    {
        Debug.Log("Analytics: " + eventName + " " + string.Join(" ", values));
    }

    public static void ButtonTracks(string menu, string button) { Track("ButtonTracks", menu, button); }
    public static void CrossPromo(string packageID) { Track("CrossPromo", packageID); }
    /// <summary>
    /// Enum arguments appear in the line by their names.
    /// </summary>
    public static void EarnVirtualCurrency(string currency, int amount, menuPlacementType placement, sourceType source) { Track("EarnVirtualCurrency", currency, amount, placement, source); }
    public static void RewardedAvailable(string placement) { Track("RewardedAvailable", placement); }
    public static void SpecialPackClicked(int level) { Track("SpecialPackClicked", level); }
    public static void SpecialRewardClaimed(string reward, int value) { Track("SpecialRewardClaimed", reward, value); }
    public static void ThemesButtonTracks(string theme) { Track("ThemesButtonTracks", theme); }
    public static void TrackData(string data) { Track("TrackData", data); }
    public static void TutorialBegin(int level) { Track("TutorialBegin", level); }
    public static void TutorialComplete(int level) { Track("TutorialComplete", level); }
}
