using UnityEngine;

/// <summary>
/// Reads a level's stars from PlayerPrefs, e.g. level 7 from "Level.007.StarsCount".
/// </summary>
public class PlayerPrefsMapProgressManager : IMapProgressManager
{
    public int LoadLevelStarsCount(int level)
    {
        return PlayerPrefs.GetInt(string.Format("Level.{0:000}.StarsCount", level), 0);
    }
}
