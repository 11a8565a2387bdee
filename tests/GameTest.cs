using System;
using UnityEngine;
using Xunit;

// The engine and the game's shared state are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Resets the engine and the game's shared state before each test.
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

    // Loads a scene as the player would, and plays its first frame.
    protected static void Start(int index, Action build)
    {
        Host.Scenes[index] = build;
        Host.Load(index);
        Host.Frame();
    }
}
