using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A booster button with the count the player owns, kept in PlayerPrefs under the booster's name.
/// </summary>
public class BoostIcon : MonoBehaviour
{
    public BoostType type;
    public Text countText;

    void OnEnable()
    {
        RefreshWhenLogin();
    }

    public int BoostCount()
    {
        return PlayerPrefs.GetInt("" + type);
    }

    public void EnableTutorial()
    {
        LevelManager.Instance.tuteEnabled = true;
    }

    public void DisableTutorial()
    {
        LevelManager.Instance.tuteEnabled = false;
    }

    /// <summary>
    /// Shows the count again, as a login may have brought other counts from the server.
    /// </summary>
    public void RefreshWhenLogin()
    {
        countText.text = "" + BoostCount();
    }
}
