namespace GoogleMobileAds.iOS
{
    using Api;

    /// <summary>
    /// Native ad types.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Each flag selects one native ad type; in a new struct all three are false.
        /// </summary>
        public bool CustomTemplateAd;

        public bool AppInstallAd;

        public bool ContentAd;
    }
}
