using System;
using UnityEngine;
using Xunit;
using static UnityEngine.Host;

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
        Scenes[index] = build;
        Load(index);
        Frame();
    }

    // A level scene with its round reset, clock and hidden Next button; returns the button.
    protected static GameObject PlayLevel(int index)
    {
        GameObject next = null;
        Start(index, () =>
        {
            Add<ResetValues>("Reset", 0, 0);
            next = Add<Tch>("Next", 100, 100, t => t.ButtonNo = 3).gameObject;
            next.SetActive(false);
            Add<myGui>("Clock", 640, 680, g => { g.bubbleStyle = new GUIStyle(); g.NextBtn = next; });
        });
        return next;
    }

    protected static void Drag(float fromX, float fromY, float toX, float toY)
    {
        Finger(fromX, fromY, TouchPhase.Began);
        Finger(toX, toY, TouchPhase.Moved);
        Finger(toX, toY, TouchPhase.Ended);
    }
}
