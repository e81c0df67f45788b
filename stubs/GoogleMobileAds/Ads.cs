// Stands in for Google Mobile Ads (GoogleMobileAds.Api): plain ads that load at once and, when shown, open, reward (video) and close.
using System;

#pragma warning disable 67 // OnAdFailedToLoad: these ads never fail

namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchase
    {
    }

    public enum AdPosition { Top, Bottom }

    public enum Gender { Unknown, Male, Female }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner");
        public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");
        public static readonly AdSize IABBanner = new AdSize("IABBanner");
        public static readonly AdSize Leaderboard = new AdSize("Leaderboard");
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        readonly string name;

        AdSize(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        AdRequest() { }

        /// <summary>Takes the targeting calls and keeps nothing: these ads do not target.</summary>
        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    // What the plain ads share: they load at once and, when shown, open and close.
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;

        bool loaded;

        public void LoadAd(AdRequest request)
        {
            // Loading succeeds at once and ignores the request, so OnAdFailedToLoad never fires;
            // Google Mobile Ads loads over the network and can fail.
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            // Here Show opens, rewards and closes in one call and unloads the ad; in Google Mobile
            // Ads the ad stays up until the user closes it.
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            Reward();
            loaded = false;
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        internal virtual void Reward() { }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }
    }

    public class RewardBasedVideoAd : Ad
    {
        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LoadAd(request);
        }

        internal override void Reward()
        {
            if (OnAdRewarded != null) OnAdRewarded(this, EventArgs.Empty);
        }
    }
}
