/*
 * Drags this object with one finger while the game is not paused. A touch that begins over its
 * collider on layerToDetect stores the offset from the finger to the object. Moved and stationary
 * phases then place the object at the finger position plus that offset, keeping its z. The grab
 * ends when the touch ends, is cancelled, or the finger count is not one.
 */
using UnityEngine;

[System.Serializable]
public class ItemDrag : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// True while this object is being held by the current touch.
    /// </summary>
    private bool detected;

    private Vector2 offset;

    public UnityEngine.LayerMask layerToDetect;

    public virtual void Update()
    {
        if (!AppController.isPaused)
        {
            if (Input.touchCount == 1)
            {
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                Vector2 touchPos = new Vector2(wp.x, wp.y);

                if (Input.GetTouch(0).phase == TouchPhase.Began && detected == false)
                {
                    if (this.collider2D == Physics2D.OverlapPoint(touchPos, layerToDetect))
                    {
                        // Example: with the object at (2, 1) and the touch at (1.5, 0.5), the
                        // offset is (0.5, 0.5), so the object keeps its place under the finger
                        // instead of jumping.
                        offset = new Vector2(this.transform.position.x - touchPos.x, this.transform.position.y - touchPos.y);
                        detected = true;
                    }
                }

                if (Input.GetTouch(0).phase == TouchPhase.Moved && detected)
                    this.transform.position = new Vector3(touchPos.x + offset.x, touchPos.y + offset.y, this.transform.position.z);

                // Stationary is handled too, so the object keeps following the finger even when
                // the camera or the object has moved.
                if (Input.GetTouch(0).phase == TouchPhase.Stationary && detected)
                    this.transform.position = new Vector3(touchPos.x + offset.x, touchPos.y + offset.y, this.transform.position.z);

                if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
                    detected = false;
            }

            else
            {
                // Zero or several fingers drop the grab, so a new single touch has to begin over
                // the object again.
                detected = false;
            }
        }
    }

    public virtual void Main()
    {
    }
}
