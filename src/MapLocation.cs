using UnityEngine;

/// <summary>
/// A stretch of the level map: its level buttons, in order, and its art for each theme (the saved
/// theme number less one).
/// </summary>
public class MapLocation : MonoBehaviour
{
    public LevelButton[] levelButtons;
    public GameObject[] themeArt;
}
