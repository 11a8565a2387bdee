/*
 * On Awake, resets the shared AppController level, score, completion, result and pause state,
 * restores normal time scale, and sets FridgeActivate back to 1.
 */
using UnityEngine;

[System.Serializable]
public class ResetValues : UnityEngine.MonoBehaviour
{
    public ResetValues()
    {
    }

    public virtual void Awake()
    {
        AppController.LevelNo = 0;
        AppController.Score = 0;
        AppController.LevelComplete = 0;
        AppController.WinOrLoose = "NULL";
        Time.timeScale = 1f;
        AppController.isPaused = false;
        AppController.FridgeActivate = 1;
    }

    public virtual void Main()
    {
    }
}
