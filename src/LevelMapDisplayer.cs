using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the level map from its locations and keeps it up to date with the saved progress and
/// the friends' levels.
/// </summary>
public class LevelMapDisplayer : MonoBehaviour
{
    public static LevelMapDisplayer instance;
    public List<MapLocationInfo> mapLocations = new List<MapLocationInfo>();
    private List<MapLocation> locations = new List<MapLocation>();
    private List<GameObject> friendsOnMap = new List<GameObject>();

    void Awake()
    {
        instance = this;
        foreach (MapLocationInfo info in mapLocations.OrderBy(l => l.order))
        {
            MapLocation location = Instantiate(info.prefab);
            location.transform.SetParent(transform);
            for (int i = 0; i < info.levelCount && i < location.levelButtons.Length; i++)
            {
                location.levelButtons[i].level = info.firstLevel + i;
                location.levelButtons[i].Initialize();
            }
            locations.Add(location);
        }
        ChangeThemeOnMap();
    }

    /// <summary>
    /// Selects a level and opens its popup.
    /// </summary>
    public static void OnLevelSelected(int level)
    {
        PlayerPrefs.SetInt("OpenLevel", level);
        CanvasGlobalMenu.Instance.menuPlay.SetActive(true);
        InitScript.mapScrolling = false;
    }

    /// <summary>
    /// Shows the buttons again from PlayerPrefs, and each friend at the level position
    /// StoreTranformValues saved.
    /// </summary>
    public void UpdateMap()
    {
        foreach (MapLocation location in locations)
        {
            foreach (LevelButton button in location.levelButtons)
            {
                button.star1.SetActive(false);
                button.star2.SetActive(false);
                button.star3.SetActive(false);
                button.lockImage.SetActive(false);
                button.Initialize();
            }
        }
        foreach (GameObject friend in friendsOnMap)
        {
            Destroy(friend);
        }
        friendsOnMap.Clear();
        foreach (FriendsOnMap friend in SocialController.FriendsMapData.Values)
        {
            GameObject avatar = Instantiate(SocialController.Instance.friendAvatar_);
            avatar.transform.SetParent(SocialController.Instance.mapFriendsParent.transform);
            avatar.transform.localPosition = new Vector3(PlayerPrefs.GetFloat("Level_X_" + friend.level), PlayerPrefs.GetFloat("Level_Y_" + friend.level));
            avatar.GetComponent<FriendAvatar>().fId = friend.fbID;
            avatar.GetComponent<FriendAvatar>().image.sprite = friend.userImage;
            friendsOnMap.Add(avatar);
        }
    }

    /// <summary>
    /// Shows each location's art for the saved theme.
    /// </summary>
    public void ChangeThemeOnMap()
    {
        int theme = PlayerPrefs.GetInt("GameTheme") - 1;
        foreach (MapLocation location in locations)
        {
            // A theme number the map has no art for leaves the art as it is, as in SelectObjects.
            for (int i = 0; theme >= 0 && theme < location.themeArt.Length && i < location.themeArt.Length; i++)
            {
                location.themeArt[i].SetActive(i == theme);
            }
        }
    }
}
