/*
 * Turns this object into a tap target that swaps itself for an arranged version while the game is
 * not paused. With ButtonNo 1 it hides itself, shows ArrangedMicrowaveOven and adds one to
 * AppController.LevelComplete. With ButtonNo 2 it switches fridge states through
 * AppController.FridgeActivate, showing or hiding the fridge and bottle objects. Detected allows
 * one action per touch and is rearmed at touch end.
 */
using UnityEngine;

[System.Serializable]
public class StillObjectsActiveByTouching : UnityEngine.MonoBehaviour
{
    public int ButtonNo = 0;

    private bool Detected = true;

    /// <summary>
    /// Counts this instance's switches from state 1 to state 2, and only the step that reaches 1
    /// adds to LevelComplete.
    /// </summary>
    private int arrangedCount = 0;

    public UnityEngine.GameObject ArrangedMicrowaveOven;

    public UnityEngine.GameObject UnArrangedFridge;

    public UnityEngine.GameObject ArrangedFridge;

    public UnityEngine.GameObject ArrangedBottleFridge;

    public virtual void Update()
    {
        if (!AppController.isPaused && Input.touchCount == 1)
        {
            var wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            var touchPos = new Vector2(wp.x, wp.y);
            var phase = Input.GetTouch(0).phase;


            if (phase == TouchPhase.Began && Detected)
            {
                if (this.collider2D == Physics2D.OverlapPoint(touchPos))
                {
                    if (ButtonNo == 1)
                    {
                        ArrangedMicrowaveOven.SetActive(true);
                        // Hiding its own GameObject also stops this Update, so the oven cannot
                        // count twice.
                        this.gameObject.SetActive(false);
                        AppController.LevelComplete++;
                    }
                    else if (ButtonNo == 2)
                    {
                        // FridgeActivate alternates between 1 and 2 on each tap; only the first switch
                        // from 1 to 2 adds to LevelComplete.
                        if (AppController.FridgeActivate == 2)
                        {
                            // Each branch hides this object, so a further tap lands on whichever
                            // object is shown next, while FridgeActivate, being static on
                            // AppController, carries the state between objects.
                            this.gameObject.SetActive(false);
                            UnArrangedFridge.SetActive(true);
                            ArrangedBottleFridge.SetActive(true);
                            AppController.FridgeActivate = 1;
                        }
                        else if (AppController.FridgeActivate == 1)
                        {
                            this.gameObject.SetActive(false);
                            ArrangedFridge.SetActive(true);
                            ArrangedBottleFridge.SetActive(false);
                            AppController.FridgeActivate = 2;
                            // Kept on this fridge, so its arrangement counts once a round.
                            arrangedCount++;
                            if (arrangedCount == 1) AppController.LevelComplete++;
                        }

                    }
                }
                // Cleared after any began phase, whether or not it was a hit.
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
