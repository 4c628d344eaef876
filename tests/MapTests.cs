using UnityEngine;
using Xunit;

public class MapTests : SceneTest
{
    [Fact]
    public void MapButtonsShowStarsAndLocksAndOpenTheLevelPopup()
    {
        Start();
        PlayerPrefs.SetInt("Level.001.StarsCount", 3);
        PlayerPrefs.SetInt("Level.002.StarsCount", 1);
        Start();

        Assert.True(Shown("Map/Location1/Button1/Star3"));
        Assert.True(Shown("Map/Location1/Button2/Star1"));
        Assert.False(Shown("Map/Location1/Button2/Star2"));
        Assert.False(Shown("Map/Location1/Button3/Star1"));
        Assert.False(Shown("Map/Location1/Button3/Lock"));
        Assert.True(Shown("Map/Location1/Button4/Lock"));
        Assert.Equal("3", Find("Map/Location1/Button3/Number").GetComponent<TextMesh>().text);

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
        Run("set Map/Location1/Button1 LevelButton level 999", "call Map/Location1/Button1 LevelButton Initialize",
            "set Map/Location1/Button2 LevelButton level 1000", "call Map/Location1/Button2 LevelButton Initialize");
        Assert.Equal(1, Find("Map/Location1/Button1/Number").GetComponent<TextMesh>().characterSize);
        Assert.Equal(0.08f, Find("Map/Location1/Button2/Number").GetComponent<TextMesh>().characterSize);
    }

    [Fact]
    public void LevelTilesOpenOnceTheLevelBeforeHasAScore()
    {
        Start();
        PlayerPrefs.SetInt("Score1", 400);
        PlayerPrefs.SetInt("Level.001.StarsCount", 2);
        Start();
        Engine.Frames(1);

        Assert.Equal("1", TextOf("LevelTiles/Level1/Label"));
        Assert.True(Shown("LevelTiles/Level1/Star2"));
        Assert.False(Shown("LevelTiles/Level1/Star3"));
        Assert.Equal("2", TextOf("LevelTiles/Level2/Label"));
        Assert.Equal("", TextOf("LevelTiles/Level3/Label"));
        Assert.True(Shown("LevelTiles/Level3/Lock"));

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
        Assert.Equal("7", TextOf("LevelTiles/Level7/Button/Number"));
        Assert.Equal("7", TextOf("LevelTiles/Level7/Button/Frame/Number"));
        Assert.Equal(Find("LevelTiles/Level7").transform.localPosition.y, PlayerPrefs.GetFloat("Level_Y_7"));
        Assert.Equal(Find("LevelTiles/Level20").transform.localPosition.x, PlayerPrefs.GetFloat("Level_X_20"));
    }
}
