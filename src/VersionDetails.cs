/*
 * Awake shows the version label and opens the version canvas once per new version for players past
 * level 1. The stored version is updated so the canvas does not open again until the version
 * changes. versionMenuEnabled is a static flag that the open and close methods set and clear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VersionDetails : MonoBehaviour
{

    public static bool versionMenuEnabled = false;

    public GameObject versionCanvas;
    public Text versionNumText;
    public GameObject enterAgeMenu;
    public GameObject themeMenu;
    public Text ageText;
    public Slider ageSlider;
    public int defaultAge = 3;
    public Button confirmButton;

    // Use this for initialization
    void Awake()
    {
        versionNumText.text = "Version - " + Application.version;

        // "1.0" is the assumed stored version when none has been saved.
        if (Application.version != PlayerPrefs.GetString("VersionValue","1.0") && PlayerPrefs.GetInt("CurrentUnlockedLevel", 1) > 1)
        {
            versionCanvas.SetActive(true);
            versionMenuEnabled = true;
            PlayerPrefs.SetString("VersionValue", Application.version);
        }
        else
        {
            versionMenuEnabled = false;
            if (PlayerPrefs.GetInt("CurrentUnlockedLevel", 1) == 1)
            {
                // A player still on level 1 only has the current version recorded, so no notice
                // appears later for that version.
                PlayerPrefs.SetString("VersionValue", Application.version);
            }
            versionCanvas.SetActive(false);
        }
    }

    void CheckHalloweenSeason()
    {
        // Opens the theme menu only while the HalloweenSeason flag is 0 and GameTheme is not 13.
        // Setting the flag to 1 stops it from opening again.
        if (PlayerPrefs.GetInt("HalloweenSeason", 0) == 0 && PlayerPrefs.GetInt("GameTheme") != 13)
        {
            versionMenuEnabled = true;
            themeMenu.SetActive(true);
            PlayerPrefs.SetInt("HalloweenSeason", 1);
        }
    }

    /// <summary>
    /// Only clears the flag; the canvas itself is not hidden here.
    /// </summary>
    public void CloseVersionMenu()
    {
        versionMenuEnabled = false;
    }

    public void CloseHalloweenMenu()
    {
        themeMenu.SetActive(false);
        versionMenuEnabled = false;
    }

    public void ChangeAgeText()
    {
        ageText.text = ageSlider.value.ToString();
        // The confirm button is enabled only for slider values of 3 or more.
        if(ageSlider.value >= 3)
        {
            confirmButton.interactable = true;
        }
        else
        {
            confirmButton.interactable = false;
        }
    }

    public void openURL(string url)
    {
        Application.OpenURL(url);
    }
}
