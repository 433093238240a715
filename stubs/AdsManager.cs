// Stand-in for the game's ad service. No ad network is reached: it keeps whether the banner
// shows and how many ads were shown, and prints each call.
using UnityEngine;

public static class AdsManager
{
    public static bool bannerShown;
    public static int adsShown;

    public static void ShowBannerBC()
    {
        bannerShown = true;
        PlayerLoop.Say("banner shown");
    }

    public static void HideBannerBC()
    {
        bannerShown = false;
        PlayerLoop.Say("banner hidden");
    }

    public static void ShowAd()
    {
        adsShown++;
        PlayerLoop.Say("ad shown");
    }
}
