// Stand-in for the Chartboost ad plug-in's Android bridge, an ad service that can't be had here: it keeps
// which locations have an interstitial cached, and records in UnityEngine.Host.Calls what is started and shown.
using System.Collections.Generic;
using UnityEngine;

public static class ChartBoostAndroid
{
    internal static readonly HashSet<string> cached = new HashSet<string>();

    public static void init(string appId, string appSignature) { Host.Calls.Add("Chartboost init"); }

    public static void onStart() { Host.Calls.Add("Chartboost onStart"); }

    public static void cacheInterstitial(string location) { cached.Add(location); Host.Calls.Add("Chartboost cache " + location); }

    public static bool hasCachedInterstitial(string location) { return cached.Contains(location); }

    public static void showInterstitial(string location) { cached.Remove(location); Host.Calls.Add("Chartboost show " + location); }
}
