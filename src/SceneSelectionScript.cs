/*
 * Turns this object into a button on a selection screen. While no dialogue is open, a touch that
 * begins over its collider acts by ButtonNo. Values 1 to 5 show the matching object of One to Five
 * and hide the rest, and values 6 to 10 record a level in AppController.levelCheck and load scenes
 * 2 to 6. Detected limits each touch to one action and is rearmed when the touch ends or is
 * cancelled.
 */
using UnityEngine;

[System.Serializable]
public class SceneSelectionScript : UnityEngine.MonoBehaviour
{
    public int ButtonNo = 0;

    /// <summary>
    /// Rearm flag, true until a began phase has been handled.
    /// </summary>
    private bool Detected = true;

    public UnityEngine.GameObject One;

    public UnityEngine.GameObject Two;

    public UnityEngine.GameObject Three;

    public UnityEngine.GameObject Four;

    public UnityEngine.GameObject Five;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // AppController.isDialogue blocks taps while a dialogue such as the rate-us one from
        // EscapeButton is open; with two or more fingers nothing runs, so Detected is not rearmed
        // then.
        if (!AppController.isDialogue && Input.touchCount == 1)
        {
            var wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            var touchPos = new Vector2(wp.x, wp.y);
            var phase = Input.GetTouch(0).phase;

            if (phase == TouchPhase.Began && Detected)
            {
                if (this.collider2D == Physics2D.OverlapPoint(touchPos))
                {
                    // Maps buttons 6 to 10 onto levelCheck 2 to 6, the same numbers as the scenes
                    // they load; for example, ButtonNo 8 gives levelCheck 4 and loads scene 4, and
                    // Tch then steps next and previous from that value.
                    if (ButtonNo >= 6 && ButtonNo <= 10) AppController.levelCheck = ButtonNo - 4;
                    if (ButtonNo == 1)
                    {
                        One.SetActive(true);
                        Two.SetActive(false);
                        Three.SetActive(false);
                        Four.SetActive(false);
                        Five.SetActive(false);
                    }
                    else if (ButtonNo == 2)
                    {
                        Two.SetActive(true);
                        One.SetActive(false);
                        Three.SetActive(false);
                        Four.SetActive(false);
                        Five.SetActive(false);
                    }
                    else if (ButtonNo == 3)
                    {
                        Three.SetActive(true);
                        Two.SetActive(false);
                        One.SetActive(false);
                        Four.SetActive(false);
                        Five.SetActive(false);
                    }
                    else if (ButtonNo == 4)
                    {
                        Three.SetActive(false);
                        Two.SetActive(false);
                        One.SetActive(false);
                        Four.SetActive(true);
                        Five.SetActive(false);
                    }
                    else if (ButtonNo == 5)
                    {
                        Three.SetActive(false);
                        Two.SetActive(false);
                        One.SetActive(false);
                        Four.SetActive(false);
                        Five.SetActive(true);
                    }
                    else if (ButtonNo == 6)
                    {
                        // Each level button loads scene ButtonNo minus 4, which matches the
                        // levelCheck set above.
                        Application.LoadLevel(2);
                    }
                    else if (ButtonNo == 7)
                    {
                        Application.LoadLevel(3);
                    }
                    else if (ButtonNo == 8)
                    {
                        Application.LoadLevel(4);
                    }
                    else if (ButtonNo == 9)
                    {
                        Application.LoadLevel(5);
                    }
                    else if (ButtonNo == 10)
                    {
                        Application.LoadLevel(6);
                    }

                }

                // Cleared whether or not this button was hit.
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
