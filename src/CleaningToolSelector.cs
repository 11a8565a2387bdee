/*
 * Turns this object into a tap button that picks a cleaning tool. When a touch begins over its 2D
 * collider, it plays sound 0 if sound is on. Then, by ButtonNo, it shows one of ImageHint,
 * CleaningBrush, Viper and Sponge and hides the other three, or with 5 it raises the main-menu ad
 * flag and loads scene 1. Detected lets a touch act only once, and the button rearms when the
 * touch ends or is cancelled.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class CleaningToolSelector : UnityEngine.MonoBehaviour
{
    public int ButtonNo = 0;

    /// <summary>
    /// True while the current touch has not been handled yet, cleared after a began phase and
    /// restored at touch end.
    /// </summary>
    private bool Detected = true;

    public UnityEngine.GameObject ImageHint;

    public UnityEngine.GameObject CleaningBrush;

    public UnityEngine.GameObject Viper;

    public UnityEngine.GameObject Sponge;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Only single-finger input counts; with two or more fingers nothing here runs, including
        // the release reset.
        if (Input.touchCount == 1)
        {
            var wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

            var touchPos = new Vector2(wp.x, wp.y);

            var phase = Input.GetTouch(0).phase;

            if (phase == TouchPhase.Began && Detected)
            {
                // OverlapPoint returns a single collider, so if another collider is returned at
                // that point this button does not react.
                if (this.collider2D == Physics2D.OverlapPoint(touchPos))
                {
                	if(AppController.SoundChk)
                	SoundPoolInit.activity.Call<int>("playSound",new object[]{0,false});
                    if (ButtonNo == 1)
                    {
                        // The hint stays visible only while the finger is held, because the
                        // release branch below hides it.
                        ImageHint.SetActive(true);
                        Sponge.SetActive(false);
                        Viper.SetActive(false);
                        CleaningBrush.SetActive(false);
                    }
                    else if (ButtonNo == 2)
                    {
                        CleaningBrush.SetActive(true);
                        ImageHint.SetActive(false);
                        Viper.SetActive(false);
                        Sponge.SetActive(false);
                    }
                    else if (ButtonNo == 3)
                    {
                        Viper.SetActive(true);
                        CleaningBrush.SetActive(false);
                        ImageHint.SetActive(false);
                        Sponge.SetActive(false);

                    }
                    else if (ButtonNo == 4)
                    {
                        Sponge.SetActive(true);
                        Viper.SetActive(false);
                        CleaningBrush.SetActive(false);
                        ImageHint.SetActive(false);
                    }
                    else if (ButtonNo == 5)
                    {
                        // ChartboostCall.Start reads and clears this flag in scene 1, and shows a
                        // MainMenu interstitial when it is set.
                        AppController.chartBoostMainMenu = true;
                        Application.LoadLevel(1);
                    }
                }

                // Cleared whether or not the tap hit, so the release branch hides ImageHint after
                // every touch, not only after hits.
                Detected = false;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (!Detected)
                {
                    ImageHint.SetActive(false);
                    Detected = true;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
