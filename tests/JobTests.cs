/*
 * Drives the game's scripts through the Host engine, one job per test. Each test builds a scene by
 * index from Add and Hidden objects, loads it with a first frame, then feeds frames of chosen
 * lengths, taps, drags or the back key. The assertions read the shared AppController fields, which
 * objects are active, PlayerPrefs, the drawn GUI label texts and the phone calls recorded in
 * Host.Calls. GameTest's constructor resets that static state first, so every test begins from the
 * same values.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

// One test a job of the game, through its scripts as a scene joins them.
public class JobTests : GameTest
{
    [Fact]
    public void BootLoadsTheMenuAfterOneSecond()
    {
        // Start's first frame is 0.02 s, so after 0.9 s more the clock reads 0.92 s and scene 0 is
        // still loaded; 0.2 s more brings it to 1.12 s.
        Start(0, () => Add<DelayedLevelLoader>("Loader", 0, 0));
        Frame(0.9f);
        Assert.Equal(0, Application.loadedLevel);
        Frame(0.2f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MusicPlaysOncePerRunAndStartsAgainAfterGameplayMusic()
    {
        SoundInit menuMusic = null;
        Scenes[1] = () => { Add<Audio>("Audio", 0, 0); menuMusic = Add<SoundInit>("MenuM", 0, 0); };
        Scenes[2] = () => Add<SoundInit>("GamePlayM", 0, 0);
        Load(2);
        // Looked up before Load(1), because Find skips destroyed objects; the reference is kept
        // and tested through its bool conversion.
        var gameplay = GameObject.Find("GamePlayM");
        Load(1);
        Assert.False((bool)gameplay);
        var music = (AudioSource)menuMusic.GetComponent(typeof(AudioSource));
        Assert.True(music.isPlaying && music.loop);
        // On the second pass through scene 1, menuMusic is rebound to that load's new SoundInit,
        // which is expected to get no AudioSource, while the first copy's source must still be
        // alive.
        Load(2);
        Load(1);
        Assert.True((bool)music);
        Assert.Null(menuMusic.GetComponent(typeof(AudioSource)));
    }

    [Fact]
    public void SoundSwitchSwapsTheIconsAndPausesTheListener()
    {
        GameObject on = null, off = null;
        Start(1, () =>
        {
            on = new GameObject("SoundOn");
            off = Hidden("SoundOff");
            Add<Touch>("Sound", 100, 100, t => { t.ButtonNo = 4; t.SoundOn = on; t.SoundOff = off; });
            Add<EscapeButton>("Back", 600, 600);
        });
        Tap(100, 100);
        Assert.True(off.activeSelf && AudioListener.pause);
        Assert.False(on.activeSelf || AppController.SoundChk || AppController.isSound);
        Tap(100, 100);
        Assert.True(on.activeSelf && AppController.SoundChk && AppController.isSound);
        Assert.False(off.activeSelf || AudioListener.pause);
        // Across both taps only one click sound is expected.
        Assert.Equal(new[] { "playSound(0, False)" }, Calls);
    }

    [Fact]
    public void MainMenuPlayCachesBothInterstitialsAndOpensLevelSelect()
    {
        Start(1, () => Add<Touch>("Play", 640, 360, t => t.ButtonNo = 1));
        Tap(640, 360);
        Assert.Equal(9, Application.loadedLevel);
        Assert.True(ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd"));
        Assert.True(ChartBoostAndroid.hasCachedInterstitial("MainMenu"));
    }

    [Fact]
    public void BackKeyOnTheMenuQuitsWhenNeverPlayed()
    {
        // AppController.isPlayed is 0 from the base constructor, which is the never-played case.
        Start(1, () => Add<EscapeButton>("Back", 0, 0, e => e.CurrentLevel = 1));
        Key(KeyCode.Escape);
        Assert.Equal(new[] { "Quit" }, Calls);
    }

    [Fact]
    public void RatingStoresTheRatingAndOpensTheStorePage()
    {
        GameObject dialogue = null;
        // Set before the scene loads, so the rating dialogue counts as open when the tap comes.
        AppController.isDialogue = true;
        Start(1, () =>
        {
            dialogue = new GameObject("RateUs");
            Add<RateUsDialogueBox>("Rate", 100, 100, r => { r.ButtonNo = 2; r.DialogueObject = dialogue; });
        });
        Tap(100, 100);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Equal(1, AppController.RateUs);
        Assert.False(dialogue.activeSelf || AppController.isDialogue);
        // Expected order: the click sound, the analytics event, then the store page.
        Assert.Equal(new[] { "playSound(0, False)", "generateGAEvent(UX, touch, RateUs, )",
            "OpenURL market://details?id=com.garvavex.kitchencleanup" }, Calls);
    }

    [Fact]
    public void LevelSelectShowsOnePanelAtATimeAndLoadsALevel()
    {
        GameObject[] panels = null;
        Start(9, () =>
        {
            panels = new[] { Hidden("One"), Hidden("Two"), Hidden("Three"), Hidden("Four"), Hidden("Five") };
            for (int no = 1; no <= 6; no++)
                Add<SceneSelectionScript>("Button" + no, no * 150, 100, s =>
                {
                    // Add runs set before it returns, so each button gets the current no even
                    // though the lambdas share the loop variable.
                    s.ButtonNo = no;
                    s.One = panels[0]; s.Two = panels[1]; s.Three = panels[2]; s.Four = panels[3]; s.Five = panels[4];
                });
        });
        for (int no = 1; no <= 5; no++)
        {
            // Button no sits at x = no * 150, and it should show panel no - 1 alone; Assert.Single
            // checks that the other four stay hidden.
            Tap(no * 150, 100);
            Assert.Equal(no - 1, System.Array.FindIndex(panels, p => p.activeSelf));
            Assert.Single(panels, p => p.activeSelf);
        }
        // 900 = 6 * 150, button 6, which loads level scene 2.
        Tap(900, 100);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void AdsStartOnceAndTheMenuFallsBackToAdMobThenTriesAgain()
    {
        Scenes[0] = () => Add<ChartBoostInit>("Init", 0, 0);
        Load(0);
        // A second load of the boot scene must not start Chartboost again.
        Load(0);
        Assert.Equal(new[] { "Chartboost init", "Chartboost onStart" }, Calls);
        Calls.Clear();
        AppController.chartBoostMainMenu = true;
        Start(1, () =>
        {
            var adMob = Add<AdMobInt>("AdMob", 0, 0).gameObject;
            Add<ChartboostCall>("Ads", 0, 0, c => c.CallAdMobInt = adMob);
        });
        // No MainMenu interstitial is cached yet, so AdMob is shown first and then one is cached.
        Assert.Equal(new[] { "showAdMobInterstitial()", "Chartboost cache MainMenu" }, Calls);
        Assert.False(AppController.chartBoostMainMenu);
        // After Start's 0.02 s the clock reads 5.92 s with no new call; 0.2 s more, 6.12 s, brings
        // the cached interstitial on screen.
        Frame(5.9f);
        Assert.Equal(2, Calls.Count);
        Frame(0.2f);
        Assert.Equal("Chartboost show MainMenu", Calls.Last());
    }

    [Fact]
    public void AnalyticsSendsOneScreenViewPerScene()
    {
        Start(1, () => Add<GAScreenLog>("Analytics", 0, 0, g => g.screenName = "MainMenu"));
        // A second frame must not send the screen view again.
        Frame();
        Assert.Equal(new[] { "generateGAScreenView(MainMenu)" }, Calls);
    }

    [Fact]
    public void ADraggedItemDroppedOnItsSlotIsPlaced()
    {
        SpriteRenderer slot = null;
        Start(2, () =>
        {
            Add<ItemDrag>("Cup", 100, 100, d => { d.gameObject.layer = 8; d.layerToDetect = 1 << 8; });
            slot = Add<OnTrigger>("Cup", 400, 100).gameObject.AddComponent<SpriteRenderer>();
            slot.color = new Color(1, 1, 1, 0.3f);
        });
        // The item is made before the slot of the same name, so Find returns the item.
        var item = GameObject.Find("Cup");
        Drag(100, 100, 400, 100);
        Assert.False(item.activeSelf);
        // The slot's alpha goes to 255, not 1, so the test checks for that value.
        Assert.Equal(255, slot.color.a);
        Assert.False(slot.collider2D.enabled);
        Assert.Equal(1, AppController.LevelComplete);
    }

    [Fact]
    public void TheSpongeOnItsTargetAnimatesAndCountsOnceASecondLater()
    {
        GameObject sponge = null;
        Start(2, () =>
        {
            // The sponge starts hidden and far from the plate, at 900, 600; tool button 4 shows
            // it.
            sponge = Add<SpriteRenderer>("Sponge", 900, 600).gameObject;
            sponge.SetActive(false);
            Add<CleaningToolSelector>("SpongeButton", 100, 100, c =>
            {
                c.ButtonNo = 4; c.ImageHint = Hidden("Hint"); c.CleaningBrush = Hidden("Brush"); c.Viper = Hidden("Viper"); c.Sponge = sponge;
            });
            var plate = Add<OnTrigger>("Plate", 400, 400).gameObject;
            plate.tag = "Sponge";
            plate.AddComponent<Animator>();
        });
        Tap(100, 100);
        Assert.True(sponge.activeSelf);
        sponge.transform.position = new Vector3(400, 400, 0);
        // Triggers fire on the frame after the move, when the boxes begin to overlap; the count
        // comes later.
        Frame();
        Assert.Contains("Plate Animator Start", Calls);
        Assert.Equal(0, AppController.LevelComplete);
        // 1.1 s later the delayed count has run.
        Frame(1.1f);
        Assert.Equal(1, AppController.LevelComplete);
        sponge.transform.position = new Vector3(900, 600, 0);
        // A frame apart from the plate clears the overlap, so moving back starts a new trigger:
        // the animation plays twice, but the count must stay at 1.
        Frame();
        sponge.transform.position = new Vector3(400, 400, 0);
        Frame(1.1f);
        Assert.Equal(2, Calls.Count(c => c == "Plate Animator Start"));
        Assert.Equal(1, AppController.LevelComplete);
    }

    [Fact]
    public void ScrubbingClearsPixelsUnderTheBrushOnACopy()
    {
        Texture2D art = new Texture2D(64, 64);
        art.SetPixels(Enumerable.Repeat(new Color(1, 1, 1, 1), 64 * 64).ToArray());
        SpriteRenderer dirt = null;
        Start(2, () =>
        {
            dirt = Add<SpriteEraser>("Dirt", 640, 360, e => e.dummyTexture = new Texture2D(8, 8)).gameObject.AddComponent<SpriteRenderer>();
            dirt.sprite = Sprite.Create(art, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), 100);
        });
        // The sprite is centred at 640, 360, so the tap lands on texel 32, 32 of the 64 x 64 art.
        // Texel 10, 10 lies outside the brush, and the art itself must stay opaque because the
        // eraser works on a copy.
        Tap(640, 360);
        var copy = dirt.sprite.texture;
        Assert.NotSame(art, copy);
        Assert.Equal(0, copy.GetPixel(32, 32).a);
        Assert.Equal(1, copy.GetPixel(10, 10).a);
        Assert.Equal(1, art.GetPixel(32, 32).a);
        Assert.Equal(new[] { "playSound(1, False)" }, Calls);
        // A wider screen leaves the height factor at 1, so a tap at the sprite's middle height clears its middle row.
        Screen.width = 2560;
        // Rebuilding scene 2 rebinds dirt to a new renderer on the untouched art.
        Load(2);
        Frame();
        Tap(592, 360);
        Assert.Equal(0, dirt.sprite.texture.GetPixel(32, 32).a);
    }

    [Fact]
    public void TidyingCountsTheMicrowaveAndTheFridgeArrangementOnce()
    {
        GameObject microwave = null, arranged = null, bottles = null;
        Start(2, () =>
        {
            microwave = Hidden("Microwave");
            Add<StillObjectsActiveByTouching>("Oven", 100, 100, s => { s.ButtonNo = 1; s.ArrangedMicrowaveOven = microwave; });
            bottles = new GameObject("Bottles");
            // The messy fridge and its arranged version share the spot 400, 100, but only the
            // active one can be hit, because hidden objects' colliders are skipped.
            var messy = Add<StillObjectsActiveByTouching>("Fridge", 400, 100, s => s.ButtonNo = 2);
            var tidy = Add<StillObjectsActiveByTouching>("ArrangedFridge", 400, 100, s => s.ButtonNo = 2);
            arranged = tidy.gameObject;
            arranged.SetActive(false);
            messy.ArrangedFridge = arranged; messy.ArrangedBottleFridge = bottles;
            tidy.UnArrangedFridge = messy.gameObject; tidy.ArrangedBottleFridge = bottles;
        });
        Tap(100, 100);
        Assert.True(microwave.activeSelf);
        Assert.False(GameObject.Find("Oven"));
        Tap(400, 100);
        Assert.True(arranged.activeSelf);
        Assert.False(bottles.activeSelf);
        // 2 = 1 for the microwave + 1 for the first fridge arrangement.
        Assert.Equal(2, AppController.LevelComplete);
        Tap(400, 100);
        Assert.True(bottles.activeSelf && GameObject.Find("Fridge"));
        Tap(400, 100);
        Assert.True(arranged.activeSelf);
        // Arranging the fridge a second time must not raise the count.
        Assert.Equal(2, AppController.LevelComplete);
    }

    [Fact]
    public void PeekingShowsTheArrangedObjectWhileTheFingerHolds()
    {
        GameObject peek = null;
        Start(2, () =>
        {
            peek = Hidden("Arranged");
            Add<TchDetection>("Peek", 100, 100, t => t.ArrangedObjects = new[] { peek });
        });
        Finger(100, 100, TouchPhase.Began);
        // A Stationary frame stands for the finger held down.
        Finger(100, 100, TouchPhase.Stationary);
        Assert.True(peek.activeSelf);
        Finger(100, 100, TouchPhase.Ended);
        Assert.False(peek.activeSelf);
    }

    [Fact]
    public void TheClocksShowTheWholeSecondsElapsed()
    {
        PlayLevel(2);
        // Added after the scene is built, so it wakes at once and starts on the next frame.
        var timer = Add<GameTimer>("Timer", 0, 0, t => t.gText = t.gameObject.AddComponent<GUIText>());
        // 0.02 s + 59.6 s = 59.62 s gives 59 whole seconds; the label pads both fields, the
        // GUIText does not.
        Frame(59.6f);
        Assert.Equal("00:59            0", Labels.Single());
        Assert.Equal("0:59", timer.gText.text);
        // 60.12 s rolls over to 1 minute, 0 seconds.
        Frame(0.5f);
        Assert.Equal("01:00            0", Labels.Single());
        Assert.Equal("1:0", timer.gText.text);
    }

    [Fact]
    public void AWonLevelShowsItsScoreAndNextGoesToTheFollowingLevel()
    {
        Start(9, () => Add<SceneSelectionScript>("Level4", 100, 100, s => s.ButtonNo = 8));
        // Scene 4 has no builder yet when tapped, so it loads empty; PlayLevel then gives it one
        // and loads it again.
        Tap(100, 100);
        PlayLevel(4);
        // The progress value this test uses for a won level; the frame that follows brings Next on
        // screen.
        AppController.LevelComplete = 44;
        Frame();
        Scenes[7] = () =>
        {
            Add<myGuiDialogueScreen>("Score", 640, 500, g => g.bubbleStyle = new GUIStyle());
            Add<Tch>("Next", 100, 100, t => t.ButtonNo = 1);
        };
        Tap(100, 100);
        Frame();
        Assert.Equal(7, Application.loadedLevel);
        Assert.Equal("1000", Labels.Single());
        Tap(100, 100);
        // Next on the score screen leads to scene 5, the level after 4.
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void TheScreenNeverSleepsAndTheCameraKeepsSixteenByNine()
    {
        // A 4:3 screen, 1024 x 768.
        Screen.width = 1024;
        Screen.height = 768;
        Start(2, () => Add<MultiRes>("MultiRes", 0, 0));
        Assert.Equal(-1, Screen.sleepTimeout);
        // 16 / 9 ≈ 1.778 is checked to three decimals, rather than the screen's 1.333.
        Assert.Equal(16.0 / 9, Camera.main.aspect, 3);
    }
}
