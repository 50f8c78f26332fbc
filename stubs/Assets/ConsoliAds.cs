// Stand-in for the ConsoliAds ad service: each ad it is asked to show prints a line, none shows after
// hideAllAds, and a shown rewarded video raises onRewardedVideoAdShownEvent. Its URLs and e-mail are
// example settings.
using UnityEngine;

public class ConsoliAds
{
    public delegate void RewardedVideoAdShown();

    public static event RewardedVideoAdShown onRewardedVideoAdShownEvent;

    public static ConsoliAds Instance = new ConsoliAds();

    public string productName = "Sniper";

    bool adsHidden;

    public void initialize(bool userConsent)
    {
        Debug.Log("ConsoliAds initialized with consent " + userConsent);
    }

    public void hideAllAds()
    {
        adsHidden = true;
        Debug.Log("ConsoliAds hides all ads");
    }

    public void HideBanner()
    {
        Debug.Log("ConsoliAds hides the banner");
    }

    public void ShowInterstitial(int sceneIndex)
    {
        if (!adsHidden)
            Debug.Log("ConsoliAds shows interstitial " + sceneIndex);
    }

    public void ShowBanner()
    {
        if (!adsHidden)
            Debug.Log("ConsoliAds shows the banner");
    }

    public void ShowRewardedVideo()
    {
        Debug.Log("ConsoliAds shows a rewarded video");
        if (onRewardedVideoAdShownEvent != null)
            onRewardedVideoAdShownEvent();
    }

    public string RateUsURL()
    {
        return "https://store.example/apps/sniper";
    }

    public string MoreFunURL()
    {
        return "https://store.example/developer/studio";
    }

    public string SupportEmail()
    {
        return "support@studio.example";
    }
}
