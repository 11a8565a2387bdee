/*
 * Turns a single screen touch on this object's 2D collider into a dialogue button press. ButtonNo
 * 1 hides the dialogue and quits the application. ButtonNo 2 records the rate flag, hides the
 * dialogue, logs a touch event and opens the store page. The Detected flag lets each touch fire at
 * most once, from its Began phase until it moves, ends or is canceled.
 */
using UnityEngine;

[System.Serializable]
public class RateUsDialogueBox : MonoBehaviour
{
    public int ButtonNo;
    bool Detected = true;

    public GameObject DialogueObject;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Only exactly one touch counts, so touches with two or more fingers are ignored entirely.
        if (Input.touchCount == 1)
        {
            var wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);

            var touchPos = new Vector2(wp.x, wp.y);
            if (Input.GetTouch(0).phase == TouchPhase.Began && Detected == true)
            {
                // Matches only when the collider that Physics2D.OverlapPoint returns at the
                // touch's world point is this object's own collider.
                if (collider2D == Physics2D.OverlapPoint(touchPos))
                {
                    if (AppController.SoundChk)
                        SoundPoolInit.activity.Call<int>("playSound", new object[] { 0, false });
                    // Any other ButtonNo still plays the click sound but does nothing else.
                    switch (ButtonNo)
                    {
                        case 1:
                            DialogueObject.SetActive(false);
                            AppController.isDialogue = false;
                            Application.Quit();
                            break;
                        case 2:
                            // The first press stores 1 under RateUs, and later presses reuse
                            // whatever value is already stored.
                            if (PlayerPrefs.HasKey("RateUs"))
                                AppController.RateUs = PlayerPrefs.GetInt("RateUs");
                            else
                            {
                                PlayerPrefs.SetInt("RateUs", 1);
                                AppController.RateUs = PlayerPrefs.GetInt("RateUs");
                            }
                            AppController.isDialogue = false;
                            DialogueObject.SetActive(false);
                            GoogleAnalytics.GAActivity.Call("generateGAEvent", new object[] { "UX", "touch", "RateUs", null });
                            Application.OpenURL("market://details?id=com.garvavex.kitchencleanup");
                            break;
                    }
                }
                // Cleared for any began touch, even one that missed this button. The Moved, Ended
                // or Canceled check below re-arms it.
                Detected = false;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                if (Detected == false)
                    Detected = true;
            }
        }
    }
}
