/*
 * Holds references to the global menu panels and ad buttons, reachable through a static Instance
 * set on the first Awake. Awake hides every map ad button. ActivateMapAdButton then shows one of
 * them by a 1–4 index. ChangeAdButtonStyle uses the same 1–4 index to swap the icons and
 * backgrounds of the styled ad buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasGlobalMenu : MonoBehaviour
{

    /// <summary>
    /// Only the first instance to run Awake sets this; later instances leave the existing value in
    /// place.
    /// </summary>
    public static CanvasGlobalMenu Instance;

    public GameObject mainMenu, menuPlay, menuComplete, menuPause, menuFailed, boostShop, liveShop, prizeWheel, gemsShop, reward, tutorial, settingsMenu, gametutorial, invitePannel, buyTickets, levelReward, dailyReward, themeChange, spotsChangeMenu, rate, noNetwork, quitGame, loading, facebookInfo, videoAdPannel, SpecialBonusPack, RemoteReward, MenuContinue;

    [Header("Remove Ads Buttons")]
    public GameObject removeAdsBtn;
    [Header("SpecialPacks")]
    public GameObject specialpackButton;
    public Image specialpackButtonIcon;
    public Sprite[] specialpackSprites;
    [Header("Ad buttons")]
    public Sprite[] adSymbolIcon;
    public Sprite[] adSymbolIcon_life_Continue;
    public Sprite[] adBgsprite;
    [Header("")]
    public AdbuttonStyle[] menuADbuttons;
    public Text[] movesTxt, timerTxt;
    [Header("Rewarded Ads")]
    public GameObject[] mapAdButton;
    [Header("Cross Promo")]
    public GameObject crossPromoButton;
    public Image crosspromo_Icon;

    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        for (int j = 0; j < mapAdButton.Length; j++)
        {
            mapAdButton[j].SetActive(false);
        }
    }

    public void DisableAdbuttons(GameObject[] obj)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(false);
        }

    }

    public void ActivateMapAdButton(int num)
    {
        // Only 1 to 4 select a button (num 3 shows mapAdButton[2]); any other value falls back to
        // the first button.
        if (num > 0 && num < 5)
        {
            Instance.mapAdButton[num - 1].SetActive(true);
        }
        else
        {
            Instance.mapAdButton[0].SetActive(true);
        }
    }

    public void ChangeAdButtonStyle(int num)
    {
        // Values outside 1 to 4 leave every button's style unchanged.
        if (num > 0 && num < 5)
        {
            for (int i = 0; i < menuADbuttons.Length; i++)
            {
                // Continue, life-shop and fail placements take the life/continue icon set; all
                // other placements use adSymbolIcon.
                if (menuADbuttons[i].menuType == menuPlacementType.level_continue || menuADbuttons[i].menuType == menuPlacementType.life_shop || menuADbuttons[i].menuType == menuPlacementType.level_fail)
                {
                    menuADbuttons[i].icon.sprite = adSymbolIcon_life_Continue[num - 1];
                }
                else
                {
                    menuADbuttons[i].icon.sprite = adSymbolIcon[num - 1];
                }
                // The background comes from adBgsprite for every button, whatever its placement.
                menuADbuttons[i].bg.sprite = adBgsprite[num - 1];
            }

        }

    }

    /// <summary>
    /// Writes the same string into every Text given, such as the movesTxt or timerTxt group.
    /// </summary>
    public void SetMoves_timerTxts(string info, Text[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].text = info;
        }
    }

}
/// <summary>
/// Pairs a placement type with the background and icon Images that ChangeAdButtonStyle restyles,
/// plus an info Text.
/// </summary>
[System.Serializable]
public class AdbuttonStyle
{
    public menuPlacementType menuType;
    public Image bg, icon;
    public Text adInfo;
}
