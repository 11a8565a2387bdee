using System;
using UnityEngine;
using Xunit;

// The engine and the game's shared state are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Resets the engine and the game's shared state before each test, and builds small scenes.
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        SoundInit.AudioBegin = false;
        AppController.SoundChk = AppController.isSound = AppController.isEating = true;
        AppController.isDialogue = AppController.isPaused = AppController.chartBoost = AppController.chartBoostMainMenu = false;
        AppController.isPlayed = AppController.RateUs = AppController.LevelComplete = AppController.LevelNo = AppController.Score = 0;
        AppController.WinOrLoose = "NULL";
        AppController.FridgeActivate = 1;
        AppController.levelCheck = 2;
    }

    // An object with a 100 x 100 box collider at a point, and a script set as the inspector would.
    protected static T Add<T>(string name, float x, float y, Action<T> set = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<Collider2D>().size = new Vector2(100, 100);
        var c = go.AddComponent<T>();
        if (set != null) set(c);
        return c;
    }

    protected static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // Loads a scene as the player would, and plays its first frame.
    protected static void Start(int index, Action build)
    {
        Host.Scenes[index] = build;
        Host.Load(index);
        Host.Frame();
    }
}
