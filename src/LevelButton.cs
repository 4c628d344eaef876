/*
 * Shows one map level as a clickable button. Initialize fills in the level number, the earned
 * stars and the lock from saved progress, and a click opens the level only when it is unlocked.
 * Pressing shrinks the button by ClickScale, and release or disable restores the scale saved by
 * Initialize, so Initialize must run before any press.
 */
using UnityEngine;

public class LevelButton : IMapButton
{
    [HideInInspector]
    public int level;
    
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public GameObject lockImage;

    public TextMesh levelNumber;
    
    public float OverScale = 1.05f;
    public float ClickScale = 0.95f;
    
    private Vector3 _originalScale;
    private bool _isScaled;

    public void Initialize()
    {
        _originalScale = transform.localScale;
        levelNumber.text = level.ToString();

        // Numbers of four or more digits get a smaller character size.
        if(level >= 1000)
        {
            levelNumber.characterSize = 0.08f;
        }

        // A count outside 1 to 3, such as 0, shows no stars. Stars are only switched on here,
        // never off.
        switch(_mapProgressManager.LoadLevelStarsCount(level))
        {
            case 1:
                star1.SetActive(true);
                break;
            case 2:
                star1.SetActive(true);
                star2.SetActive(true);
                break;
            case 3:
                star1.SetActive(true);
                star2.SetActive(true);
                star3.SetActive(true);
                break;

        }

        if (IsLocked(level))
        {
            lockImage.SetActive(true);
        }
    }
    
    /// <summary>
    /// One progress store is shared by all buttons and the static checks.
    /// </summary>
    private static IMapProgressManager _mapProgressManager = new PlayerPrefsMapProgressManager();
    
	internal static bool IsLocked(int level)
	{
		// Level 1 is never locked. Level 5 stays locked while level 4 has 0 stars.
		return level > 1 && _mapProgressManager.LoadLevelStarsCount(level - 1) == 0;
	}

	internal static bool IsItCurrentLevel(int level)
	{
        return level == PlayerPrefs.GetInt("CurrentUnlockedLevel", 1);
	}

    public override void OnClick()
    {
        if (!IsLocked(level))
        {
            LevelMapDisplayer.OnLevelSelected(level);
        }
    }

    void OnMouseDown()
    {
        Scale(ClickScale);
    }

    private void Scale(float scaleValue)
    {
        transform.localScale = _originalScale * scaleValue;
        _isScaled = true;
    }

    void OnDisable()
    {
        ResetScale();
    }

    void OnMouseUpAsButton()
    {
        ResetScale();
    }

    private void ResetScale()
    {
        // Skips the reset when the button was never pressed.
        if (_isScaled)
        {
            transform.localScale = _originalScale;
        }
    }


}
