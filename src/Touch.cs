/*
 * Handles the main-menu buttons: start, more games, rate, and a sound toggle. Start resets
 * levelCheck to 2, matches the sound icons and AppController.SoundChk to AudioListener.pause, and
 * loads the saved isPlayed flag. While no dialogue is open, a touch that begins over the collider
 * plays sound 0 if sound is on and acts by ButtonNo. Detected makes each touch act only once.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class Touch : UnityEngine.MonoBehaviour
{
    public int ButtonNo = 0;

    private bool Detected = true;

    public UnityEngine.GameObject SoundOn;

    public UnityEngine.GameObject SoundOff;

    public Touch()
    {
    }

    public virtual void Start()
    {
        // Resets the level value that Tch steps, so next and previous count from scene 2.
        AppController.levelCheck = 2;
        // Only the paused case is handled here; otherwise the icons keep their state in the scene
        // and SoundChk keeps its value.
        if (AudioListener.pause)
        {
            SoundOff.SetActive(true);
            SoundOn.SetActive(false);
            AppController.SoundChk = false;
        }
        if (PlayerPrefs.HasKey("isPlayed"))
        AppController.isPlayed = PlayerPrefs.GetInt("isPlayed");
    }

    public virtual void Update()
    {
        if (!AppController.isDialogue && Input.touchCount == 1)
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
                    if (ButtonNo == 1)
                    {
                        // Both ad locations are requested before scene 9 loads, for the later show
                        // calls in ChartboostCall and Tch.
                        if (!ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd")) ChartBoostAndroid.cacheInterstitial("GameLoopEnd");
                        if (!ChartBoostAndroid.hasCachedInterstitial("MainMenu")) ChartBoostAndroid.cacheInterstitial("MainMenu");
                        Application.LoadLevel(9);
                    }
                    else if (ButtonNo == 2)
                    {
                        Application.OpenURL("market://search?q=pub:GARVAVEX");
                    }
                    else if (ButtonNo == 3)
                    {
                        // Logs a UX touch event labelled RateUs before the store page opens.
                        GoogleAnalytics.GAActivity.Call("generateGAEvent",new object[]{"UX","touch","RateUs",null});
                        Application.OpenURL("market://details?id=" + "com.garvavex.kitchencleanup");
                    }
                    //Sound On
                    else if (ButtonNo == 4)
                    {

                        // Flips SoundChk and isSound together and swaps which icon is shown;
                        // EscapeButton applies SoundChk to AudioListener.pause every frame.
                        if (AppController.SoundChk)
                        {

                            SoundOn.SetActive(false);
                            SoundOff.SetActive(true);
                            AppController.SoundChk = false;
                            AppController.isSound = false;
                        }
                        else if (AppController.SoundChk == false)
                        {

                            SoundOff.SetActive(false);
                            SoundOn.SetActive(true);
                            AppController.SoundChk = true;
                            AppController.isSound = true;

                        }
                    }
                }

                // Cleared after any began phase, hit or not, and rearmed below at touch end.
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
