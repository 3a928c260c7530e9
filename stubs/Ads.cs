// Stand-ins of the two ad services the scripts call (AdMob and Unity Ads): there is no ad network here, so
// each request is only logged.
using UnityEngine;

namespace GoogleMobileAds.Api { }

public class AdmobScript
{
    public static AdmobScript instance = new AdmobScript();

    public void showInterstitial() => Debug.Log("AdMob interstitial requested");

    public static void BannerTC() => Debug.Log("AdMob banner requested");
}

public static class UnityAdsHelper
{
    public static void ShowAd() => Debug.Log("Unity Ads video requested");
}
