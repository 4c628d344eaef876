/*
 * Keeps the chosen visual theme in the saved preference GameTheme as a number from 1 to 14 and
 * applies it to the menu. Awake and OnButtonChange both go through UpdateTheme, which turns that
 * number into a Themes value and calls OnChangeTheme. The mapping is stored number equals enum
 * position plus one. OnChangeTheme clears every menu tick and both pattern backgrounds, then ticks
 * one entry and recolors every object listed in Color_items with that theme's color. It then lets
 * TexturePattern show the theme's pattern if one is assigned. The same enum position indexes
 * ThemeMenutick and patternTextures, so both arrays must follow the enum order.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// One group of scene objects that share a color, with one color per theme; being serializable, the
/// groups and their colors can be set in the Unity inspector on SelectObjects.Color_items.
/// </summary>
[System.Serializable]
public class ColorObject
{
    /// <summary>
    /// Objects recolored together; OnChangeTheme looks on each for a Text, then an Image, then a
    /// RawImage component, in that order.
    /// </summary>
    public GameObject[] colorObjs;
    /// <summary>
    /// Color for Plain_White, and also for any unnamed Themes value that reaches the default branch
    /// of OnChangeTheme.
    /// </summary>
    public Color theme_white;
    /// <summary>
    /// Color for Show_White; field and enum names do not match word for word, so pair them by the
    /// case that uses them, not by name.
    /// </summary>
    public Color theme_snow;
    public Color theme_beach;
    public Color theme_galaxy;
    /// <summary>
    /// The remaining fields are used in enum order: theme_Ocean for Ocean, theme_room for Room, and
    /// so on through theme_christmas for Christmas.
    /// </summary>
    public Color theme_Ocean;
    public Color theme_room;
    public Color theme_library;
    public Color theme_lab;
    public Color theme_Circus;
    public Color theme_Outdoor;
    public Color theme_airport;
    public Color theme_tribal;
    public Color theme_halloween;
    public Color theme_christmas;
}

public class SelectObjects : MonoBehaviour {
    /// <summary>
    /// Set to the most recent instance in Awake, so other scripts can reach the theme selector
    /// without a reference; a second instance replaces the first.
    /// </summary>
    public static SelectObjects Instance;
    /// <summary>
    /// Positions 0 to 13 index ThemeMenutick and patternTextures and are one less than the saved
    /// GameTheme number; reordering or inserting members breaks that pairing and changes the
    /// analytics labels, which are the member names.
    /// </summary>
    public enum Themes { Plain_White, Show_White, Sea_Beach, Space_Galaxy, Ocean, Room, Library , Lab, Circus, Outdoor, Airport, Tribal, Halloween , Christmas}
    /// <summary>
    /// Written by OnChangeTheme before anything in the scene is changed.
    /// </summary>
    public Themes CurrentTheme;

    /// <summary>
    /// Shown by OnButtonChange while the theme is applied and hidden again as the last step of
    /// OnChangeTheme.
    /// </summary>
    public GameObject loadingMenu;
    /// <summary>
    /// Per-theme selection marks in enum order; needs at least 14 entries because OnChangeTheme
    /// deactivates them all and then activates one of index 0 to 13.
    /// </summary>
    public GameObject[] ThemeMenutick;

    /// <summary>
    /// Groups recolored on every theme change; an empty array just skips recoloring.
    /// </summary>
    public ColorObject[] Color_items;

    /// <summary>
    /// Background pattern per theme in enum order; a null slot leaves the pattern hidden for that
    /// theme.
    /// </summary>
    public Texture[] patternTextures;
    /// <summary>
    /// This and patternMenuBG get the same texture together in TexturePattern and are cleared and
    /// disabled together in OnChangeTheme.
    /// </summary>
    public RawImage patternBG;
    public RawImage patternMenuBG;
    public GameObject gameThemeIndiator;
    /// <summary>
    /// A missing or zero GameTheme is replaced by 2, so the first launch starts on Show_White;
    /// UpdateTheme then applies it before any button is pressed.
    /// </summary>
    void Awake()
    {
        Instance = this;
        if(!PlayerPrefs.HasKey("GameTheme") || PlayerPrefs.GetInt("GameTheme") == 0)
            PlayerPrefs.SetInt("GameTheme", 2);

        UpdateTheme();


    }
    /// <summary>
    /// Handles a theme button whose number uses the GameTheme scale, 1 to 14. The number is saved
    /// before UpdateTheme runs because UpdateTheme reads it back from PlayerPrefs rather than
    /// taking a parameter.
    /// </summary>
    public void OnButtonChange(int typeNum){
        // Shown before the work; OnChangeTheme hides it as its final step.
        loadingMenu.SetActive(true);
        PlayerPrefs.SetInt("GameTheme", typeNum);
        SoundBase.Instance.PlaySound(SoundBase.Instance.click);
        UpdateTheme();
        // Runs after the preference is saved and CurrentTheme is updated, so the map sees the new
        // theme.
        LevelMapDisplayer.instance.ChangeThemeOnMap();

        // Second mapping of the same number, used only for the analytics label; it must stay in
        // step with UpdateTheme. For example typeNum 4 gives Space_Galaxy here and in UpdateTheme.
        Themes theme;
        switch (typeNum)
        {
            case 1: theme = Themes.Plain_White; break;
            case 2: theme = Themes.Show_White; break;
            case 3: theme = Themes.Sea_Beach; break;
            case 4: theme = Themes.Space_Galaxy; break;
            case 5: theme = Themes.Ocean; break;
            case 6: theme = Themes.Room; break;
            case 7: theme = Themes.Library; break;
            case 8: theme = Themes.Lab; break;
            case 9: theme = Themes.Circus; break;
            case 10: theme = Themes.Outdoor; break;
            case 11: theme = Themes.Airport; break;
            case 12: theme = Themes.Tribal; break;
            case 13: theme = Themes.Halloween; break;
            case 14: theme = Themes.Christmas; break;
            // An unmatched number is reported as Sea_Beach for analytics, while UpdateTheme only
            // logs it and applies nothing; the number stays saved as passed.
            default: 
                theme= Themes.Sea_Beach;
                Debug.Log("Theme not Found");
                break;
        }
        // The label is the enum member name, such as Space_Galaxy.
        GameAnalytics.ThemesButtonTracks(theme.ToString());
    }

    /// <summary>
    /// Reads GameTheme and applies the matching theme; for example 3 selects Sea_Beach, which
    /// OnChangeTheme draws with tick 2, pattern 2 and theme_beach.
    /// </summary>
    void UpdateTheme(){
        switch (PlayerPrefs.GetInt("GameTheme"))
        {
            case 1: OnChangeTheme(Themes.Plain_White); break;
            case 2: OnChangeTheme(Themes.Show_White); break;
            case 3: OnChangeTheme(Themes.Sea_Beach); break;
            case 4: OnChangeTheme(Themes.Space_Galaxy); break;
            case 5: OnChangeTheme(Themes.Ocean); break;
            case 6: OnChangeTheme(Themes.Room); break;
            case 7: OnChangeTheme(Themes.Library); break;
            case 8: OnChangeTheme(Themes.Lab); break;
            case 9: OnChangeTheme(Themes.Circus); break;
            case 10: OnChangeTheme(Themes.Outdoor); break;
            case 11: OnChangeTheme(Themes.Airport); break;
            case 12: OnChangeTheme(Themes.Tribal); break;
            case 13: OnChangeTheme(Themes.Halloween); break;
            // Christmas also sets the ThemeIndiator preference to 1 each time it is applied,
            // including from Awake; no other case here changes that preference.
            case 14: OnChangeTheme(Themes.Christmas); PlayerPrefs.SetInt("ThemeIndiator", 1); break;
            // Any other number leaves the current look unchanged and only logs.
            default: Debug.Log("Theme not Found"); break;
        }
    }

    /// <summary>
    /// Applies a theme in three steps: reset, recolor, pattern. The reset comes first so a theme
    /// without a pattern texture ends with both backgrounds hidden instead of keeping the previous
    /// theme's pattern.
    /// </summary>
    public void OnChangeTheme(Themes type)
    {
        CurrentTheme = type;
        // All ticks are cleared so exactly one is active after the switch, since each case
        // activates one.
        for (int i = 0; i < ThemeMenutick.Length; i++)
        {
            ThemeMenutick[i].SetActive(false);
        }
        // Texture cleared and images disabled here; TexturePattern re-enables them only when the
        // new theme has a texture.
        patternBG.texture = null;
        patternMenuBG.texture = null;
        patternBG.enabled=false;
        patternMenuBG.enabled=false;
        // Each case repeats the same recolor loop with its own color field, and its tick index and
        // pattern index both equal the enum position; a new theme needs a new case, a new color
        // field in ColorObject, and a new slot in both arrays.
        switch (type)
        {
            // Position 0, saved as GameTheme 1: tick 0, pattern 0, theme_white.
            case Themes.Plain_White: {
                    ThemeMenutick[0].SetActive(true);
                    // Outer loop walks the groups, inner loop the objects of one group; every
                    // object in a group gets that group's color.
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            // Text is checked first, then Image; RawImage is taken as the
                            // remaining case without a null check, so each listed object must
                            // carry one of these three components.
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_white;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_white;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_white;

                            }
                        }
                    }
                    TexturePattern(0);
                }
                break;
            // Position 1, saved as GameTheme 2 and the first-launch default: tick 1, pattern 1,
            // theme_snow.
            case Themes.Show_White:
                {
                    ThemeMenutick[1].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_snow;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_snow;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_snow;

                            }
                        }
                    }
                    TexturePattern(1);
                }
                break;
            // Position 2, saved as GameTheme 3 and the analytics label for unmatched button
            // numbers: tick 2, pattern 2, theme_beach.
            case Themes.Sea_Beach:
                {
                    ThemeMenutick[2].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_beach;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_beach;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_beach;

                            }
                        }
                    }
                    TexturePattern(2);
                }
                break;
            // Position 3, saved as GameTheme 4: tick 3, pattern 3, theme_galaxy.
            case Themes.Space_Galaxy:
                {
                    ThemeMenutick[3].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_galaxy;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_galaxy;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_galaxy;

                            }
                        }
                    }
                    TexturePattern(3);
                }
                break;
            // Position 4, saved as GameTheme 5: tick 4, pattern 4, theme_Ocean.
            case Themes.Ocean:
                {
                    ThemeMenutick[4].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_Ocean;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_Ocean;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_Ocean;

                            }
                        }
                    }
                    TexturePattern(4);

                }
                break;
            // Position 5, saved as GameTheme 6: tick 5, pattern 5, theme_room.
            case Themes.Room:
                {
                    ThemeMenutick[5].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_room;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_room;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_room;

                            }
                        }
                    }
                    TexturePattern(5);

                }
                break;
            // Position 6, saved as GameTheme 7: tick 6, pattern 6, theme_library.
            case Themes.Library:
                {
                    ThemeMenutick[6].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_library;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_library;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_library;

                            }
                        }
                    }
                    TexturePattern(6);
                }
                break;
            // Position 7, saved as GameTheme 8: tick 7, pattern 7, theme_lab.
            case Themes.Lab:
                {
                    ThemeMenutick[7].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_lab;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_lab;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_lab;

                            }
                        }
                    }
                    TexturePattern(7);
                }
                break;
            // Position 8, saved as GameTheme 9: tick 8, pattern 8, theme_Circus.
            case Themes.Circus:
                {
                    ThemeMenutick[8].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_Circus;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_Circus;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_Circus;

                            }
                        }
                    }
                    TexturePattern(8);

                }
                break;
            // Position 9, saved as GameTheme 10: tick 9, pattern 9, theme_Outdoor.
            case Themes.Outdoor:
                {
                    ThemeMenutick[9].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_Outdoor;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_Outdoor;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_Outdoor;

                            }
                        }
                    }
                    TexturePattern(9);

                }
                break;
            // Position 10, saved as GameTheme 11: tick 10, pattern 10, theme_airport.
            case Themes.Airport:
                {
                    ThemeMenutick[10].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_airport;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_airport;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_airport;

                            }
                        }
                    }
                    TexturePattern(10);
                }
                break;
            // Position 11, saved as GameTheme 12: tick 11, pattern 11, theme_tribal.
            case Themes.Tribal: {
                    ThemeMenutick[11].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_tribal;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_tribal;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_tribal;

                            }
                        }
                    }
                    TexturePattern(11);
                }
                break;
            // Position 12, saved as GameTheme 13: tick 12, pattern 12, theme_halloween.
            case Themes.Halloween:
                {
                    ThemeMenutick[12].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_halloween;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_halloween;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_halloween;
                            }
                        }
                    }
                    TexturePattern(12);
                }
                break;
             // Position 13, saved as GameTheme 14: tick 13, pattern 13, theme_christmas; the
             // ThemeIndiator flag is set in UpdateTheme, not here, so calling OnChangeTheme
             // directly with Christmas does not set it.
             case Themes.Christmas:
                {
                    ThemeMenutick[13].SetActive(true);
                    for(int i = 0; i < Color_items.Length; i++){
                        for(int j = 0; j < Color_items[i].colorObjs.Length; j++){
                            if(Color_items[i].colorObjs[j].GetComponent<Text>() != null){
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_christmas;
                            }

                            else if(Color_items[i].colorObjs[j].GetComponent<Image>() != null){
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_christmas;
                            }

                            else{
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_christmas;
                            }
                        }
                    }
                    TexturePattern(13);
                }
                break;
            // Reached only by a Themes value outside the named members, for example (Themes)20
            // cast from an int; it falls back to the Plain_White look with tick 0 and pattern 0.
            default: {
                  ThemeMenutick[0].SetActive(true);
                    for (int i = 0; i < Color_items.Length; i++)
                    {
                        for (int j = 0; j < Color_items[i].colorObjs.Length; j++)
                        {
                            if (Color_items[i].colorObjs[j].GetComponent<Text>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Text>().color = Color_items[i].theme_white;
                            }
                            else if (Color_items[i].colorObjs[j].GetComponent<Image>() != null)
                            {
                                Color_items[i].colorObjs[j].GetComponent<Image>().color = Color_items[i].theme_white;
                            }
                            else
                            {
                                Color_items[i].colorObjs[j].GetComponent<RawImage>().color = Color_items[i].theme_white;

                            }
                        }
                    }
                    TexturePattern(0);
                }
                break;
        }

        // Hidden last, after recoloring and the pattern, so the loading screen covers the whole
        // change started in OnButtonChange.
        loadingMenu.SetActive(false);
    }
    
    /// <summary>
    /// Shows the pattern for an enum position on both backgrounds; themeNum must be a valid index
    /// into patternTextures. A null slot leaves both images as OnChangeTheme left them, empty and
    /// disabled.
    /// </summary>
    private void TexturePattern(int themeNum)
    {
        if (patternTextures[themeNum] != null)
        {
            patternBG.texture = patternTextures[themeNum];
            patternMenuBG.texture = patternTextures[themeNum];
            // Enabling happens only here, so the backgrounds become visible only when a texture
            // has just been assigned.
            patternBG.enabled=true;
            patternMenuBG.enabled=true;
        }
    }
}
