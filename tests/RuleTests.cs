/*
 * Tests that drive the game's scripts through the GameTest helpers. Start or PlayLevel loads a
 * scene and builds its objects. Frame advances play, and Tap, Drag, Finger and Key feed input.
 * Outcomes are read back from the static AppController fields, PlayerPrefs, the recorded Calls
 * list and the Labels. Because AppController is static, each test sets the fields it relies on
 * before loading a scene and reads them only after the frames or input that should change them.
 */
using System;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

// The rules that the jobs rest on: branches and limits where a fault could hide.
public class RoundRules : GameTest
{
    /// <summary>
    /// Each scene is paired with the LevelComplete count that wins it. Scenes 2 to 6 are the same
    /// ones the level buttons load in MenuRules.
    /// </summary>
    [Theory]
    [InlineData(2, 33)]
    [InlineData(3, 46)]
    [InlineData(4, 44)]
    [InlineData(5, 36)]
    [InlineData(6, 47)]
    public void EachLevelIsWonAtItsOwnCount(int scene, int count)
    {
        var next = PlayLevel(scene);
        // One short of the target must leave the round undecided, so the win is proven to fire at
        // the exact count and not earlier.
        AppController.LevelComplete = count - 1;
        Frame();
        Assert.Equal("NULL", AppController.WinOrLoose);
        Assert.False(next.activeSelf);
        AppController.LevelComplete = count;
        Frame();
        Assert.Equal("Win", AppController.WinOrLoose);
        // The win here comes within a single frame of starting, so this is the full score.
        Assert.Equal(1000, AppController.Score);
        // A win shows the next-level object and pauses the game, and the clock stops through
        // timeScale 0.
        Assert.True(next.activeSelf && AppController.isPaused);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AWinScoresAThousandUnderTwoMinutesThenAThousandOverTheMinutes()
    {
        // Just under two minutes still earns the full 1000.
        PlayLevel(2);
        Frame(119);
        AppController.LevelComplete = 33;
        Frame();
        Assert.Equal(1000, AppController.Score);
        PlayLevel(2);
        Frame(190);
        AppController.LevelComplete = 33;
        Frame();
        // At 190 seconds plus a frame the elapsed time is three whole minutes, and 1000 / 3 in
        // integers gives 333.
        Assert.Equal(333, AppController.Score);
    }

    [Fact]
    public void TheClockRunningOutLosesWithTwoHundredAndStops()
    {
        var next = PlayLevel(2);
        // 299 seconds is still inside the limit, so the round stays undecided until the clock
        // passes 300.
        Frame(299);
        Assert.Equal("NULL", AppController.WinOrLoose);
        // This takes the clock to 300.5 seconds, past five minutes, so the round is lost with a
        // score of 200.
        Frame(1.5f);
        Assert.Equal("Loose", AppController.WinOrLoose);
        Assert.Equal(200, AppController.Score);
        Assert.True(next.activeSelf && AppController.isPaused);
        // Losing caches interstitials for both the end-of-round and main-menu locations.
        Assert.True(ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd") && ChartBoostAndroid.hasCachedInterstitial("MainMenu"));
        // Ten more seconds leave the label at 05:00, so the clock stopped at the loss instead of
        // counting on.
        Frame(10);
        Assert.Equal("05:00            0", Labels[0]);
    }

    [Fact]
    public void TheRoundShowsACachedInterstitialAfterNinetySeconds()
    {
        ChartBoostAndroid.cacheInterstitial("GameLoopEnd");
        PlayLevel(2);
        // No show by 89 seconds but one by 91, so the interstitial fires as the clock crosses 90
        // seconds.
        Frame(89);
        Assert.DoesNotContain("Chartboost show GameLoopEnd", Calls);
        Frame(2);
        Assert.Contains("Chartboost show GameLoopEnd", Calls);
    }

    [Fact]
    public void LoadingALevelResetsTheRound()
    {
        // Every round field is given a non-default value first, so each assertion below shows that
        // ResetValues really cleared it.
        AppController.Score = 200; AppController.LevelComplete = 5; AppController.LevelNo = 3;
        AppController.WinOrLoose = "Loose"; AppController.isPaused = true; AppController.FridgeActivate = 2;
        Time.timeScale = 0;
        Start(3, () => Add<ResetValues>("Reset", 0, 0));
        Assert.Equal(0, AppController.Score + AppController.LevelComplete + AppController.LevelNo);
        Assert.Equal("NULL", AppController.WinOrLoose);
        Assert.False(AppController.isPaused);
        // FridgeActivate is reset to 1, not 0.
        Assert.Equal(1, AppController.FridgeActivate);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ResultButtonsPickTheSceneAndMenuStoresPlayedOnlyFromTheWonScene()
    {
        // With the round lost, button 3 on scene 2 loads scene 8 and shows the AdMob interstitial.
        AppController.WinOrLoose = "Loose";
        Start(2, () =>
        {
            var adMob = Add<AdMobInt>("AdMob", 0, 0).gameObject;
            Add<Tch>("Next", 100, 100, t => { t.ButtonNo = 3; t.AdMobInt = adMob; });
        });
        Tap(100, 100);
        Assert.Equal(8, Application.loadedLevel);
        Assert.Contains("showAdMobInterstitial()", Calls);
        // The menu button on scene 8 goes to scene 1 and flags the main-menu ad, but it leaves
        // isPlayed unstored.
        Start(8, () => Add<Tch>("Menu", 100, 100, t => t.ButtonNo = 0));
        Tap(100, 100);
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(PlayerPrefs.HasKey("isPlayed"));
        Assert.True(AppController.chartBoostMainMenu);
        // The same menu button on scene 7 stores isPlayed, both in AppController and in
        // PlayerPrefs.
        Start(7, () => Add<Tch>("Menu", 100, 100, t => t.ButtonNo = 0));
        Tap(100, 100);
        Assert.Equal(1, AppController.isPlayed);
        Assert.Equal(1, PlayerPrefs.GetInt("isPlayed"));
        // Previous loads the level one below levelCheck, so 4 gives scene 3.
        AppController.levelCheck = 4;
        Start(7, () => Add<Tch>("Previous", 100, 100, t => t.ButtonNo = 2));
        Tap(100, 100);
        Assert.Equal(3, Application.loadedLevel);
    }
}

public class MenuRules : GameTest
{
    [Fact]
    public void StoreButtonsOpenTheStoreAndATouchOffAButtonPressesNothing()
    {
        PlayerPrefs.SetInt("isPlayed", 1);
        Start(1, () =>
        {
            Add<Touch>("More", 100, 100, t => t.ButtonNo = 2);
            Add<Touch>("Rate", 400, 100, t => t.ButtonNo = 3);
        });
        Assert.Equal(1, AppController.isPlayed);
        // A tap away from both buttons must produce no sound, link or event.
        Tap(700, 500);
        Assert.Empty(Calls);
        Tap(100, 100);
        Tap(400, 100);
        // Each button plays its click first. Rate also sends an analytics event before it opens
        // the store page.
        Assert.Equal(new[] { "playSound(0, False)", "OpenURL market://search?q=pub:GARVAVEX", "playSound(0, False)",
            "generateGAEvent(UX, touch, RateUs, )", "OpenURL market://details?id=com.garvavex.kitchencleanup" }, Calls);
    }

    [Fact]
    public void APausedListenerShowsTheOffIconAndClicksStaySilent()
    {
        // A paused listener on entering the menu shows the off icon, turns SoundChk off and
        // silences the click.
        AudioListener.pause = true;
        GameObject on = null, off = null;
        Start(1, () =>
        {
            on = new GameObject("SoundOn");
            off = Hidden("SoundOff");
            Add<Touch>("Play", 100, 100, t => { t.ButtonNo = 1; t.SoundOn = on; t.SoundOff = off; });
        });
        Assert.True(off.activeSelf);
        Assert.False(on.activeSelf || AppController.SoundChk);
        Tap(100, 100);
        Assert.DoesNotContain("playSound(0, False)", Calls);
    }

    [Fact]
    public void BackKeyQuitsOnceRatedOpensTheDialogueOncePlayedAndElsewhereGoesBack()
    {
        GameObject dialogue = null;
        // With a stored rating and isPlayed set, Escape quits at once.
        PlayerPrefs.SetInt("RateUs", 1);
        AppController.isPlayed = 1;
        Start(1, () => Add<EscapeButton>("Back", 0, 0, e => { e.CurrentLevel = 1; e.RateUsDialogue = dialogue = Hidden("RateUs"); }));
        Key(KeyCode.Escape);
        Assert.Equal(new[] { "Quit" }, Calls);
        // Clearing the rating flag makes Escape open the rating dialogue. Calls still holds only
        // the earlier Quit.
        AppController.RateUs = 0;
        Key(KeyCode.Escape);
        Assert.True(dialogue.activeSelf && AppController.isDialogue);
        Assert.Single(Calls);
        // Anywhere else, Escape returns to scene 1.
        Start(9, () => Add<EscapeButton>("Back", 0, 0, e => e.CurrentLevel = 2));
        Key(KeyCode.Escape);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TheRatingDialogueCloseButtonQuitsWithoutRating()
    {
        GameObject dialogue = null;
        AppController.isDialogue = true;
        Start(1, () =>
        {
            dialogue = new GameObject("RateUs");
            Add<RateUsDialogueBox>("Close", 100, 100, r => { r.ButtonNo = 1; r.DialogueObject = dialogue; });
        });
        Tap(100, 100);
        Assert.False(dialogue.activeSelf || AppController.isDialogue);
        Assert.Contains("Quit", Calls);
        // Closing quits without storing the RateUs key.
        Assert.False(PlayerPrefs.HasKey("RateUs"));
    }

    [Fact]
    public void LevelButtonsLoadTheirLevelAndSetItButNotUnderADialogue()
    {
        // Level buttons 6 to 10 map to scenes 2 to 6, for example button 6 loads scene 2.
        for (int no = 6; no <= 10; no++)
        {
            Start(9, () => Add<SceneSelectionScript>("Level", 100, 100, s => s.ButtonNo = no));
            // An open dialogue blocks the tap, so the selection scene stays loaded.
            AppController.isDialogue = true;
            Tap(100, 100);
            Assert.Equal(9, Application.loadedLevel);
            AppController.isDialogue = false;
            Tap(100, 100);
            Assert.Equal(no - 4, Application.loadedLevel);
            Assert.Equal(no - 4, AppController.levelCheck);
        }
    }
}

public class PlayRules : GameTest
{
    [Fact]
    public void ADragStartsOnlyOnTheChosenLayerAndNotWhilePaused()
    {
        ItemDrag cup = null, pan = null;
        Start(2, () =>
        {
            // The cup sits on layer 8 and its mask is bit 8, so it can be dragged. The pan stays
            // on the default layer 0, so the same mask never matches it.
            cup = Add<ItemDrag>("Cup", 100, 100, d => { d.gameObject.layer = 8; d.layerToDetect = 1 << 8; });
            pan = Add<ItemDrag>("Pan", 400, 100, d => d.layerToDetect = 1 << 8);
        });
        // While paused, even the matching cup must not move.
        AppController.isPaused = true;
        Drag(100, 100, 100, 300);
        Assert.Equal(100, cup.transform.position.y);
        AppController.isPaused = false;
        Drag(400, 100, 400, 300);
        Assert.Equal(100, pan.transform.position.y);
        Drag(100, 100, 100, 300);
        Assert.Equal(300, cup.transform.position.y);
    }

    [Fact]
    public void ABasketItemDroppedOnTheBasketCounts()
    {
        GameObject apple = null;
        Start(2, () =>
        {
            // Mask 1 is bit 0, the default layer, so the apple itself is draggable.
            apple = Add<ItemDrag>("Apple", 100, 100, d => d.layerToDetect = 1).gameObject;
            apple.tag = "Basket";
            Add<OnTrigger>("Basket", 400, 100).gameObject.tag = "Basket";
        });
        // Dropping an item onto an object with the same Basket tag hides the item and adds one to
        // LevelComplete.
        Drag(100, 100, 400, 100);
        Assert.False(apple.activeSelf);
        Assert.Equal(1, AppController.LevelComplete);
    }

    [Fact]
    public void ToolButtonsShowOneToolTheHintOnlyWhileHeldAndFiveGoesToTheMenu()
    {
        GameObject[] tools = null;
        Start(2, () =>
        {
            tools = new[] { Hidden("Hint"), Hidden("Brush"), Hidden("Viper"), Hidden("Sponge") };
            for (int no = 1; no <= 5; no++)
                Add<CleaningToolSelector>("Tool" + no, no * 150, 100, c =>
                {
                    c.ButtonNo = no; c.ImageHint = tools[0]; c.CleaningBrush = tools[1]; c.Viper = tools[2]; c.Sponge = tools[3];
                });
        });
        for (int no = 1; no <= 4; no++)
        {
            // Pressing tool n shows only tools[n-1], so every other tool is hidden again.
            Finger(no * 150, 100, TouchPhase.Began);
            Assert.Equal(no - 1, Array.FindIndex(tools, t => t.activeSelf));
            Assert.Single(tools, t => t.activeSelf);
            Finger(no * 150, 100, TouchPhase.Ended);
        }
        // Releasing hides the hint, but the last tool, the sponge, stays shown.
        Assert.False(tools[0].activeSelf);
        Assert.True(tools[3].activeSelf);
        // The fifth button, at x 750, goes to the menu and flags the main-menu ad.
        Tap(750, 100);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(AppController.chartBoostMainMenu);
    }

    [Fact]
    public void PeekingAndTidyingDoNothingWhilePaused()
    {
        GameObject peek = null, microwave = null;
        // Pausing before the scene loads means neither the peek press nor the oven tap shows its
        // object.
        AppController.isPaused = true;
        Start(2, () =>
        {
            peek = Hidden("Arranged");
            Add<TchDetection>("Peek", 100, 100, t => t.ArrangedObjects = new[] { peek });
            microwave = Hidden("Microwave");
            Add<StillObjectsActiveByTouching>("Oven", 400, 100, s => { s.ButtonNo = 1; s.ArrangedMicrowaveOven = microwave; });
        });
        Finger(100, 100, TouchPhase.Began);
        Assert.False(peek.activeSelf);
        Finger(100, 100, TouchPhase.Ended);
        Tap(400, 100);
        Assert.False(microwave.activeSelf);
    }
}
