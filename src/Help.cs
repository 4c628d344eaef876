/*
 * Runs the per-level tutorials. InitializeTutorial picks the comma-separated step data and the
 * localization terms for the current level. Show then runs ShowTutorial after a delay, which
 * restores the sorting orders of the last highlight, hides the overlay and branches on level and
 * step. Step 0 opens a popup animation, and later steps highlight either a gameplay move or a
 * booster; once the steps run out, completion is reported. Each helper advances step, so the next
 * Show call moves on. TextTyper reaches this class through the static instance to set
 * textTypeFinish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// Serializable so a list of these can be edited in the Inspector; info holds one localization term
/// per gameplay or booster step, read at index gamePlayTutStep.
/// </summary>
[System.Serializable]
public class TutorialInfo
{
    public string[] info;
}

public class Help : MonoBehaviour
{
    public Transform parentObj;
    public GameObject blackBackground;
    public GameObject hand;
    public GameObject blackBoosterBackground;
    public GameObject handBooster;

    /// <summary>
    /// Set in Awake, so the last Help to wake is the one other scripts reach.
    /// </summary>
    public static Help instance = null;

    [Header("Variables")]
    public int step;
    /// <summary>
    /// Index into tutStr and tutInfo.info. Only gameplay and booster steps advance it, so on level
    /// 2 steps 1 and 2 read entries 0 and 1.
    /// </summary>
    int gamePlayTutStep;
    public GameObject current;
    /// <summary>
    /// Order given to highlighted blocks so they draw above the black background; ingredient
    /// sprites get this plus 3, which is 23 by default.
    /// </summary>
    public int itemSortOrder = 20;

    [Header("Check")]
    public bool help;
    public bool helpBooster;
    /// <summary>
    /// Set by Show and cleared 0.1 s later by ResetClicking, so a second Show inside that window is
    /// dropped.
    /// </summary>
    bool clicking;
    public bool textTypeFinish;


    //text asset
    public TextAsset tutTextConnect3;
    public TextAsset tutText6toPower;
    public TextAsset tutText2PowerwithItems;
    public TextAsset tutTextBlocks;
    public TextAsset tutTextCage;
    public TextAsset tutTextItems;
    public TextAsset tutTextBombs;
    public TextAsset tutTextCollect;
    public TextAsset tutTextSolidBlocks;
    public TextAsset tutTextVirus;
    public TextAsset tutTextShovel;
    public TextAsset tutTextbombPower;
    public TextAsset tutTextEnergy;
    /// <summary>
    /// Entries of the level's text asset split on commas with empty entries removed, e.g. "a,,b"
    /// gives two entries; each one is passed to LevelManager.GetTutorialData.
    /// </summary>
    string[] tutStr;

    /// <summary>
    /// Squares whose positions GetItemsPositions turns into hand targets; cleared by every Hide.
    /// </summary>
    public List<Square> itemObj;
    /// <summary>
    /// Squares whose blocks or ingredient sprites are raised while a step is shown and lowered
    /// again at the start of the next ShowTutorial.
    /// </summary>
    public List<Square> extraObj;
    public Square stripObj;


    public GameObject[] boosters;
    public UnityEngine.UI.Text tutorialDescription;

    TutorialInfo tutInfo;
    public List<TutorialInfo> tutorialInfo; //used for tutorial info

    public AnimationNames presentAnimation;
    /// <summary>
    /// For each itemObj entry, the slot its position takes in the array built by GetItemsPositions.
    /// </summary>
    public List<int> handPattern;
    public GameObject prefab;

    void Awake()
    {
        instance = this;
    }

    public void InitializeTutorial()
    {
        step = 0;
        gamePlayTutStep = 0;
        // reading text assets as per the level

        TextAsset txt = null;

        // Only the listed levels have tutorial data, and tutorialInfo must hold at least 13
        // entries in this order. For any other level txt stays null, and tutStr and tutInfo keep
        // whatever they held before.
        switch (LevelManager.Instance.currentLevel)
        {
            case 1: txt = tutTextConnect3;
                tutInfo = tutorialInfo[0];
                break;
            case 2: txt = tutText6toPower;
                tutInfo = tutorialInfo[1];
                break;
            case 3: txt = tutText2PowerwithItems;
                tutInfo = tutorialInfo[2];
                break;
            case 4: txt = tutTextItems;
                tutInfo = tutorialInfo[3];
                break;
            case 5: txt = tutTextShovel;
                tutInfo = tutorialInfo[4];
                break;
            case 6: txt = tutTextSolidBlocks;
                tutInfo = tutorialInfo[5];
                break;
            case 10: txt = tutTextbombPower;
                tutInfo = tutorialInfo[6];
                break;
            case 11: txt = tutTextCollect;
                tutInfo = tutorialInfo[7];
                break;
            case 15: txt = tutTextEnergy;
                tutInfo = tutorialInfo[8];
                break;
            case 16: txt = tutTextBlocks;
                tutInfo = tutorialInfo[9];
                break;
            case 19: txt = tutTextCage;
                tutInfo = tutorialInfo[10];
                break;
            case 20: txt = tutTextVirus;
                tutInfo = tutorialInfo[11];
                break;
            case 26: txt = tutTextBombs;
                tutInfo = tutorialInfo[12];
                break;
        }

        if (txt != null)
        {
            tutStr = txt.text.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        // initiate tutorial from the first step
        Show(0);
    }

    public void Show(float delayTime)
    {
        // Drops repeated calls within 0.1 s so quick repeated taps cannot advance two steps.
        if (clicking)
        {
            return;
        }

        clicking = true;
        StartCoroutine(ResetClicking());
        StartCoroutine(ShowTutorial(delayTime));
    }

    IEnumerator ResetClicking()
    {
        yield return new WaitForSeconds(0.1f);
        clicking = false;
    }

    IEnumerator ShowTutorial(float delay)
    {
        // Waits the caller's delay before anything is reset, so the previous step stays on screen
        // until then.
        yield return new WaitForSeconds(delay);

        // reset sorting order for items and blocks
        foreach (Square s in extraObj)
        {
            // Lowers the sorting orders that the previous step raised. This must run before Hide,
            // because Hide clears extraObj.
            if (s.item != null)
            {
                s.item.sprRenderer.sortingOrder = 2;
                if (s.item.currentType == ItemsTypes.BOMB && s.item.transform.childCount > 0)
                {
                    // A bomb's second child canvas goes back to 3, one above the item sprite's 2.
                    s.item.transform.GetChild(1).GetComponent<Canvas>().sortingOrder = 3;
                }
            }

            if (s.block.Count > 0)
            {
                // Wire blocks are left at whatever order they have.
                if (s.type != SquareTypes.WIREBLOCK)
                {
                    s.block[0].GetComponent<SpriteRenderer>().sortingOrder = 0;
                    if (s.block[0].transform.childCount > 0)
                    {
                        if (s.block[0].transform.GetChild(0).GetComponent<Canvas>())
                        {
                            s.block[0].transform.GetChild(0).GetComponent<Canvas>().sortingOrder = 0;
                        }
                    }

                }
            }
        }

        // Clears flags, lists and overlays so each step starts from nothing; the helper chosen
        // below switches back on only what it needs.
        Hide();

        // A tutorial runs only when the level being played is also the highest unlocked level, so
        // replaying an earlier level skips it.
        if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 1 && LevelManager.Instance.currentLevel == 1)
        {
            // The popup raises step to 1, so the next Show goes to the gameplay branch.
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.three_connect);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                // For example, level 1 goes through the popup (step 0 to 1) and one gameplay step
                // (1 to 2); the next Show finds step 2 and reports completion.
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 2 && LevelManager.Instance.currentLevel == 2)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.six_connect);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1 || step == 2)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 3 && LevelManager.Instance.currentLevel == 3)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.two_power_connect);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 4 && LevelManager.Instance.currentLevel == 4)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.items);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 5 && LevelManager.Instance.currentLevel == 5)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.shovel);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1 && boosters[0].GetComponent<BoostIcon>().BoostCount() > 0)
            {
                boosters[0].GetComponent<BoostIcon>().EnableTutorial();
                TutorialBooster(0);
                // TutorialBooster has just switched the black background on; turning it off leaves
                // only the booster background.
                blackBackground.SetActive(false);
            }
            else if (step == 2)
            {
                // The second booster step shows the next text, then removes the booster background
                // and takes the icon out of tutorial mode.
                TutorialBooster(0);
                blackBoosterBackground.SetActive(false);
                boosters[0].GetComponent<BoostIcon>().DisableTutorial();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 6 && LevelManager.Instance.currentLevel == 6)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.solid_blocks);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 10 && LevelManager.Instance.currentLevel == 10)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.bomb_power);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1 && boosters[1].GetComponent<BoostIcon>().BoostCount() > 0)
            {
                boosters[1].GetComponent<BoostIcon>().EnableTutorial();
                TutorialBooster(1);
                blackBackground.SetActive(false);
            }
            else if (step == 2)
            {
                TutorialBooster(1);
                blackBoosterBackground.SetActive(false);
                boosters[1].GetComponent<BoostIcon>().DisableTutorial();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 11 && LevelManager.Instance.currentLevel == 11)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.collect);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 15 && LevelManager.Instance.currentLevel == 15)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.energy);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1 && boosters[2].GetComponent<BoostIcon>().BoostCount() > 0)
            {
                boosters[2].GetComponent<BoostIcon>().EnableTutorial();
                TutorialBooster(2);
                blackBackground.SetActive(false);
            }
            else if (step == 2)
            {
                TutorialBooster(2);
                blackBoosterBackground.SetActive(false);
                boosters[2].GetComponent<BoostIcon>().DisableTutorial();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 16 && LevelManager.Instance.currentLevel == 16)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.blocks);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 19 && LevelManager.Instance.currentLevel == 19)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.cages);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 20 && LevelManager.Instance.currentLevel == 20)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.virus);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
        else if (PlayerPrefs.GetInt("CurrentUnlockedLevel") == 26 && LevelManager.Instance.currentLevel == 26)
        {
            if (step == 0)
            {
                TutorialWithPopup(AnimationNames.bomb);
                GameAnalytics.TutorialBegin(LevelManager.Instance.currentLevel);
            }
            else if (step == 1)
            {
                TutorialGamePlay();
            }
            else
            {
                GameAnalytics.TutorialComplete(LevelManager.Instance.currentLevel);
            }
        }
    }

    /// <summary>
    /// Reuses the one prefab object for every popup. It is renamed after the animation and its
    /// value is stored in presentAnimation before HelpPopup.Tutorial starts. Only step is advanced,
    /// so the gameplay text still starts at entry 0.
    /// </summary>
    void TutorialWithPopup(AnimationNames animation)
    {
        help = true;
        step++;
        prefab.SetActive(true);
        prefab.name = animation.ToString();
        presentAnimation = animation;
        // Besides fitting the prefab, this blocks dragging until the next Hide.
        ResetPrefabValues(prefab);
        StartCoroutine(prefab.GetComponent<HelpPopup>().Tutorial());
    }

    /// <summary>
    /// Passes the current tutStr entry to LevelManager, shows the localized description, the dark
    /// background and the hand, then advances both counters. tutStr and tutInfo.info must have an
    /// entry at gamePlayTutStep, or the indexing throws.
    /// </summary>
    void TutorialGamePlay()
    {
        help = true;
        LevelManager.Instance.GetTutorialData(tutStr[gamePlayTutStep]);
        tutorialDescription.transform.parent.gameObject.SetActive(true);
        tutorialDescription.GetComponent<Localize>().SetTerm(tutInfo.info[gamePlayTutStep]);
        blackBackground.SetActive(true);
        hand.SetActive(true);
        step++;
        gamePlayTutStep++;

        foreach (Square s in extraObj)
        {
            // Squares with a block get it raised to itemSortOrder. Ingredient squares without a
            // block get two sprites raised three higher, so both draw above the background.
            if (s.block.Count > 0)
            {
                s.block[0].GetComponent<SpriteRenderer>().sortingOrder = itemSortOrder;
                //for wireblock icon
                if (s.block[0].transform.childCount > 0)
                {
                    if (s.block[0].transform.GetChild(0).GetComponent<Canvas>())
                    {
                        s.block[0].transform.GetChild(0).GetComponent<Canvas>().sortingOrder = itemSortOrder;
                    }
                }
            }
            else if (s.item != null && s.item.currentType == ItemsTypes.INGREDIENT)
            {
                if (s.item.transform.childCount > 0)
                {
                    // Relies on the ingredient item having this fixed child hierarchy below its
                    // second child.
                    s.item.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = itemSortOrder + 3;
                    s.item.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = itemSortOrder + 3;
                }
            }
        }
    }

    /// <summary>
    /// Like TutorialGamePlay but with no hand. The booster background and then the chosen icon are
    /// moved to last sibling, so the icon draws on top of that background.
    /// </summary>
    void TutorialBooster(int boostValue)
    {
        helpBooster = true;
        help = true;
        LevelManager.Instance.GetTutorialData(tutStr[gamePlayTutStep]);
        // An empty term leaves the description panel hidden, as Hide left it.
        if (tutInfo.info[gamePlayTutStep] != "")
        {
            tutorialDescription.transform.parent.gameObject.SetActive(true);
        }
        tutorialDescription.GetComponent<Localize>().SetTerm(tutInfo.info[gamePlayTutStep]);
        blackBoosterBackground.transform.SetAsLastSibling();
        boosters[boostValue].transform.SetAsLastSibling();
        blackBackground.SetActive(true);
        blackBoosterBackground.SetActive(true);
        step++;
        gamePlayTutStep++;
        foreach (Square s in extraObj)
        {
            if (s.block.Count > 0)
            {
                s.block[0].GetComponent<SpriteRenderer>().sortingOrder = itemSortOrder;
                //for wireblock icon
                if (s.block[0].transform.childCount > 0)
                {
                    if (s.block[0].transform.GetChild(0).GetComponent<Canvas>())
                    {
                        s.block[0].transform.GetChild(0).GetComponent<Canvas>().sortingOrder = itemSortOrder;
                    }
                }
            }
            else if (s.item != null && s.item.currentType == ItemsTypes.INGREDIENT)
            {
                // Uses the same ingredient hierarchy as TutorialGamePlay, here reached through the
                // static instance's itemSortOrder.
                s.item.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = instance.itemSortOrder + 3;
                s.item.transform.GetChild(1).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = instance.itemSortOrder + 3;
            }
        }
    }

    /// <summary>
    /// Runs at the start of every ShowTutorial. It clears both help flags and textTypeFinish,
    /// empties the three lists, closes every overlay and lets LevelManager accept drags again.
    /// </summary>
    public void Hide()
    {
        help = false;
        helpBooster = false;
        textTypeFinish = false;
        itemObj.Clear();
        extraObj.Clear();
        handPattern.Clear();
        blackBackground.SetActive(false);
        blackBoosterBackground.SetActive(false);
        tutorialDescription.transform.parent.gameObject.SetActive(false);
        hand.SetActive(false);
        LevelManager.Instance.DragBlocked = false;
        LevelManager.Instance.ingrdientTutGenereted = false;
    }

    /// <summary>
    /// Places each item's position at the slot handPattern names, offset by (1,-1). For example,
    /// itemObj [A,B,C] with handPattern [2,0,1] gives [B,C,A]. handPattern needs at least
    /// itemObj.Count entries, each below that count; a repeated index leaves some slot at
    /// Vector3.zero.
    /// </summary>
    public Vector3[] GetItemsPositions()
    {
        Vector3[] points = new Vector3[itemObj.Count];
        for (int i = 0; i < itemObj.Count; i++)
        {
            points[handPattern[i]] = itemObj[i].transform.position + new Vector3(1, -1);
        }
        return points;
    }

    /// <summary>
    /// Zero-to-one anchors with a zero size delta make the prefab fill parentObj. Scale is reset
    /// because SetParent keeps world position by default, which can change local scale.
    /// </summary>
    void ResetPrefabValues(GameObject prefab)
    {
        prefab.transform.SetParent(parentObj);
        RectTransform rect = prefab.GetComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
        prefab.transform.localScale = new Vector3(1, 1, 1);
        current = prefab;
        LevelManager.Instance.DragBlocked = true;
    }

    /// <summary>
    /// Path string for the popup prefab.
    /// </summary>
    public static string TutorialPopup()
    {
        return ("Prefabs/Tutorials/TutorialPopup");
    }
}
