/*
 * Handles the back key for each scene and copies AppController.SoundChk onto AudioListener.pause
 * every frame. In scene 1 the key quits, or opens the rate-us dialogue if the player has played
 * but not rated yet. In later scenes it loads the previous scene index.
 */
using UnityEngine;

[System.Serializable]
public class EscapeButton : UnityEngine.MonoBehaviour
{
    public int CurrentLevel = 0;

    public UnityEngine.GameObject RateUsDialogue;

    public EscapeButton()
    {
    }

    public virtual void Start()
    {
        // Without a saved key, the current AppController.RateUs value is kept.
        if (PlayerPrefs.HasKey("RateUs"))
            AppController.RateUs = PlayerPrefs.GetInt("RateUs");
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (CurrentLevel == 1)
            {
                // If RateUs is neither 0 nor 1 and isPlayed is nonzero, the key does nothing.
                if (AppController.RateUs == 1 || AppController.isPlayed == 0)
                    Application.Quit();
                else if (AppController.RateUs == 0)
                {
                    // Setting isDialogue blocks the touch handlers in Touch and
                    // SceneSelectionScript while the dialogue is open.
                    AppController.isDialogue = true;
                    RateUsDialogue.SetActive(true);
                }
            }

            else if (CurrentLevel > 1)
                Application.LoadLevel(CurrentLevel - 1);
        }

        if (AppController.SoundChk)
            AudioListener.pause = false;
        else if (AppController.SoundChk == false)
            AudioListener.pause = true;
    }

    public virtual void Main()
    {
    }
}
