/*
 * Runs the in-level timer and score display, and decides when a level ends. Update counts Timer up
 * to 300 seconds, formats it as MM:SS beside the score, and tries one cached interstitial after 90
 * seconds. It ends the level as a loss at 300 seconds, or as a win once
 * AppController.LevelComplete reaches the target for the loaded level. Ending pauses time, writes
 * the score and result to AppController and shows NextBtn, and OnGUI draws the text on each GUI
 * pass.
 */
using UnityEngine;

[System.Serializable]
public class myGui : MonoBehaviour
{

    public GUIStyle bubbleStyle;

    public int fontSize;
    public Color fontColor;
    private string _bubbleTxt;
    private Vector3 rectPosition;
    private float Timer;
    private float Minutes;
    private float Seconds;
    private int Score;

    bool chartBoostShown = false;
    bool isCacheCallSent = false;

    public GameObject NextBtn;
    public void Awake()
    {
        // Computed only once, so the label keeps the screen height of this object's position at
        // load time.
        rectPosition = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        bubbleStyle.fontSize = Mathf.FloorToInt(AppController.getMWidth(fontSize));
        bubbleStyle.normal.textColor = fontColor;
        bubbleStyle.contentOffset = new Vector2(-AppController.getMWidth(89), -AppController.getMHeight(18));
    }

    void Start()
    {
    }

    void Update()
    {
        if (Timer < 300)
        {
            // Setting Time.timeScale to 0 at the end makes deltaTime 0, so Timer stops advancing
            // even though Update keeps running.
            Timer += Time.deltaTime;
            if (Timer > 90 && chartBoostShown == false)
            {
                // Set before the check so the ad is attempted only once, even when nothing was
                // cached.
                chartBoostShown = true;
                if (ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd"))
                    ChartBoostAndroid.showInterstitial("GameLoopEnd");
            }
            // For example, Timer 125.6 gives Minutes 2 and Seconds 5, shown as "02:05".
            Minutes = Mathf.Floor(Timer / 60);
            Seconds = Mathf.FloorToInt(Timer % 60);
            string ConvMin = Minutes.ToString();
            string ConvSec = Seconds.ToString();
            if (ConvMin.Length == 1)
                ConvMin = "0" + ConvMin;
            if (ConvSec.Length == 1)
                ConvSec = "0" + ConvSec;
            // Score is still 0 here until an end branch below assigns it.
            _bubbleTxt = ConvMin + ":" + ConvSec + "            " + Score;
        }
        // This block repeats every frame after the limit, and isCacheCallSent keeps the ad caching
        // to one call.
        if (Timer >= 300)
        {
            if (isCacheCallSent == false)
            {
                isCacheCallSent = true;
                CacheChartBoost();
            }
            Time.timeScale = 0;
            AppController.isPaused = true;
            // Minutes comes from the last counting frame: if that frame pushed Timer to 300 or
            // more, Minutes is 5 and Score is 200, otherwise Minutes is 4 and Score is 250.
            Score = (int)(1000 / Minutes);
            AppController.Score = Score;            
                AppController.WinOrLoose = "Loose";
            NextBtn.SetActive(true);
        }
        // Each loaded level index has its own LevelComplete target: 2 needs 33, 3 needs 46, 4
        // needs 44, 5 needs 36 and 6 needs 47.
        if (Application.loadedLevel == 2)
        {
            if (AppController.LevelComplete >= 33)
            { 
                if (isCacheCallSent == false)
                {
                    isCacheCallSent = true;
                    CacheChartBoost();
                }

                Time.timeScale = 0;
                AppController.WinOrLoose = "Win";
                // Minutes 2 gives 500 and Minutes 3 gives 333 after truncation, while 0 or 1
                // minute gives the full 1000.
                if (Minutes > 1)
                    Score = (int)(1000 / Minutes);
                else
                    Score = 1000;
                AppController.Score = Score;
                NextBtn.SetActive(true);
                AppController.isPaused = true;
            }
        }
        if (Application.loadedLevel == 3)
        {
            if (AppController.LevelComplete >= 46)
            {

                if (isCacheCallSent == false)
                {
                    isCacheCallSent = true;
                    CacheChartBoost();
                }
                Time.timeScale = 0;
                AppController.WinOrLoose = "Win";
                if (Minutes > 1)
                    Score = (int)(1000 / Minutes);
                else
                    Score = 1000;
                AppController.Score = Score;
                NextBtn.SetActive(true);
                AppController.isPaused = true;
            }
        }
        if (Application.loadedLevel == 4)
        {
            if (AppController.LevelComplete >= 44)
            { 

                if (isCacheCallSent == false)
                {
                    isCacheCallSent = true;
                    CacheChartBoost();
                }
                Time.timeScale = 0;

                AppController.WinOrLoose = "Win";
                if (Minutes > 1)
                    Score = (int)(1000 / Minutes);
                else
                    Score = 1000;
                AppController.Score = Score;
                NextBtn.SetActive(true);
                AppController.isPaused = true;
            }
        }
        if (Application.loadedLevel == 5)
        {
            if (AppController.LevelComplete >= 36)
            { 

                if (isCacheCallSent == false)
                {
                    isCacheCallSent = true;
                    CacheChartBoost();
                }
                Time.timeScale = 0;
                AppController.WinOrLoose = "Win";
                if (Minutes > 1)
                    Score = (int)(1000 / Minutes);
                else
                    Score = 1000;
                AppController.Score = Score;
                NextBtn.SetActive(true);
                AppController.isPaused = true;
            }
        }
        if (Application.loadedLevel == 6)
        {
            if (AppController.LevelComplete >= 47)
            { 

                if (isCacheCallSent == false)
                {
                    isCacheCallSent = true;
                    CacheChartBoost();
                }
                Time.timeScale = 0;
                AppController.WinOrLoose = "Win";
                if (Minutes > 1)
                    Score = (int)(1000 / Minutes);
                else
                    Score = 1000;
                AppController.Score = Score;
                NextBtn.SetActive(true);
                AppController.isPaused = true;
            }
        }
    }

    /// <summary>
    /// Requests caching for the GameLoopEnd and MainMenu interstitials, each only when it is not
    /// already cached.
    /// </summary>
    public void CacheChartBoost()
    {
        if (!ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd"))
            ChartBoostAndroid.cacheInterstitial("GameLoopEnd");
        if (!ChartBoostAndroid.hasCachedInterstitial("MainMenu"))
            ChartBoostAndroid.cacheInterstitial("MainMenu");
    }
    void OnGUI()
    {
        // GUI coordinates measure y from the top while WorldToScreenPoint measures it from the
        // bottom, hence Screen.height minus rectPosition.y.
        GUI.Label(new Rect(AppController.getMWidth(234), Screen.height - rectPosition.y, AppController.getMWidth(100), AppController.getMWidth(100)), _bubbleTxt, bubbleStyle);
    }
}
