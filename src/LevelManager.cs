using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's state and values. On the map it stays in the Map state; in a level it waits in
/// PrepareGame for the field's intro, and moves on to play once the intro has brought it to
/// PrepareBoosts.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;
    public static bool PopupstopTimer;

    public GameState gameStatus = GameState.Map;
    public LIMIT limitType;
    public float Limit;
    public Target target;
    public int star1;
    public int star2;
    public int star3;
    public int targetStars = 1;
    public int currentLevel;
    public bool tuteEnabled;
    public BoostIcon activatedBoost;
    public bool DragBlocked;
    public bool ingrdientTutGenereted;
    public int ExtraFailedMoves = 5;
    public int ExtraFailedSecs = 15;
    public GemProduct[] gemsProducts;
    public string[] InAppIDs;
    public Square[] squares;

    void Awake()
    {
        Instance = this;
        currentLevel = PlayerPrefs.GetInt("OpenLevel", 1);
    }

    void Update()
    {
        if (gameStatus == GameState.PrepareBoosts)
        {
            gameStatus = GameState.Playing;
            if (Help.instance != null)
            {
                Help.instance.InitializeTutorial();
            }
        }
    }

    /// <summary>
    /// The score of the stars the level asks for.
    /// </summary>
    public int GetScoresOfTargetStars()
    {
        return targetStars >= 3 ? star3 : targetStars == 2 ? star2 : star1;
    }

    /// <summary>
    /// Reads one tutorial step, "ITEMS|PATTERN|EXTRA": the indexes of the squares the hand goes
    /// over, the order it visits them in, and the other squares shown above the dark background.
    /// </summary>
    public void GetTutorialData(string step)
    {
        string[] parts = step.Trim().Split('|');
        Help.instance.itemObj.Clear();
        Help.instance.handPattern.Clear();
        Help.instance.extraObj.Clear();
        foreach (int index in Numbers(parts, 0))
        {
            Help.instance.itemObj.Add(squares[index]);
        }
        Help.instance.handPattern.AddRange(Numbers(parts, 1));
        foreach (int index in Numbers(parts, 2))
        {
            Help.instance.extraObj.Add(squares[index]);
        }
    }

    private static List<int> Numbers(string[] parts, int part)
    {
        List<int> numbers = new List<int>();
        if (part < parts.Length)
        {
            foreach (string number in parts[part].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                numbers.Add(int.Parse(number));
            }
        }
        return numbers;
    }
}
