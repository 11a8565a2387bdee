/*
 * When enabled, initialises and starts ChartBoostAndroid once per run, and the static
 * AppController.chartBoost flag makes later enables in any scene skip it.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ChartBoostInit : UnityEngine.MonoBehaviour
{
    public ChartBoostInit()
    {
    }

    public virtual void OnEnable()
    {
        if (!AppController.chartBoost)
        {
            ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
            ChartBoostAndroid.onStart();
            // Set only after init and start, so re-entering this scene does not initialise again.
            AppController.chartBoost = true;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
