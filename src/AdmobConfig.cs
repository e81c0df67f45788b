using System;

/// <summary>
/// Which ads AdmobManager shows: the banner, interstitials, and with showType 1 an interstitial at
/// start.
/// </summary>
[Serializable]
public class AdmobConfig
{
    public bool bannerShow;
    public bool interShow;
    public int showType;
}

public enum AdBannerSize
{
    Banner,
    MediumRectangle,
    IABBanner,
    Leaderboard,
    SmartBanner
}
