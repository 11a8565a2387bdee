/*
 * Turns this object into a navigation button for level and result screens. When a touch begins
 * over its collider, it plays sound 0 if sound is on and then acts by ButtonNo. It goes to the
 * menu, steps AppController.levelCheck forward or back and loads that scene, or shows a
 * GameLoopEnd interstitial or the AdMobInt fallback and loads the win or lose scene. Detected
 * limits each touch to one action.
 */
using UnityEngine;

[System.Serializable]
public class Tch : UnityEngine.MonoBehaviour
{
    public int ButtonNo = 0;

    private bool Detected = true;

    public UnityEngine.GameObject AdMobInt;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.touchCount == 1)
        {
            var wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

            var touchPos = new Vector2(wp.x, wp.y);

            var phase = Input.GetTouch(0).phase;

            if (phase == TouchPhase.Began && Detected)
            {
                if (this.collider2D == Physics2D.OverlapPoint(touchPos))
                {
                	if(AppController.SoundChk)
                	SoundPoolInit.activity.Call<int>("playSound",new object[]{0,false});
                    if (ButtonNo == 0)
                    {
                        AppController.chartBoostMainMenu = true;
                        // Leaving from scene 7, the scene loaded below on a win, stores isPlayed
                        // as 1, so EscapeButton in scene 1 can then offer the rate-us dialogue
                        // instead of quitting.
                        if (Application.loadedLevel == 7)
                        {
                            PlayerPrefs.SetInt("isPlayed", 1);
                            AppController.isPlayed = PlayerPrefs.GetInt("isPlayed");
                        }
                        Application.LoadLevel(1);
                    }
                    else if (ButtonNo == 1)
                    {
                        // Requests the end-of-round interstitial ahead of time so ButtonNo 3 has
                        // one to show.
                        if (!ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd")) ChartBoostAndroid.cacheInterstitial("GameLoopEnd");
                        // Next: levelCheck 2 to 6 goes up by one, so 3 becomes 4 and loads scene
                        // 4; any other value is loaded unchanged.
                        if (AppController.levelCheck >= 2 && AppController.levelCheck <= 6)
                            AppController.levelCheck++;
                        Application.LoadLevel(AppController.levelCheck);
                    }
                    else if (ButtonNo == 2)
                    {
                        if (!ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd")) ChartBoostAndroid.cacheInterstitial("GameLoopEnd");
                        // Previous: levelCheck 3 to 7 goes down by one, so 2 stays 2 and scene 2
                        // reloads.
                        if (AppController.levelCheck > 2 && AppController.levelCheck <= 7)
                            AppController.levelCheck--;
                        Application.LoadLevel(AppController.levelCheck);
                    }
                    else if (ButtonNo == 3)
                    {
                        if (ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd")) ChartBoostAndroid.showInterstitial("GameLoopEnd");
                        else AdMobInt.SendMessage("CallAdMobInt");
                        // Any other WinOrLoose value, such as the "NULL" set by ResetValues, loads
                        // nothing.
                        if (AppController.WinOrLoose == "Win")
                            Application.LoadLevel(7);
                        if (AppController.WinOrLoose == "Loose")
                            Application.LoadLevel(8);
                    }
                }

                // Cleared after every began phase and rearmed below when the touch ends.
                Detected = false;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (!Detected)
                    Detected = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
