// Stand-in for the ads plug-in's interstitial manager: loads one interstitial at a time and logs
// what the player would see.
using UnityEngine;

public class AdMob_Manager
{
    public static readonly AdMob_Manager Instance = new AdMob_Manager();

    public bool IntIsLoading;
    public bool IntIsReady;

    private AdMob_Manager()
    {

    }

    /// <summary>
    /// Makes one interstitial ready at once; the request options mean nothing without a live ad
    /// network, so they change nothing here.
    /// </summary>
    public void LoadInterstitial(bool testAds, bool childDirected)
    {
        IntIsReady = true;
        Debug.Log("ad: interstitial loaded");
    }

    /// <summary>
    /// Shows the ready interstitial, if any, and uses it up; the option, like the request
    /// options, changes nothing here.
    /// </summary>
    public void ShowInterstitial(bool option)
    {
        if (IntIsReady)
        {
            Debug.Log("ad: interstitial shown");
            IntIsReady = false;
        }
    }
}
