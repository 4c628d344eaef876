/*
 * Plays levels through the game's scene as a player would and checks the HUD labels, the target
 * texts, when the pause menu opens, the level tutorials and the tutorial pages. Play writes the
 * level and the highest unlocked level to PlayerPrefs, presses Play through the GUIEvents handler
 * on CanvasGlobal, runs two frames and waits 1.1 seconds so the field's intro has handed over to
 * Playing. Tests then set LevelManager's fields directly and make the UI read them again with
 * Reopen, a frame, or a handler called through Run, whose commands name an object path, a
 * component, a method and its arguments.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    private LevelManager Level
    {
        get { return LevelManager.Instance; }
    }

    /// <summary>
    /// Opens a level from the map as the player does, and lets its field's intro end.
    /// </summary>
    private void Play(int level, int unlocked)
    {
        Start();
        PlayerPrefs.SetInt("OpenLevel", level);
        PlayerPrefs.SetInt("CurrentUnlockedLevel", unlocked);
        Run("call CanvasGlobal GUIEvents Play");
        Engine.Frames(2);
        Engine.Wait(1.1f);
    }

    /// <summary>
    /// Switching the object off and on lets components that read the level when enabled refresh,
    /// and two frames let that and any rebuild finish.
    /// </summary>
    private void Reopen(string path)
    {
        Find(path).SetActive(false);
        Find(path).SetActive(true);
        Engine.Frames(2);
    }

    [Fact]
    public void TheLabelsFollowTheLimitAndTheLevel()
    {
        Play(3, 3);
        Assert.Equal("MOVES", TextOf("Labels/LimitLabel"));
        Assert.Equal("Moves", TextOf("Labels/LimitTerm"));
        Assert.True(Shown("Labels/MovesOrSeconds/Moves"));
        Assert.Equal("background_1", Find("Labels/Background").GetComponent<Image>().sprite.name);
        Assert.Equal("Level 3", TextOf("Labels/LevelNumber"));
        Assert.Equal("3", TextOf("GameField/Square4/CageHP"));
        // The cage label picks up cageHPPreview within a frame, without a Reopen.
        Level.squares[4].cageHPPreview = 2;
        Engine.Frames(1);
        Assert.Equal("2", TextOf("GameField/Square4/CageHP"));

        Level.limitType = LIMIT.TIME;
        Reopen("Labels");
        Assert.Equal("TIME", TextOf("Labels/LimitLabel"));
        Assert.Equal("Timer", TextOf("Labels/LimitTerm"));
        Assert.True(Shown("Labels/MovesOrSeconds/Seconds"));
        Assert.False(Shown("Labels/MovesOrSeconds/Moves"));
        // One call writes the count both to the labels and to the pause menu's copy.
        CanvasGlobalMenu.Instance.SetMoves_timerTxts("12", CanvasGlobalMenu.Instance.movesTxt);
        Assert.Equal("12", TextOf("Labels/MovesCount"));
        Assert.Equal("12", TextOf("CanvasGlobal/MenuPause/MovesCount"));
    }

    [Fact]
    public void TheTargetTextsShowTheTargetScoreAndDescription()
    {
        Play(3, 3);
        Assert.Equal("Target: 1000", TextOf("Labels/TargetScore"));
        Level.targetStars = 3;
        Reopen("Labels");
        Assert.Equal("Target: 3000", TextOf("Labels/TargetScore"));
        // With a cages target the text is back at 1000 though targetStars is still 3.
        Level.target = Target.CAGES;
        Reopen("Labels");
        Assert.Equal("Target: 1000", TextOf("Labels/TargetScore"));
        Run("call Labels/TargetDescription LocalizationCallBack UpdateDiscription1");
        Assert.Equal("Break all the glass blocks", TextOf("Labels/TargetDescription"));

        Level.ExtraFailedMoves = 5;
        Level.ExtraFailedSecs = 15;
        // The extra moves and seconds are set before the continue menu is activated, and its texts
        // carry them at once, with no frame run.
        CanvasGlobalMenu.Instance.MenuContinue.SetActive(true);
        Assert.Equal("+5 moves", TextOf("CanvasGlobal/MenuContinue/ExtraMoves"));
        Assert.Equal("+15 seconds", TextOf("CanvasGlobal/MenuContinue/ExtraSeconds"));
    }

    [Fact]
    public void TheFieldsIntroStartsThePlay()
    {
        Start();
        Run("call CanvasGlobal GUIEvents Play");
        Engine.Frames(2);
        // Two frames in, the intro still holds the game in PrepareGame; the 1.1-second wait that
        // Play also uses ends it.
        Assert.Equal(GameState.PrepareGame, Level.gameStatus);
        Engine.Wait(1.1f);
        Assert.Equal(GameState.Playing, Level.gameStatus);
    }

    [Fact]
    public void PauseOpensOnlyInPlainPlay()
    {
        // Level 7 has no tutorial, as LevelSevenHasNoTutorial checks, so it reaches plain play.
        Play(7, 7);
        Run("call CanvasGlobal GUIEvents Pause");
        Assert.True(Shown("CanvasGlobal/MenuPause"));
    }

    [Theory]
    [InlineData("popup")]
    [InlineData("moves")]
    [InlineData("tutorial")]
    public void PauseStaysClosedOutsidePlainPlay(string state)
    {
        Play(7, 7);
        LevelManager.PopupstopTimer = state == "popup";
        Level.limitType = LIMIT.MOVES;
        // Each row breaks one condition: a popup stopping the timer, a moves limit used up at 0,
        // or an active tutorial; the other rows keep 20 moves.
        Level.Limit = state == "moves" ? 0 : 20;
        Level.tuteEnabled = state == "tutorial";
        Run("call CanvasGlobal GUIEvents Pause");
        // PopupstopTimer is static and outlives the test, so it is set back before the assertion,
        // which may throw.
        LevelManager.PopupstopTimer = false;
        Assert.False(Shown("CanvasGlobal/MenuPause"));
    }

    [Fact]
    public void TheFirstLevelTeachesWithAPopupThenTheHand()
    {
        Play(1, 1);
        Assert.Contains("TutorialBegin 1", Log);
        Assert.True(Shown("Help/Popups/three_connect"));
        Assert.Equal("three_connect", Find("Help/Popups/three_connect/Animation").GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState.tracks[0].animation);
        // While the popup is up, dragging is blocked and its OK button stays hidden until 2.5
        // seconds have passed.
        Assert.True(Level.DragBlocked);
        Assert.False(Shown("Help/Popups/three_connect/OK"));
        Engine.Wait(2.5f);
        Assert.Equal("Connect spots of one colour!", TextOf("Help/Popups/three_connect/Message"));
        Assert.True(Shown("Help/Popups/three_connect/OK"));

        // Closing the popup starts the hand hint on squares 3, 4 and 5, with square 0 first among
        // the extra objects, and frees dragging.
        Run("call Help/Popups/three_connect GameObject SetActive false");
        Engine.Frames(2);
        Assert.True(Shown("Help/Hand"));
        Assert.Equal("Connect three spots: step 1", TextOf("Help/Hint/Description"));
        Assert.Equal(new[] { Level.squares[3], Level.squares[4], Level.squares[5] }, Help.instance.itemObj);
        Assert.Equal(new[] { Level.squares[0] }, Help.instance.extraObj.GetRange(0, 1));
        Assert.False(Level.DragBlocked);

        Engine.Wait(0.2f);
        // After a short wait, showing step 0 ends the tutorial: it logs TutorialComplete 1 and
        // hides the hand.
        Run("call Help Help Show 0");
        Engine.Wait(0.1f);
        Assert.Contains("TutorialComplete 1", Log);
        Assert.False(Shown("Help/Hand"));
    }

    [Fact]
    public void AReplayedLevelHasNoTutorial()
    {
        // Unlocked level 2 is past level 1, so level 1 counts as replayed.
        Play(1, 2);
        Assert.DoesNotContain("TutorialBegin", Log);
        Assert.False(Find("Help/TutorialPopup").activeSelf);
    }

    [Fact]
    public void TheShovelLevelTeachesTheBoosterWhenThePlayerHasOne()
    {
        Start();
        // The shovel count is written before Play, and the tutorial's next step depends on the
        // player having one.
        PlayerPrefs.SetInt("Shovel", 2);
        Play(5, 5);
        Run("call Help/Popups/shovel GameObject SetActive false");
        Engine.Frames(2);
        Assert.True(Shown("Help/BlackBoosterBackground"));
        Assert.False(Shown("Help/BlackBackground"));
        Assert.True(Level.tuteEnabled);
        Assert.Same(Find("Labels/Boosters/Shovel").transform, Find("Labels/Boosters").transform.GetChild(2));
        Assert.Equal(new[] { Level.squares[4] }, Help.instance.itemObj);

        Engine.Wait(0.2f);
        // Showing step 0 closes the booster background, turns the tutorial off and moves the hint
        // to step 2.
        Run("call Help Help Show 0");
        Engine.Frames(2);
        Assert.False(Shown("Help/BlackBoosterBackground"));
        Assert.False(Level.tuteEnabled);
        Assert.Equal("Dig with the shovel: step 2", TextOf("Help/Hint/Description"));
    }

    [Fact]
    public void WithoutAShovelTheShovelTutorialCompletes()
    {
        Play(5, 5);
        Run("call Help/Popups/shovel GameObject SetActive false");
        Engine.Frames(2);
        Assert.Contains("TutorialComplete 5", Log);
        Assert.False(Shown("Help/BlackBoosterBackground"));
    }

    [Fact]
    public void LevelSevenHasNoTutorial()
    {
        Play(7, 7);
        Assert.DoesNotContain("TutorialBegin", Log);
        Assert.False(Help.instance.help);
    }

    [Fact]
    public void TutorialPagesStopAtBothEnds()
    {
        Start();
        Run("call CanvasGlobal/Tutorial Tutorial Back");
        Assert.Equal("tutorial_page_1", Find("CanvasGlobal/Tutorial/Page").GetComponent<Image>().sprite.name);
        for (int i = 0; i < 5; i++)
        {
            Run("call CanvasGlobal/Tutorial Tutorial Next");
        }
        Assert.Equal("tutorial_page_4", Find("CanvasGlobal/Tutorial/Page").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void AnimationPagesWrapBothWays()
    {
        Start();
        CanvasGlobalMenu.Instance.gametutorial.SetActive(true);
        Spine.AnimationState animation = Find("CanvasGlobal/Gametutorial/Animation").GetComponent<Spine.Unity.SkeletonGraphic>().AnimationState;
        // One step back from the start lands on bomb and two forward from there on six_connect, so
        // the list wraps both ways.
        Run("call CanvasGlobal/Gametutorial TutorialAnimationInfo PreviousAnimation");
        Assert.Equal("bomb", animation.tracks[0].animation);
        Assert.Equal("Defuse the bombs", TextOf("CanvasGlobal/Gametutorial/Description"));
        Run("call CanvasGlobal/Gametutorial TutorialAnimationInfo NextAnimation", "call CanvasGlobal/Gametutorial TutorialAnimationInfo NextAnimation");
        Assert.Equal("six_connect", animation.tracks[0].animation);
        Assert.Equal("Connect six spots for a power", TextOf("CanvasGlobal/Gametutorial/Description"));
    }
}
