using UnityEngine;

[System.Serializable]
public class AdMobInt : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Receives SendMessage("CallAdMobInt") where no Chartboost interstitial is cached, and asks the
    /// phone for an AdMob interstitial instead.
    /// </summary>
    public virtual void CallAdMobInt()
    {
        SoundPoolInit.activity.Call("showAdMobInterstitial");
    }
}
