/*
 * Shows ArrangedObjects[ButtonNo] while a touch over this collider is held, and hides it when the
 * touch ends or is cancelled; nothing runs while the game is paused or the finger count is not
 * one.
 */
using UnityEngine;

[System.Serializable]
public class TchDetection : UnityEngine.MonoBehaviour
{
    public int ButtonNo = 0;

    private bool Detected = true;

    public UnityEngine.GameObject[] ArrangedObjects;

    public virtual void Update()
    {
        if (!AppController.isPaused && Input.touchCount == 1)
        {
            var wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            var touchPos = new Vector2(wp.x, wp.y);

            var phase = Input.GetTouch(0).phase;
            // && binds tighter than ||, so every Began phase is checked, and a Moved phase only
            // while Detected is still true.
            if (phase == TouchPhase.Began || phase == TouchPhase.Moved && Detected)
            {
                if (this.collider2D == Physics2D.OverlapPoint(touchPos))
                {
                    // ButtonNo must be a valid index into ArrangedObjects, here and in the release
                    // branch.
                    ArrangedObjects[ButtonNo].SetActive(true);
                }
                Detected = false;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (!Detected)
                {
                    // Runs for any touch that passed the check above, hit or not, so the object is
                    // hidden again at every release.
                    ArrangedObjects[ButtonNo].SetActive(false);
                    Detected = true;
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
