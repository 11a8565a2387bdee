using UnityEngine;

/// <summary>
/// The phone's Java activity, which sends the game's analytics screen views and events.
/// </summary>
public class GoogleAnalytics
{
    public static AndroidJavaObject GAActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
}
