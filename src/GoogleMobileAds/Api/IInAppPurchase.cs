namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Generic class representing a purchase result. The Google Mobile Ads
    /// provider_specific libraries will implement a class of their own, providing 
    /// accessors to purchase details.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Product identifier of this purchase. An IDefaultInAppPurchaseProcessor decides through
        /// IsValidPurchase whether a product id is processed at all.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Call this function when you are done verifying the in app purchase 
        /// and are releasing control to the SDK. 
        /// </summary>
        void FinishPurchase();
    }

    /// <summary>
    /// Custom in-app purchase processor.
    /// 
    /// Instances of this interface should be thread-safe, as the
    /// ProcessInAppPurchase can be called from any thread.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Handles a purchase event from the custom buy button. You are
        /// expected to verify the data provided by the callback and grant the
        /// item to the user if appropriate. 
        /// 
        /// This function will be invoked when a user triggers a purchase event
        /// via custom buy buttons.
        /// 
        /// This function can be invoked on any thread, so implementations need
        /// to be thread-safe. Developers are expected to call
        /// MobileAds.SetiOSAppPauseOnBackground(false) to prevent the app from
        /// pausing when the native store UI is presented. This will be
        /// necessary to allow the async purchase verificaiton to happen.
        /// </summary>
        /// <param name="purchase">Purchase details. Must call
        /// purchase.CompletePurchase(true) to resume application after verifying the
        ///     in-app purchase</param>
        /// <see cref="AdRequest.iOSPurchaseIdentifier"/> AdRequest.iOSPurchaseIdentifier
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    /// <summary>
    /// Default in-app purchase processor.
    /// 
    /// Instances of this interface should be thread-safe, as the
    /// ProcessInAppPurchase can be called from any thread.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Handles a completed in-app purchase event and verifies the purchase.
        /// 
        /// This function is invoked when a use places an in-app purchase order
        /// through a default Buy button. It is the responsibility of the in-app
        /// purchase processor to verify the purchase and any receipts it may need
        /// to.
        /// 
        /// This function can be invoked on any thread, so implementations need
        /// to be thread-safe. Developers are expected to call
        /// MobileAds.SetiOSAppPauseOnBackground(false) to prevent the app from
        /// pausing when the native store UI is presented. This will be
        /// necessary to allow the async purchase verificaiton to happen.
        /// </summary>
        /// <param name="result">Contains the in-app purchase details.
        ///     Must call result.finishPurchase after the
        ///     purchase has been verified.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if a purchase is valid with the specific product identifier.
        /// </summary>
        /// <returns>True to process the purchase for the product id, False
        /// otherwise.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android public key for verifying in-app purchases.
        /// 
        /// Does not need to be non-null if the application does not use in-app
        ///     purchases on the Android platform.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
