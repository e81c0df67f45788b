/*
 * Drives Google Mobile Ads banner, interstitial and rewarded video ads from inspector settings and
 * admobConfig flags. Start turns the size enum into an AdSize. When showType is 1, Start also
 * requests an interstitial and a video, and the interstitial's load callback then shows it once.
 * For rewards, a caller stores a coroutine with AddAction and calls ShowVideo; the reward callback
 * starts the coroutine and clears it, and the close callback requests the next video. Most other
 * callbacks only print log strings.
 */
using System.Collections;
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdmobManager: Singleton<AdmobManager>
{
	/// <summary>
	/// Ad unit ids for the three formats; each is read when the matching Request method builds its
	/// ad.
	/// </summary>
	public string BANNER_ID;
	public string INTERSTITIAL_ID;
	public string VIDEO_ID;

	[Space(5)]
	public bool hideBannerLoaded;

	/// <summary>
	/// bannerShow, interShow and showType gate the public Show methods and the requests made at
	/// start.
	/// </summary>
	public AdmobConfig admobConfig;

	public AdPosition admobPosition;
	public AdBannerSize adSizeType;
	BannerView bannerView;

	InterstitialAd interstitial;
	RewardBasedVideoAd videoAds;

	AdSize adSize;
	int numberView;
	// Set at start with showType 1: the interstitial is shown once it has loaded.
	bool showInterLoaded;

	/// <summary>
	/// The object survives scene loads. When the search finds more than one manager, the object at
	/// index 1 of the result is destroyed.
	/// </summary>
	public override void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		AdmobManager[] objectAds = FindObjectsOfType<AdmobManager> ();
		if (objectAds.Length > 1) {
			Destroy (objectAds [1].gameObject);
		}
	}

	void Start ()
	{
		// RequestBanner passes adSize to the BannerView, so this mapping must run before any
		// banner is requested.
		switch (adSizeType) {
		case AdBannerSize.Banner:
			adSize = AdSize.Banner;
			break;
		case AdBannerSize.MediumRectangle:
			adSize = AdSize.MediumRectangle;
			break;
		case AdBannerSize.IABBanner:
			adSize = AdSize.IABBanner;
			break;
		case AdBannerSize.Leaderboard:
			adSize = AdSize.Leaderboard;
			break;
		case AdBannerSize.SmartBanner:
			adSize = AdSize.SmartBanner;
			break;
		}

		if (admobConfig.bannerShow) {
			
		}

		// With showType 1, an interstitial is requested at start and shown once it has loaded.
		if (admobConfig.showType == 1) {
			showInterLoaded = true;
			RequestInterstitial ();
			RequestVideo ();
		}
	}

	#region #### PUBLIC ####

	public void ShowBanner ()
	{
		if (!admobConfig.bannerShow)
			return;
		
		
	}

	public void HideBanner ()
	{
		
	}

	public void ShowInterstitial ()
	{
		if (!admobConfig.interShow)
			return;

	 	InterShow ();
	}
	/// <summary>
	/// When no video is loaded nothing happens, and any action stored by AddAction stays pending.
	/// </summary>
	public void ShowVideo()
	{
		if (videoAds != null && videoAds.IsLoaded()) {
			videoAds.Show();
		}
	}
	/// <summary>
	/// Both checks test for null first, so callers can check readiness before any Request method
	/// has run.
	/// </summary>
	public bool CheckVideo()
	{
		if (videoAds!=null&&videoAds.IsLoaded())
		{
			return true;
		}
		return false;
	}
	public bool CheckInterstitial()
	{
		if (interstitial != null && interstitial.IsLoaded())
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Ignores the interShow flag and calls IsLoaded on the field directly, so RequestInterstitial
	/// must have run first.
	/// </summary>
	public void ShowInterstitialDirect ()
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
			print (EncryptManager.decode ("KgEZSxEbHQofDA9CUwEcTxoKBg4BFQAHHA4dABJL"));
		}
	}

	void InterShow ()
	{
		if (interstitial == null)
			return;
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			if (admobConfig.showType == 1) {
				// Invoke finds the method by name on this component and calls it ten seconds after
				// the ad is shown.
				Invoke (EncryptManager.decode ("MQocWwYbHSoFEQtcABwGGx0EHg=="), 10);
			}
		} else {
			print (EncryptManager.decode ("KgEZSxEbHQofDA9CUwEcTxoKBg4BFQAHHA4dABJL"));
		}

	}

	/// <summary>
	/// Single slot for the coroutine to run after a reward; AddAction overwrites whatever was
	/// stored before.
	/// </summary>
	IEnumerator endVideoAction;

	public void AddAction (IEnumerator action)
	{
		endVideoAction = action;
	}
 
	#endregion

	#region #### LOAD AD ####
	public void RequestBanner() {
		string adUnitId = BANNER_ID;
		
		// Each call builds a new BannerView with the size chosen in Start and the position set in
		// the inspector.
		bannerView = new BannerView(adUnitId, adSize, admobPosition);

		// Register for ad events.
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;

		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}
	public void RequestInterstitial() {
		string adUnitId = INTERSTITIAL_ID;

		// Each call puts a new InterstitialAd in the field and registers its four callbacks before
		// loading.
		interstitial = new InterstitialAd(adUnitId);

		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;

		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}
	public void RequestVideo ()
	{
		string vidAdID = VIDEO_ID;

		// Each call creates a new RewardBasedVideoAd and wires its callbacks, so the field always
		// refers to the latest request.
		videoAds = new RewardBasedVideoAd ();

		videoAds.OnAdClosed += HandleVideoClosed;
		videoAds.OnAdFailedToLoad += HandleVideoFailedToLoad;
		videoAds.OnAdLoaded += HandleVideoLoaded;
		videoAds.OnAdOpening += HandleVideoOpened;
		videoAds.OnAdLeavingApplication += HandleVideoLeavingApp;

		videoAds.LoadAd (createAdRequest (), vidAdID);
		videoAds.OnAdRewarded += HandleVideoRewarded;
	}
	/// <summary>
	/// A new request is built each time. It registers the simulator and one more test device, a
	/// keyword, fixed gender and birthday targeting, a not-child-directed tag and one extra
	/// key-value pair; the string values come from EncryptManager.decode.
	/// </summary>
	private AdRequest createAdRequest ()
	{
		return new AdRequest.Builder ()
				.AddTestDevice (AdRequest.TestDeviceSimulator)
				.AddTestDevice (EncryptManager.decode ("U15fHVddX1RTXC9sMCwqKURUQB1HRVdUXRclJyUhKzU="))    // My test device.
				.AddKeyword (EncryptManager.decode ("BA4ASw=="))
				.SetGender (Gender.Male)
				.SetBirthday (new DateTime (1985, 1, 1))
				.TagForChildDirectedTreatment (false)
 				.AddExtra (EncryptManager.decode ("AAABQRE3CwQ="), EncryptManager.decode ("Wi1eHiUu"))
				.Build ();
	}
 
	#endregion



	#region #### EVENT ####

	/// <summary>
	/// With hideBannerLoaded set, a banner is hidden as soon as it finishes loading.
	/// </summary>
	public  void HandleAdLoaded(object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NKAcnCg9KFgxPCgIAHFpTAgQAAEcSAAJL"));
		if(hideBannerLoaded)
			HideBanner ();
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NLwICCQtKJwc9ChcAG1gWMQVDAFgBCxJFHBYGBgYbSwdIHgofDU5DFhscDhMASA4=") + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NKAckFQtAFgxPCgIAHFpTAgQAAEcSAAI="));
	}

	void HandleAdClosing(object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NKAcoCQFdGgYITxETF0AHUBMGBksNEwMB"));
	}

	public void HandleAdClosed(object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NKAcoCQFdFgxPCgIAHFpTAgQAAEcSAAI="));
	}

	public void HandleAdLeftApplication(object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NKAcnAAhaMhgfAx0GE1oaHw9DAFgBCxJFHBYGBgYbSwc="));
	}

	public  void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print(EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJPkESFAQHRUsSAAgRTgEAAAoEWAYMRw=="));
		// The flag is cleared before showing, so only the first interstitial load after Start
		// shows itself. The call still goes through ShowInterstitial and its interShow check.
		if (showInterLoaded) {
			showInterLoaded = false;
			ShowInterstitial ();
		}
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJNE8aHAQHMUEoCgcBThYTBgEZDhENCgYCEwtKUx8GGxxFH0sAAwAEABRE") + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print(EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJPV4WHgQHRUsSAAgRTgEAAAoEWAYM"));
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print(EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJMUIcAwgNAg4BEwMLGlMXBgwIRxUNDQ=="));
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print(EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJMUIcAwQHRUsSAAgRTgEAAAoEWAYM"));
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJPksVBCATFUINBgcRBxwLQwobSw0cSREOBgtHBQ0L"));
	} 

	#region video event

	public void HandleVideoLoaded (object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJPkESFAQHRUsSAAgRTgEAAAoEWAYMRw=="));
	}

	public void HandleVideoFailedToLoad (object sender, AdFailedToLoadEventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJNE8aHAQHMUEoCgcBThYTBgEZDhENCgYCEwtKUx8GGxxFH0sAAwAEABRE") + args.Message);
	}

	public void HandleVideoOpened (object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJPV4WHgQHRUsSAAgRTgEAAAoEWAYM"));
	}

	void HandleVideoClosing (object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJMUIcAwgNAg4BEwMLGlMXBgwIRxUNDQ=="));
	}

	/// <summary>
	/// Reloads the next video. The pending action stays until the reward callback runs it, which
	/// may come after the ad has closed.
	/// </summary>
	public void HandleVideoClosed (object sender, EventArgs args) {
		RequestVideo ();
	}

	/// <summary>
	/// The stored coroutine starts on this object and the slot is cleared, so a later reward does
	/// not run the same enumerator again.
	/// </summary>
	public void HandleVideoRewarded (object sender, EventArgs args) {
		Debug.Log ("Rewarded");
		if (endVideoAction != null) {
            StartCoroutine (endVideoAction);
            endVideoAction = null;
		}
	}

	public void HandleVideoLeftApplication (object sender, EventArgs args) {
		print (EncryptManager.decode ("Kw4DSg8NIA0fABxdBwEbBhUJPksVBCATFUINBgcRBxwLQwobSw0cSREOBgtHBQ0L"));
	}

	public void HandleVideoLeavingApp (object sender, EventArgs args) {
		
	}
	#endregion
	#endregion
}
