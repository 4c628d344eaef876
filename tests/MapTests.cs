/*
 * Loads the map through SceneTest, sets up state with PlayerPrefs or host set and call commands,
 * and checks what is shown, what is saved and what the log captures. MapTests covers level
 * buttons, level tiles and saved positions. MenuTests covers themes, the version and seasonal
 * popups, the age slider, settings languages, menu buttons, the back key and sound. Where a test
 * writes PlayerPrefs, it loads the map again so the new values are read.
 */
using UnityEngine;
using Xunit;

public class MapTests : SceneTest
{
    [Fact]
    public void MapButtonsShowStarsAndLocksAndOpenTheLevelPopup()
    {
        // The stars are written between two loads, and the second load builds the buttons from
        // them.
        Start();
        PlayerPrefs.SetInt("Level.001.StarsCount", 3);
        PlayerPrefs.SetInt("Level.002.StarsCount", 1);
        Start();

        // Three stars on level 1 and one on level 2 leave level 3 open with no star. Level 4
        // follows a level without stars, so it stays locked.
        Assert.True(Shown("Map/Location1/Button1/Star3"));
        Assert.True(Shown("Map/Location1/Button2/Star1"));
        Assert.False(Shown("Map/Location1/Button2/Star2"));
        Assert.False(Shown("Map/Location1/Button3/Star1"));
        Assert.False(Shown("Map/Location1/Button3/Lock"));
        Assert.True(Shown("Map/Location1/Button4/Lock"));
        Assert.Equal("3", Find("Map/Location1/Button3/Number").GetComponent<TextMesh>().text);

        // Clicking the locked button leaves the popup closed, while the open one stores 3 in
        // OpenLevel.
        Run("call Map/Location1/Button4 LevelButton OnClick");
        Assert.False(Shown("CanvasGlobal/MenuPlay"));
        Run("call Map/Location1/Button3 LevelButton OnClick");
        Assert.Equal(3, PlayerPrefs.GetInt("OpenLevel"));
        Assert.True(Shown("CanvasGlobal/MenuPlay"));
    }

    [Fact]
    public void LevelsFromAThousandGetSmallerNumbers()
    {
        Start();
        // The level is set before Initialize, where the number's size is set: 999 keeps size 1,
        // and 1000 shrinks it to 0.08.
        Run("set Map/Location1/Button1 LevelButton level 999", "call Map/Location1/Button1 LevelButton Initialize",
            "set Map/Location1/Button2 LevelButton level 1000", "call Map/Location1/Button2 LevelButton Initialize");
        Assert.Equal(1, Find("Map/Location1/Button1/Number").GetComponent<TextMesh>().characterSize);
        Assert.Equal(0.08f, Find("Map/Location1/Button2/Number").GetComponent<TextMesh>().characterSize);
    }

    [Fact]
    public void LevelTilesOpenOnceTheLevelBeforeHasAScore()
    {
        Start();
        // Level 1's score of 400 opens level 2, and its two stars show two of the three star
        // images.
        PlayerPrefs.SetInt("Score1", 400);
        PlayerPrefs.SetInt("Level.001.StarsCount", 2);
        Start();
        Engine.Frames(1);

        Assert.Equal("1", TextOf("LevelTiles/Level1/Label"));
        Assert.True(Shown("LevelTiles/Level1/Star2"));
        Assert.False(Shown("LevelTiles/Level1/Star3"));
        Assert.Equal("2", TextOf("LevelTiles/Level2/Label"));
        // A locked tile has an empty label and shows its lock.
        Assert.Equal("", TextOf("LevelTiles/Level3/Label"));
        Assert.True(Shown("LevelTiles/Level3/Lock"));

        // StartLevel on the locked tile opens nothing, while on the open one it stores 2 in
        // OpenLevel.
        Run("call LevelTiles/Level3 Level StartLevel");
        Assert.False(Shown("CanvasGlobal/MenuPlay"));
        Run("call LevelTiles/Level2 Level StartLevel");
        Assert.Equal(2, PlayerPrefs.GetInt("OpenLevel"));
        Assert.True(Shown("CanvasGlobal/MenuPlay"));
    }

    [Fact]
    public void ANewPlayerHasLevelOneOpen()
    {
        Start();
        Engine.Frames(1);
        Assert.Equal("1", TextOf("LevelTiles/Level1/Label"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentUnlockedLevel"));
    }

    [Fact]
    public void LevelNumbersComeFromTheParentsAndPositionsAreSaved()
    {
        Start();
        Engine.Frames(1);
        // The 7 on both labels matches the tile's name, and the tile's position is saved under
        // Level_Y_7. SocialTests places friend markers by these saved heights.
        Assert.Equal("7", TextOf("LevelTiles/Level7/Button/Number"));
        Assert.Equal("7", TextOf("LevelTiles/Level7/Button/Frame/Number"));
        Assert.Equal(Find("LevelTiles/Level7").transform.localPosition.y, PlayerPrefs.GetFloat("Level_Y_7"));
        Assert.Equal(Find("LevelTiles/Level20").transform.localPosition.x, PlayerPrefs.GetFloat("Level_X_20"));
    }
}

public class MenuTests : SceneTest
{
    [Fact]
    public void ChoosingAThemeSavesTicksColoursAndTracksIt()
    {
        Start();
        // A new install starts on theme 2 with the White option ticked.
        Assert.Equal(2, PlayerPrefs.GetInt("GameTheme"));
        Assert.True(Find("CanvasGlobal/ThemeChange/Show_White/Tick").activeSelf);
        Assert.True(Shown("Map/Location1/Theme2"));

        // Choosing 5 ticks Ocean and colours the title with the first Color_items entry's Ocean
        // colour. It also loads the Ocean pattern, shows theme 5's art on the second location and
        // logs a tracking line, and it must not leave the loading overlay up.
        Run("call CanvasGlobal GUIEvents ThemeManuMap", "call SelectObjects SelectObjects OnButtonChange 5");
        Assert.Equal(5, PlayerPrefs.GetInt("GameTheme"));
        Assert.True(Shown("CanvasGlobal/ThemeChange/Ocean/Tick"));
        Assert.False(Shown("CanvasGlobal/ThemeChange/Show_White/Tick"));
        Assert.Equal(Find("SelectObjects").GetComponent<SelectObjects>().Color_items[0].theme_Ocean, Find("MapUI/Title").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal("pattern_Ocean", Find("Background/Pattern").GetComponent<UnityEngine.UI.RawImage>().texture.name);
        Assert.True(Shown("Map/Location2/Theme5"));
        Assert.False(Shown("Map/Location2/Theme2"));
        Assert.False(Shown("CanvasGlobal/Loading"));
        Assert.Contains("ThemesButtonTracks Ocean", Log);
    }

    [Fact]
    public void ChristmasSetsItsIndicatorAndAnUnknownThemeOnlyLogs()
    {
        Start();
        // Theme 14 sets ThemeIndiator to 1. Theme 99 is saved but matches no option, so it only
        // logs a not-found line and the Christmas tick stays on.
        Run("call SelectObjects SelectObjects OnButtonChange 14");
        Assert.Equal(1, PlayerPrefs.GetInt("ThemeIndiator"));
        Run("call SelectObjects SelectObjects OnButtonChange 99");
        Assert.Equal(99, PlayerPrefs.GetInt("GameTheme"));
        Assert.True(Find("CanvasGlobal/ThemeChange/Christmas/Tick").activeSelf);
        Assert.Contains("Theme not Found", Log);
        Assert.Contains("ThemesButtonTracks Sea_Beach", Log);
    }

    [Fact]
    public void WhatsNewShowsOncePerVersionPastLevelOne()
    {
        Start();
        // The popup needs CurrentUnlockedLevel above 1 and a version other than the stored one,
        // and a third Start on 1.1 keeps it closed.
        Assert.False(Find("Popups/WhatsNew").activeSelf);
        PlayerPrefs.SetInt("CurrentUnlockedLevel", 2);
        Application.version = "1.1";
        Start();
        Assert.True(Shown("Popups/WhatsNew"));
        Assert.Equal("Version - 1.1", TextOf("Popups/WhatsNew/Version"));
        Start();
        Assert.False(Find("Popups/WhatsNew").activeSelf);
    }

    [Fact]
    public void ANewPlayerNeverSeesWhatsNew()
    {
        Application.version = "2.0";
        Start();
        // The version is stored even when the popup is not shown.
        Assert.Equal("2.0", PlayerPrefs.GetString("VersionValue"));
    }

    [Fact]
    public void TheHalloweenOfferShowsOnceAndNotOnTheHalloweenTheme()
    {
        Start();
        // Theme 13 blocks the offer. On theme 2 it opens once, and after CloseHalloweenMenu a new
        // check keeps it shut.
        PlayerPrefs.SetInt("GameTheme", 13);
        Run("call Popups VersionDetails CheckHalloweenSeason");
        Assert.False(Find("Popups/Halloween").activeSelf);
        PlayerPrefs.SetInt("GameTheme", 2);
        Run("call Popups VersionDetails CheckHalloweenSeason");
        Assert.True(Shown("Popups/Halloween"));
        Run("call Popups VersionDetails CloseHalloweenMenu", "call Popups VersionDetails CheckHalloweenSeason");
        Assert.False(Find("Popups/Halloween").activeSelf);
    }

    [Fact]
    public void TheAgeSliderEnablesConfirmFromThree()
    {
        Start();
        // Confirm stays disabled at age 2 and is enabled from 3.
        Run("set Popups/Age/Slider Slider value 2", "call Popups VersionDetails ChangeAgeText");
        Assert.False(Find("Popups/Age/Confirm").GetComponent<UnityEngine.UI.Button>().interactable);
        Run("set Popups/Age/Slider Slider value 3", "call Popups VersionDetails ChangeAgeText", "call Popups VersionDetails openURL https://example.com/age");
        Assert.True(Find("Popups/Age/Confirm").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal("3", TextOf("Popups/Age/AgeText"));
        Assert.Contains("OpenURL: https://example.com/age", Log);
    }

    [Fact]
    public void SettingsOfferTheDeviceLanguageAndSwitchBetweenTheTwo()
    {
        // With a French device, the Device row is ticked and the menu is in French. Logout and
        // UserId stay hidden while no account is logged in.
        Application.systemLanguage = SystemLanguage.French;
        Start();
        Run("call CanvasGlobal GUIEvents Settings CanvasGlobal/SettingsMenu");
        Assert.True(Shown("CanvasGlobal/SettingsMenu/Device/Tick"));
        Assert.False(Shown("CanvasGlobal/SettingsMenu/English/Tick"));
        Assert.Equal("Française", TextOf("CanvasGlobal/SettingsMenu/Device/Name"));
        Assert.Equal("Paramètres", TextOf("CanvasGlobal/SettingsMenu/Title"));
        Assert.False(Shown("CanvasGlobal/SettingsMenu/Logout"));
        Assert.False(Shown("CanvasGlobal/SettingsMenu/UserId"));

        // Both language calls retitle the open menu at once.
        Run("call CanvasGlobal/SettingsMenu SettingsMenu SetEnglish");
        Assert.True(Shown("CanvasGlobal/SettingsMenu/English/Tick"));
        Assert.False(Shown("CanvasGlobal/SettingsMenu/Device/Tick"));
        Assert.Equal("Settings", TextOf("CanvasGlobal/SettingsMenu/Title"));
        Run("call CanvasGlobal/SettingsMenu SettingsMenu SetDeviceLanguage");
        Assert.Equal("Paramètres", TextOf("CanvasGlobal/SettingsMenu/Title"));
    }

    [Fact]
    public void AnEnglishDeviceHasNoDeviceRow()
    {
        Start();
        Run("call CanvasGlobal GUIEvents Settings CanvasGlobal/SettingsMenu");
        Assert.True(Shown("CanvasGlobal/SettingsMenu/English/Tick"));
        Assert.False(Shown("CanvasGlobal/SettingsMenu/Device"));
    }

    [Fact]
    public void TheBackKeyOpensTheMainMenuOnlyWithNoMenuOpen()
    {
        Start();
        // Escape does nothing while the gems shop is open. With no menu open, it shows the main
        // menu one frame later.
        CanvasGlobalMenu.Instance.gemsShop.SetActive(true);
        Input.Release(KeyCode.Escape);
        Engine.Frames(1);
        Assert.False(Shown("CanvasGlobal/MainMenu"));
        CanvasGlobalMenu.Instance.gemsShop.SetActive(false);
        Input.Release(KeyCode.Escape);
        Engine.Frames(1);
        Assert.True(Shown("CanvasGlobal/MainMenu"));
    }

    [Theory]
    [InlineData("GoMainMenu", "MainMenu")]
    [InlineData("ThemeManu", "ThemeChange")]
    [InlineData("SpotsChangeMap", "SpotsChangeMenu")]
    [InlineData("OpenLetterMap", "FacebookInfo")]
    [InlineData("OpenGemsMap", "GemsShop")]
    [InlineData("SpinWheel", "PrizeWheel")]
    public void MenuButtonsOpenTheirMenuUnlessLoading(string opener, string menu)
    {
        // Sound is on so the click can be checked. With the loading overlay up, each opener does
        // nothing; without it, the opener opens its menu, stops map scrolling and plays the click.
        PlayerPrefs.SetInt("Sound", 1);
        Start();
        CanvasGlobalMenu.Instance.loading.SetActive(true);
        Run("call CanvasGlobal GUIEvents " + opener);
        Assert.False(Shown("CanvasGlobal/" + menu));
        CanvasGlobalMenu.Instance.loading.SetActive(false);
        Run("call CanvasGlobal GUIEvents " + opener);
        Assert.True(Shown("CanvasGlobal/" + menu));
        Assert.False(InitScript.mapScrolling);
        Assert.Equal("click", SoundBase.Instance.GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsTheLevel()
    {
        Start();
        // The loading overlay shows at once, and the game scene is active a frame later.
        Run("call CanvasGlobal GUIEvents Play");
        Assert.True(Shown("CanvasGlobal/Loading"));
        Engine.Frames(1);
        Assert.Equal("game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("GameField"));
    }

    [Fact]
    public void SoundsFollowTheSoundSettingAndTheThunderStrikesEveryTwoSeconds()
    {
        Start();
        // Sound is off by default, so the music source starts disabled.
        Assert.False(Find("Music").GetComponent<AudioSource>().enabled);
        PlayerPrefs.SetInt("Sound", 1);
        Start();
        Assert.True(Find("Music").GetComponent<AudioSource>().enabled);
        ParticleSystem thunder = Find("Thunder").GetComponent<ParticleSystem>();
        // The thunder first plays at two seconds: not by 1.9, and once by 2.1. After Sound goes to
        // 0 it still strikes, but with its audio source disabled.
        Engine.Wait(1.9f);
        Assert.Equal(0, thunder.plays);
        Engine.Wait(0.2f);
        Assert.Equal(1, thunder.plays);
        Assert.Equal("thunder", Find("Thunder").GetComponent<AudioSource>().lastPlayed.name);
        PlayerPrefs.SetInt("Sound", 0);
        Engine.Wait(2);
        Assert.Equal(2, thunder.plays);
        Assert.False(Find("Thunder").GetComponent<AudioSource>().enabled);
    }
}
