/*
 * Holds one leaderboard entry's UI parts. Assigning PlayerData copies its image, place, name and
 * score into them, with numbers turned to text, e.g. position 3 shows "3".
 */
using UnityEngine;
using UnityEngine.UI;

public class LeadboardObject : MonoBehaviour
{
    public Image icon;
    public Text place;
    public Text playerName;
    public Text score;
    private Score playerData;

    public Score PlayerData
    {
        get { return playerData; }
        set
        {
            playerData = value;
            SetupIcon();
        }
    }

    void SetupIcon()
    {
        icon.sprite = PlayerData.userImage;
        place.text = "" + PlayerData.position;
        playerName.text = PlayerData.playername;
        score.text = "" + PlayerData.score;
    }
}
