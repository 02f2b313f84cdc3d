// Stand-in for the ad network's SDK: the ad service is not rebuilt. It prints what it would show,
// and a rewarded video reports at once that it was watched.
using System;
using UnityEngine;

public static class AdNetwork
{
    public static void ShowInterstitial() => Debug.Log("Ad: interstitial");

    public static void ShowMoreGames() => Debug.Log("Ad: more games page");

    public static void ShowRewardedVideo(Action watched)
    {
        Debug.Log("Ad: rewarded video");
        watched();
    }
}
