/*
 * Shows the MainMenu interstitial from ChartBoostAndroid, or sends CallAdMobInt to the
 * CallAdMobInt object when none is cached. On Start it does this only if
 * AppController.chartBoostMainMenu was raised, and then clears that flag. It then makes sure an
 * interstitial is being cached and schedules a second attempt six seconds later.
 */
using UnityEngine;

[System.Serializable]
public class ChartboostCall : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject CallAdMobInt;

    public ChartboostCall()
    {
    }

    public virtual void Start()
    {
        if (AppController.chartBoostMainMenu)
        {
            if (ChartBoostAndroid.hasCachedInterstitial("MainMenu")) ChartBoostAndroid.showInterstitial("MainMenu");
            else CallAdMobInt.SendMessage("CallAdMobInt");
            AppController.chartBoostMainMenu = false;
        }
        if (!ChartBoostAndroid.hasCachedInterstitial("MainMenu")) ChartBoostAndroid.cacheInterstitial("MainMenu");
        // Invoke looks the method up by this string, so it must match CallChartBost exactly.
        Invoke("CallChartBost", 6f);
    }

    public virtual void CallChartBost()
    {
        if (ChartBoostAndroid.hasCachedInterstitial("MainMenu")) ChartBoostAndroid.showInterstitial("MainMenu");
        else CallAdMobInt.SendMessage("CallAdMobInt");
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
