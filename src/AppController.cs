using UnityEngine;

/// <summary>
/// The game state that the scripts share across scenes.
/// </summary>
public class AppController
{
    public static bool SoundChk = true;
    public static bool isSound = true;
    public static bool isDialogue = false;
    public static bool isPaused = false;
    public static int isPlayed = 0;
    public static int RateUs = 0;
    public static int LevelComplete = 0;
    public static int LevelNo = 0;
    public static int Score = 0;
    public static string WinOrLoose = "NULL";
    public static int FridgeActivate = 1;
    public static int levelCheck = 2;
    public static bool isEating = true;
    public static bool chartBoost = false;
    public static bool chartBoostMainMenu = false;

    // Scale a length from the 1280 x 720 design screen to the device's screen.
    public static float getMWidth(float x)
    {
        return x * Screen.width / 1280f;
    }

    public static float getMHeight(float y)
    {
        return y * Screen.height / 720f;
    }
}
