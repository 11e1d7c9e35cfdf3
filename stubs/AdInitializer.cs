// A stand-in for the ad service, not the service: it shows no ad and gives no reward.
using UnityEngine;

public static class AdInitializer
{
    public static void ShowUnityAdIncentivized()
    {
        Debug.Log("Ad stand-in: rewarded video asked for; no ad is shown and no reward is given");
    }

    public static void ShowStartButtonPressAdd()
    {
        Debug.Log("Ad stand-in: start ad asked for; no ad is shown");
    }

    public static void ShowSelectionScreenEntredAd()
    {
        Debug.Log("Ad stand-in: selection ad asked for; no ad is shown");
    }
}
