// The start: plays the engine's part for one short session of the game, printing each scene it reaches
// and what the phone was asked to do. The scenes hold only what this path needs, with blank textures.
using System;
using System.Linq;
using UnityEngine;
using static UnityEngine.Host;

static class Program
{
    /// <summary>
    /// How many entries of Host.Calls have been printed already, so each Say prints only the calls
    /// made since the previous step.
    /// </summary>
    static int seen;

    // Prints a step, the scene loaded, and what the phone was asked to do since the last step.
    static void Say(string step)
    {
        Console.WriteLine("[scene " + Application.loadedLevel + "] " + step);
        foreach (var call in Calls.Skip(seen)) Console.WriteLine("    phone: " + call);
        seen = Calls.Count;
    }

    /// <summary>
    /// A square texture whose size * size pixels are all white with the given alpha; the Dirt
    /// sprite below uses alpha 1, so that every pixel starts opaque.
    /// </summary>
    static Texture2D Blank(int size, float alpha)
    {
        var texture = new Texture2D(size, size);
        texture.SetPixels(Enumerable.Repeat(new Color(1, 1, 1, alpha), size * size).ToArray());
        return texture;
    }

    static void Main()
    {
        // Each Scenes entry runs while Load builds that index, setting fields as the inspector
        // would; scene 0 is the boot scene.
        Scenes[0] = () =>
        {
            Add<SoundInit>("MenuM", 0, 0, s => s.SoundClip = new AudioClip { name = "Theme" });
            Add<ChartBoostInit>("ChartBoost", 0, 0);
            Add<GAScreenLog>("Analytics", 0, 0, g => g.screenName = "Boot");
            Add<DelayedLevelLoader>("Loader", 0, 0);
        };
        Scenes[1] = () =>
        {
            Add<Audio>("Audio", 0, 0);
            Add<GAScreenLog>("Analytics", 0, 0, g => g.screenName = "MainMenu");
            var adMob = Add<AdMobInt>("AdMob", 0, 0).gameObject;
            Add<ChartboostCall>("Ads", 0, 0, c => c.CallAdMobInt = adMob);
            // Back button of the menu, level 1, with its rate dialogue hidden.
            Add<EscapeButton>("Back", 0, 0, e => { e.CurrentLevel = 1; e.RateUsDialogue = Hidden("RateUs"); });
            var soundOn = new GameObject("SoundOn");
            var soundOff = Hidden("SoundOff");
            Add<Touch>("Sound", 1200, 640, t => { t.ButtonNo = 4; t.SoundOn = soundOn; t.SoundOff = soundOff; });
            Add<Touch>("Play", 640, 360, t => t.ButtonNo = 1);
        };
        Scenes[9] = () =>
        {
            Add<SceneSelectionScript>("Panel1", 200, 600, s =>
            {
                s.ButtonNo = 1;
                s.One = Hidden("One"); s.Two = Hidden("Two"); s.Three = Hidden("Three"); s.Four = Hidden("Four"); s.Five = Hidden("Five");
            });
            // Button 6 of the level select; JobTests expects it to load scene 2, the level built
            // below.
            Add<SceneSelectionScript>("Level2", 300, 300, s => s.ButtonNo = 6);
        };
        Scenes[2] = () =>
        {
            Add<ResetValues>("Reset", 0, 0);
            Add<MultiRes>("MultiRes", 0, 0);
            // The item sits on layer 8, and its mask is that layer's bit, 1 << 8 = 256, so a query
            // filtered by (mask & 1 << layer) finds it.
            Add<ItemDrag>("Cup", 200, 200, d => { d.gameObject.layer = 8; d.layerToDetect = 1 << 8; });
            // The slot has the same name as the item, but it is made later, so
            // GameObject.Find("Cup") still returns the item; its alpha of 0.3 is the faded look
            // that JobTests expects to become 255 once the item is dropped on it.
            Add<OnTrigger>("Cup", 500, 200).gameObject.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
            Add<CleaningToolSelector>("BrushButton", 1200, 100, c =>
            {
                c.ButtonNo = 2;
                c.ImageHint = Hidden("Hint"); c.CleaningBrush = Hidden("Brush"); c.Viper = Hidden("Viper"); c.Sponge = Hidden("Sponge");
            });
            var dirt = Add<SpriteEraser>("Dirt", 800, 450, e => e.dummyTexture = new Texture2D(8, 8));
            dirt.gameObject.AddComponent<SpriteRenderer>().sprite = Sprite.Create(Blank(64, 1), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), 100);
            var adMob = Add<AdMobInt>("AdMob", 0, 0).gameObject;
            var next = Add<Tch>("Next", 640, 100, t => { t.ButtonNo = 3; t.AdMobInt = adMob; });
            next.gameObject.SetActive(false);
            Add<myGui>("Clock", 640, 680, g => { g.bubbleStyle = new GUIStyle(); g.fontSize = 40; g.NextBtn = next.gameObject; });
        };
        Scenes[8] = () =>
        {
            Add<myGuiDialogueScreen>("Score", 640, 500, g => { g.bubbleStyle = new GUIStyle(); g.fontSize = 40; });
            Add<Tch>("Menu", 640, 200, t => t.ButtonNo = 0);
        };

        // Load builds scene 0 and wakes its scripts (Awake, OnEnable); their Start runs in the
        // Frame that follows.
        Load(0);
        Frame();
        Say("boot: music playing " + GameObject.Find("MenuM").GetComponent<AudioSource>().isPlaying);
        while (Application.loadedLevel == 0) Frame(0.1f);
        // One more frame lets the menu's scripts run Start before the music is checked again.
        Frame();
        Say("menu after " + Time.time.ToString("0.0") + " s; music still playing "
            + GameObject.Find("MenuM").GetComponent<AudioSource>().isPlaying);

        // Two taps on the switch: sound off, then back on, printing the state after each.
        for (int i = 0; i < 2; i++)
        {
            Tap(1200, 640);
            // Find returns null while SoundOff is hidden, so the printed icon is whichever of the
            // two is active.
            Say("sound switch: sound on " + AppController.SoundChk + ", listener paused " + AudioListener.pause
                + ", icon " + (GameObject.Find("SoundOff") ? "SoundOff" : "SoundOn"));
        }
        Tap(640, 360);
        Say("Play");

        Tap(200, 600);
        // The cast uses Object's bool conversion, which is false for the null that Find gives
        // while One is hidden.
        Say("panel button 1: panel One shown " + (bool)GameObject.Find("One"));
        Tap(300, 300);
        // Tap's last frame ends by loading scene 2; this frame runs the new scene's Start methods
        // before the reset values are read.
        Frame();
        Say("level 2 button: round reset (" + AppController.WinOrLoose + ", progress " + AppController.LevelComplete
            + "), screen sleep " + Screen.sleepTimeout + ", camera aspect " + Camera.main.aspect.ToString("0.000"));

        // A drag of 300 px in steps of 150 px, ending on the slot at 500, 200 and lifting there.
        Finger(200, 200, TouchPhase.Began);
        Finger(350, 200, TouchPhase.Moved);
        Finger(500, 200, TouchPhase.Moved);
        Finger(500, 200, TouchPhase.Ended);
        Say("dragged the cup onto its slot: progress " + AppController.LevelComplete);
        Tap(1200, 100);
        Say("brush button: brush shown " + (bool)GameObject.Find("Brush"));
        Tap(800, 450);
        var dirt = ((SpriteRenderer)GameObject.Find("Dirt").GetComponent(typeof(SpriteRenderer))).sprite.texture;
        int cleared = 0;
        // The sprite's 64 x 64 texture starts fully opaque, so every pixel with alpha 0 was
        // cleared by the single scrub tap. The texture is read through the renderer after the tap
        // because JobTests expects the eraser to swap in a copy.
        for (int x = 0; x < dirt.width; x++)
            for (int y = 0; y < dirt.height; y++)
                if (dirt.GetPixel(x, y).a == 0) cleared++;
        Say("scrubbed the dirt: " + cleared + " pixels cleared");
        // Labels holds the texts drawn by the last frame's OnGUI; the clock's text is taken as the
        // first.
        Say("clock: " + Labels[0]);

        while (!GameObject.Find("Next")) Frame(1);
        Say("clock ran out at " + Labels[0] + ": " + AppController.WinOrLoose + ", score " + AppController.Score
            + ", paused " + AppController.isPaused + ", time scale " + Time.timeScale);
        Tap(640, 100);
        // Tapping Next loads scene 8 at the end of its last frame; this frame lets the score
        // screen draw its label.
        Frame();
        Say("Next: the result shows " + Labels[0]);

        Tap(640, 200);
        // Button 0 on the score screen leads to another load; this frame runs the scene it reaches
        // before the last Say.
        Frame();
        Say("Menu");
    }
}
