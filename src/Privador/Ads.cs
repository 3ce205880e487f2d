/*
 * Fronts four ad networks (Unity Ads, AdMob, InMobi and Tappx) behind one lazily created Ads
 * singleton. Each network is wrapped in a nested class that its private getter creates, configures
 * and initializes on first access. Callers first request ads (RequestSplash, RequestInterstitial,
 * RequestRewardVideo, RequestBanner), and the Show methods later pick the first network that has
 * something loaded, in a fixed priority order. A rewarded result flows back through a
 * UnityAction<bool> stored on the wrapper and cleared after it fires. Closing an interstitial or
 * leaving the app from one hands control to MainMenu.Instance.GameEndInterstitial, and a missing
 * video brings up a popup built once from Resources.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Events;
using UnityEngine.Advertisements;

namespace Privador
{
    public class Ads
    {
        /// <summary>
        /// Backing field for Instance; it is created on the first read and then kept.
        /// </summary>
        private static Ads _instance;

        /// <summary>
        /// Each network wrapper stays null until its private getter of the same name first runs,
        /// and that getter also performs the network's setup.
        /// </summary>
        private PrivadorUnityAd _unityAds;
        private PrivadorADMobAd _adMobAds;
        private PrivadorInMobiAd _inMobiAds;
        private PrivadorTappxAd _tappxAds;

        /// <summary>
        /// Cached "Video not loaded" popup; ShowNoVideo_Popup builds it once and afterwards only
        /// reactivates it.
        /// </summary>
        private GameObject popUp;
        #region Ad Networks
        /// <summary>
        /// Wraps Unity Ads. Plain videos use the default placement, rewarded ones use the ZoneId
        /// placement, and the reward outcome is reported through AdCompletionEvent.
        /// </summary>
        public class PrivadorUnityAd
        {
            /// <summary>
            /// Placement id used only for rewarded shows; a null or empty value makes every
            /// rewarded readiness check return false.
            /// </summary>
            private string zoneId = "rewardedVideo";

            public string ZoneId
            {
                get { return zoneId; }
                set { zoneId = value; }
            }

            /// <summary>
            /// A rewarded check asks about zoneId; otherwise Advertisement.IsReady() with no
            /// argument checks the default placement.
            /// </summary>
            public bool IsUnityVideoAdReady(bool isRewardAd = false)
            {
                if (isRewardAd)
                {
                    if (string.IsNullOrEmpty(zoneId))
                    {
                        Debug.LogError("Reward Ad zone is not set. Please set it before calling Reward Ad");
                        return false;
                    }

                    return Advertisement.IsReady(zoneId);
                }

                return Advertisement.IsReady();
            }

            /// <summary>
            /// For rewarded shows the ad is started first and the callback is stored afterwards. If
            /// an earlier callback is still pending, the new one is not stored, the error is logged
            /// and the earlier callback stays in place. Non-rewarded shows use the default
            /// placement and never call back.
            /// </summary>
            public void ShowUnityVideoAd(bool isRewardAd, UnityAction<bool> onAdCompletionEvent = null)
            {
                if (isRewardAd)
                {
                    if (IsUnityVideoAdReady(isRewardAd: true))
                    {
                        ShowOptions showOptions = new ShowOptions();
                        showOptions.resultCallback = HandleShowResult;

                        Advertisement.Show(zoneId, showOptions);

                        if (onAdCompletionEvent != null)
                        {
                            if (AdCompletionEvent != null)
                            {
                                Debug.LogError("Reward call is not null !! \n Trying to assign new ??");
                                return;
                            }

                            AdCompletionEvent = onAdCompletionEvent;
                        }
                    }
                    else
                        Debug.Log("Reward Ad is not loaded");
                }
                else
                {
                    if (IsUnityVideoAdReady())
                        Advertisement.Show();
                }
            }

            /// <summary>
            /// Single pending listener for a rewarded show. ShowUnityVideoAd sets it and
            /// HandleShowResult resets it to null after each result, so a stored callback fires at
            /// most once.
            /// </summary>
            public UnityAction<bool> AdCompletionEvent;

            /// <summary>
            /// Finished maps to true, while Skipped and Failed both map to false. Clearing the
            /// field afterwards lets the next rewarded show store a fresh callback instead of
            /// hitting the pending-callback error.
            /// </summary>
            private void HandleShowResult(ShowResult result)
            {
                switch (result)
                {
                    case ShowResult.Finished:
                        Debug.Log("Video completed. Player can be rewarded.");
                        AdCompletionEvent.Invoke(true);
                        break;
                    case ShowResult.Skipped:
                        Debug.LogWarning("Video was skipped.");
                        AdCompletionEvent.Invoke(false);
                        break;
                    case ShowResult.Failed:
                        Debug.LogError("Video failed to show.");
                        AdCompletionEvent.Invoke(false);
                        break;
                }

                AdCompletionEvent = null;
            }
        }

        /// <summary>
        /// Wraps AdMob banner, interstitial, splash (a second InterstitialAd under its own unit id)
        /// and rewarded video. Every request reads the Android unit id fields, which the AdMobAds
        /// getter fills in.
        /// </summary>
        public class PrivadorADMobAd
        {
            public string adMobInterstitialAndroidID;
            public string adMobBannerAndroidID;
            public string adMobSplashAndroidID;
            public string adMobRewardVideoAndroidID;

            public string adMobInterstitail_iOS;
            public string adMobBanner_iOS;
            public string adMobSplash_iOS;
            public string adMobRewardVideo_iOS;

            InterstitialAd interstitial;
            BannerView bannerView;
            InterstitialAd splash;
            RewardBasedVideoAd rewardVideo;

            /// <summary>
            /// Set by the load callbacks and cleared on destroy or close; IsBannerLoaded and
            /// IsSplashAdLoaded report these flags rather than asking the SDK.
            /// </summary>
            bool isBannerAdLoaded = false;
            bool isSplashAdLoaded = false;

            #region Banner
            /// <summary>
            /// Shared failure handler for banner, interstitial and splash. It only logs the SDK
            /// message and changes no loaded flag.
            /// </summary>
            private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
            {
                Debug.Log("Adfailed to load:" + args.Message);
            }

            /// <summary>
            /// A null adSize falls back to AdSize.Banner, because a class instance cannot be a
            /// default parameter value. Each call builds a new BannerView and replaces the field;
            /// the previous view is not destroyed here, only by DestroyAdMobBannerAd.
            /// </summary>
            public void RequestBanner(AdSize adSize = null, AdPosition adPosition = AdPosition.TopLeft)
            {
                string bannerId = adMobBannerAndroidID;

                if (adSize == null)
                    adSize = AdSize.Banner;

                bannerView = new BannerView(bannerId, adSize, adPosition);

                // Called when an ad request has successfully loaded.
                bannerView.OnAdLoaded += OnAdMobBannerAdLoaded;
                // Called when an ad request failed to load.
                bannerView.OnAdFailedToLoad += OnAdFailedToLoad;

                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();

                // Load the banner with the request.
                bannerView.LoadAd(request);

                Debug.Log("Banner rquested : " + bannerId);
                Debug.Log("Banner Side : " + adSize + " : " + adPosition.ToString());
            }

            void OnAdMobBannerAdLoaded(object sender, System.EventArgs args)
            {
                isBannerAdLoaded = true;
            }

            /// <summary>
            /// Shows the banner only after OnAdLoaded has fired; before that it just logs, and the
            /// banner is not queued to appear later.
            /// </summary>
            public void ShowBannerAd()
            {
                Debug.Log("ShowBanner called");

                if (isBannerAdLoaded)
                    bannerView.Show();
                else
                    Debug.Log("Banner is not yet Loaded !!");
            }

            public bool IsBannerLoaded()
            {
                return isBannerAdLoaded;
            }

            /// <summary>
            /// Needs RequestBanner to have run, since bannerView is only created there.
            /// </summary>
            public void HideBannerAd()
            {
                bannerView.Hide();
            }

            /// <summary>
            /// The flag is cleared first so IsBannerLoaded reports false at once. The handlers are
            /// removed before Destroy so the dropped view can no longer set the flag.
            /// </summary>
            public void DestroyAdMobBannerAd()
            {
                if (bannerView != null)
                {
                    isBannerAdLoaded = false;
                    // Unsubscribe from events from the banner view.
                    bannerView.OnAdLoaded -= OnAdMobBannerAdLoaded;
                    bannerView.OnAdFailedToLoad -= OnAdFailedToLoad;

                    // Clean up banner when destroying.
                    bannerView.Destroy();
                }
            }
            #endregion

            #region Interstitial

            /// <summary>
            /// Builds a fresh InterstitialAd on each call and replaces the field. Readiness is read
            /// later from IsLoaded, not from a load handler.
            /// </summary>
            public void RequestInterstitial()
            {
                string interstitialId = adMobInterstitialAndroidID;
                // Initialize an InterstitialAd.
                interstitial = new InterstitialAd(interstitialId);

                interstitial.OnAdFailedToLoad += OnAdFailedToLoad;
                interstitial.OnAdClosed += onAdMobInterstitialClosed;
                interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
                interstitial.OnAdOpening += HandleInterstitialOpened;

                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();

                //Load the interstitial with the request.
                interstitial.LoadAd(request);

                Debug.Log("Interstitial requested : " + interstitialId);
            }

            public void ShowInterstitial()
            {
                Debug.Log("ShowInterst called");

                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                }
                else
                {
                    // Not loaded: the old interstitial is destroyed and a new request replaces
                    // it, and nothing is shown on this call.
                    Debug.Log("Interstitial is not yet Loaded !!");
                    DestroyAdMobInterstitialAd();
                    RequestInterstitial();
                    if (interstitial == null)
                    {
                        Debug.Log("Interstitial is empty");
                        return;
                    }
                }
            }

            /// <summary>
            /// Asks the SDK directly; RequestInterstitial must have run first, since interstitial
            /// is null until then.
            /// </summary>
            public bool IsInterstitialLoaded()
            {
                return interstitial.IsLoaded();
            }

            /// <summary>
            /// The handlers are detached before Destroy so callbacks from the dropped ad no longer
            /// reach MainMenu or start new requests.
            /// </summary>
            public void DestroyAdMobInterstitialAd()
            {
                if (interstitial != null)
                {
                    // Called when an ad request failed to load.
                    interstitial.OnAdFailedToLoad -= OnAdFailedToLoad;
                    //Called when the ad is closed.
                    interstitial.OnAdClosed -= onAdMobInterstitialClosed;
                    // Called when the ad click caused the user to leave the application.
                    interstitial.OnAdLeavingApplication -= HandleInterstitialLeftApplication;
                    // Called when an interstitial ad is about to be displayed.
                    interstitial.OnAdOpening -= HandleInterstitialOpened;

                    interstitial.Destroy();
                }
            }

            /// <summary>
            /// Closing the interstitial and leaving the app from it both end in
            /// MainMenu.Instance.GameEndInterstitial, so the game moves on either way.
            /// </summary>
            void onAdMobInterstitialClosed(object sender, System.EventArgs args)
            {
                MainMenu.Instance.GameEndInterstitial();
            }

            void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
            {
                MainMenu.Instance.GameEndInterstitial();
            }

            /// <summary>
            /// Starts loading the next interstitial as soon as this one opens, so the next load
            /// overlaps with the current display.
            /// </summary>
            public void HandleInterstitialOpened(object sender, System.EventArgs args)
            {
                RequestInterstitial();
            }
            #endregion

            #region Splash
            /// <summary>
            /// Unlike the interstitial, the splash tracks readiness through OnSplashAdLoaded and
            /// the isSplashAdLoaded flag.
            /// </summary>
            public void RequestSplashAd()
            {
                string splashId = adMobSplashAndroidID;
                // Initialize an InterstitialAd.
                splash = new InterstitialAd(splashId);

                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();

                splash.OnAdFailedToLoad += OnAdFailedToLoad;
                splash.OnAdClosed += OnSplashAdClosed;
                splash.OnAdLoaded += OnSplashAdLoaded;

                // Load the splash with the request.
                splash.LoadAd(request);

                Debug.Log("Splash requested : " + splashId);
            }

            /// <summary>
            /// Needs RequestSplashAd to have run first, since splash is null until then; an
            /// unloaded splash is only logged.
            /// </summary>
            public void ShowSplashAd()
            {
                if (splash.IsLoaded())
                {
                    splash.Show();
                }
                else
                {
                    Debug.Log("Splash is not yet Loaded !!");
                }
            }

            public void DestroySplashAd()
            {
                if (splash != null)
                {
                    splash.OnAdFailedToLoad -= OnAdFailedToLoad;
                    splash.OnAdClosed -= OnSplashAdClosed;
                    splash.OnAdLoaded -= OnSplashAdLoaded;

                    splash.Destroy();
                    Debug.Log("Splash Destroyed");
                }
            }

            public bool IsSplashAdLoaded()
            {
                return isSplashAdLoaded;
            }

            void OnSplashAdLoaded(object sender, System.EventArgs e)
            {
                isSplashAdLoaded = true;
            }

            /// <summary>
            /// A closed splash is used up: the flag drops and the ad is destroyed. IsSplashLoaded
            /// then stays false until RequestSplashAd loads a new one, and Ads.ShowInterstitial
            /// falls through to the other networks.
            /// </summary>
            void OnSplashAdClosed(object sender, System.EventArgs e)
            {
                isSplashAdLoaded = false;
                DestroySplashAd();
            }
            #endregion

            #region Rewarded Video

            /// <summary>
            /// Uses the SDK's shared RewardBasedVideoAd.Instance rather than a new object, so each
            /// call attaches the handler to that same instance.
            /// </summary>
            public void RequestInterstital_RewardVideo()
            {
                string rewardVideoId = adMobRewardVideoAndroidID;

                rewardVideo = RewardBasedVideoAd.Instance;

                rewardVideo.OnAdRewarded += OnRewardVideoAdRewarded;

                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();

                rewardVideo.LoadAd(request, rewardVideoId);

                Debug.Log("Reward Video Requested : " + rewardVideoId);
            }

            /// <summary>
            /// Only a granted reward calls back, and always with true. The listener is then cleared
            /// so it fires once, and the next reward video is requested straight away.
            /// </summary>
            void OnRewardVideoAdRewarded(object sender, Reward e)
            {
                if (onInterstitialRewardVideoFinishedEvent != null)
                    onInterstitialRewardVideoFinishedEvent(true);
                onInterstitialRewardVideoFinishedEvent = null;
                RequestInterstital_RewardVideo();
            }

            /// <summary>
            /// Needs RequestInterstital_RewardVideo to have run first, since rewardVideo is
            /// assigned only there.
            /// </summary>
            public bool IsInterstitialRewardVideoAd_Available()
            {
                return rewardVideo.IsLoaded();
            }

            public UnityAction<bool> onInterstitialRewardVideoFinishedEvent;

            /// <summary>
            /// A non-null callback replaces any earlier one, because the field is nulled before +=;
            /// passing null keeps a previously stored callback. When no video is loaded, nothing is
            /// shown and nothing calls back.
            /// </summary>
            public void ShowRewardVideoAd(UnityAction<bool> onAdCompletionEvent = null)
            {
                if (rewardVideo.IsLoaded())
                {
                    if (onAdCompletionEvent != null)
                    {
                        onInterstitialRewardVideoFinishedEvent = null;
                        onInterstitialRewardVideoFinishedEvent += onAdCompletionEvent;
                    }

                    rewardVideo.Show();
                }
                else
                {
                    Debug.Log("InterstitialRewardVideoAd is not yet loaded !!");
                }
            }
            #endregion
        }
        /// <summary>
        /// Wraps an InMobi interstitial; the InMobiAds getter starts the plugin and sets the
        /// Android placement id before any request can be made.
        /// </summary>
        public class PrivadorInMobiAd
        {
            public string inMobiInterstitialAndroidID;
            public string inMobiInterstitial_iOS;
            private InMobiAds.Api.InterstitialAd interstitialAd;

            /// <summary>
            /// Constructing the plugin with the account id is the whole initialization step; the
            /// object is not kept.
            /// </summary>
            public void InitializeInMobiAds(string accountId)
            {
                InMobiAds.Api.InMobiPlugin inMobi = new InMobiAds.Api.InMobiPlugin(accountId);
            }

            #region Interstital
            /// <summary>
            /// Replaces the ad object on each call and wires every handler. Only display, dismissal
            /// and leaving the app affect the game; the other handlers just log.
            /// </summary>
            public void RequestInterstitial()
            {
                string interstitialId = inMobiInterstitialAndroidID;
                interstitialAd = new InMobiAds.Api.InterstitialAd(interstitialId);

                interstitialAd.OnAdLoadSucceeded += HandleOnInterstitalAdLoadSucceeded;
                interstitialAd.OnAdLoadFailed += HandleInterstitalAdLoadFailed;

                interstitialAd.OnAdDisplayed += HandleInterstitalAdDisplayed;
                interstitialAd.OnAdDismissed += HandleInterstitalAdDismissed;
                interstitialAd.OnUserLeftApplication += HandleInterstitalUserLeftApplication;

                interstitialAd.OnAdReceived += HandleInterstitalAdReceived;
                interstitialAd.OnAdDisplayFailed += HandleInterstitalAdDisplayFailed;

                interstitialAd.LoadAd();
            }

            public bool IsInterstitialAdLoaded()
            {
                // False before the first request, as IsInterstitialLoaded asks before the ads start.
                return interstitialAd != null && interstitialAd.isReady();
            }

            /// <summary>
            /// Needs RequestInterstitial to have run; Ads.ShowInterstitial checks
            /// IsInterstitialAdLoaded before calling this.
            /// </summary>
            public void ShowInterstitialAd()
            {
                if (interstitialAd.isReady())
                    interstitialAd.Show();
                else
                    Debug.Log("PrivadorInMobi - Interstital is not ready yet");

            }

            private void HandleOnInterstitalAdLoadSucceeded(object sender, System.EventArgs args)
            {
                Debug.Log("PrivadorInMobi - InterstitalAdLoadSucceeded");
            }
            private void HandleInterstitalAdLoadFailed(object sender, InMobiAds.Api.AdLoadFailedEventArgs args)
            {
                Debug.Log("PrivadorInMobi - InterstitalAdLoadFailed");
            }

            private void HandleInterstitalAdReceived(object sender, System.EventArgs args)
            {
                Debug.Log("PrivadorInMobi - InterstitalAdReceived");
            }

            /// <summary>
            /// Display, dismissal and leaving the app each call GameEndInterstitial, so a single
            /// shown ad can trigger it more than once.
            /// </summary>
            private void HandleInterstitalAdDisplayed(object sender, System.EventArgs args)
            {

                Debug.Log("PrivadorInMobi - InterstitalAdDisplayed");
                MainMenu.Instance.GameEndInterstitial();
            }

            private void HandleInterstitalAdDisplayFailed(object sender, System.EventArgs args)
            {
                Debug.Log("PrivadorInMobi - InterstitalAdDisplayFailed");
            }

            private void HandleInterstitalAdDismissed(object sender, System.EventArgs args)
            {
                Debug.Log("PrivadorInMobi - InterstitalAdDismissed");
                MainMenu.Instance.GameEndInterstitial();
            }

            private void HandleInterstitalUserLeftApplication(object sender, System.EventArgs args)
            {
                Debug.Log("PrivadorInMobi - InterstitalUserLeftApplication");
                MainMenu.Instance.GameEndInterstitial();
            }

            #endregion
        }
        /// <summary>
        /// Wraps Tappx through TappxManagerUnity. Readiness is a plain flag set from outside
        /// through Ads.SetTappxInterstitial_Loaded, not something queried from the SDK.
        /// </summary>
        public class PrivadorTappxAd
        {
            /// <summary>
            /// Creates a GameObject carrying a TappxManagerUnity component. RequestInterstitial and
            /// ShowInterstitial reach it through TappxManagerUnity.instance, so this must run
            /// first, and the TappxAds getter makes sure it does.
            /// </summary>
            public void InitializeTappxAds()
            {
                new GameObject("TappxManagerUnity", typeof(TappxManagerUnity));
            }

            public void RequestInterstitial()
            {
                TappxManagerUnity.instance.loadInterstitial(false);
            }

            /// <summary>
            /// No member of this class sets it. It becomes true only through
            /// SetTappxInterstitial_Loaded(true), and Ads.ShowInterstitial resets it to false right
            /// after showing.
            /// </summary>
            public bool IsInterstitialAdLoaded { get; set; }

            public void ShowInterstitial()
            {
                TappxManagerUnity.instance.interstitialShow();
            }
        }
        #endregion

        /// <summary>
        /// Lazily creates the shared Ads object. The other members go through Instance rather than
        /// this, so they act on the shared object even when called on another Ads.
        /// </summary>
        public static Ads Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new Ads();
                return _instance;
            }
        }

        private PrivadorUnityAd UnityAds
        {
            get
            {
                if (_unityAds == null)
                    _unityAds = new PrivadorUnityAd();
                return _unityAds;
            }
        }
        /// <summary>
        /// Creating the AdMob wrapper also fills in its Android unit ids, so every request made
        /// through this getter has ids set.
        /// </summary>
        private PrivadorADMobAd AdMobAds
        {
            get
            {
                if (_adMobAds == null)
                {
                    _adMobAds = new PrivadorADMobAd();
                    _adMobAds.adMobInterstitialAndroidID = "ADMOB_INTERSTITIAL_ANDROID_UNIT_ID";
                    _adMobAds.adMobBannerAndroidID = "ADMOB_BANNER_ANDROID_UNIT_ID";
                    _adMobAds.adMobSplashAndroidID = "ADMOB_SPLASH_ANDROID_UNIT_ID";
                    _adMobAds.adMobRewardVideoAndroidID = "ADMOB_REWARDED_VIDEO_ANDROID_UNIT_ID";
                }

                return _adMobAds;
            }
        }
        /// <summary>
        /// First access starts the InMobi plugin with the account id and sets the placement id, so
        /// even a readiness query through this getter performs SDK setup.
        /// </summary>
        private PrivadorInMobiAd InMobiAds
        {
            get
            {
                if (_inMobiAds == null)
                {
                    _inMobiAds = new PrivadorInMobiAd();
                    _inMobiAds.InitializeInMobiAds("INMOBI_ACCOUNT_ID");
                    _inMobiAds.inMobiInterstitialAndroidID = "INMOBI_INTERSTITIAL_PLACEMENT_ID";
                }

                return _inMobiAds;
            }
        }
        /// <summary>
        /// First access creates the Tappx manager object, so IsInterstitialLoaded, ShowInterstitial
        /// and SetTappxInterstitial_Loaded can each create it as a side effect.
        /// </summary>
        private PrivadorTappxAd TappxAds
        {
            get
            {
                if (_tappxAds == null)
                {
                    _tappxAds = new PrivadorTappxAd();
                    _tappxAds.InitializeTappxAds();
                }

                return _tappxAds;
            }
        }

        /// <summary>
        /// Reflects the splash flag, which the load callback sets and closing the splash clears.
        /// </summary>
        public bool IsSplashLoaded
        {
            get
            {
                return (Instance.AdMobAds != null) ? Instance.AdMobAds.IsSplashAdLoaded() : false;
            }
        }

        /// <summary>
        /// Each operand goes through a lazy getter, so this query creates and starts the InMobi and
        /// Tappx wrappers if they do not exist yet. The AdMob operand also needs
        /// RequestInterstitial to have run.
        /// </summary>
        public bool IsInterstitialLoaded(bool skipAdMobAd)
        {
            // True when any network ShowInterstitial would use has one loaded; skipAdMobAd leaves
            // AdMob out, as ShowInterstitial does.
            return (skipAdMobAd ? false
                : ((Instance.AdMobAds != null) ? Instance.AdMobAds.IsInterstitialLoaded() : false))
                || ((Instance.InMobiAds != null) ? Instance.InMobiAds.IsInterstitialAdLoaded() : false)
                || ((Instance.TappxAds != null) ? Instance.TappxAds.IsInterstitialAdLoaded : false);
        }

        public bool IsBannerLoaded
        {
            get
            {
                return (Instance.AdMobAds != null) ? Instance.AdMobAds.IsBannerLoaded() : false;
            }
        }

        /// <summary>
        /// AdMob's reward video is checked first; Unity's rewarded placement is asked only when no
        /// AdMob wrapper exists. The AdMob check needs RequestRewardVideo to have run.
        /// </summary>
        public bool IsRewardVideoLoaded
        {
            get
            {
                return (Instance.AdMobAds != null) ? Instance.AdMobAds.IsInterstitialRewardVideoAd_Available()
                    : (Instance.UnityAds != null) ? Instance.UnityAds.IsUnityVideoAdReady(isRewardAd: true)
                    : false;
            }
        }

        /// <summary>
        /// Unity Ads is tried first for both kinds, using the rewarded or the default placement
        /// according to isReward. Next comes the AdMob interstitial for plain videos, or the AdMob
        /// reward video for rewarded ones. When nothing is ready, an analytics event named from the
        /// flag is logged (for example "NoVideoAdTrue", since a bool prints as True or False) and
        /// the popup is shown.
        /// </summary>
        public void ShowVideo(bool isReward, UnityAction<bool> onAdCompletionEvent = null)
        {
            if (Instance.UnityAds != null && Instance.UnityAds.IsUnityVideoAdReady(isReward))
            {
                Instance.UnityAds.ShowUnityVideoAd(isReward, onAdCompletionEvent);
            }
            else if (isReward == false
                && Instance.AdMobAds != null
                && Instance.AdMobAds.IsInterstitialLoaded() == true)
            {
                Instance.AdMobAds.ShowInterstitial();
            }
            else if (isReward == true
                && Instance.AdMobAds != null
                && Instance.AdMobAds.IsInterstitialRewardVideoAd_Available() == true)
            {
                Instance.AdMobAds.ShowRewardVideoAd(onAdCompletionEvent);
            }
            else
            {
                Debug.LogError("Either No VideoAd to show or No Adnetwork is Initilized. Is reward Ad : " + isReward);
                FlurryManager.Instance.LogEvent("NoVideoAd" + isReward);
                Instance.ShowNoVideo_Popup();
            }
        }

        public void ShowBanner()
        {
            if (Instance.AdMobAds != null)
            {
                Instance.AdMobAds.ShowBannerAd();
            }
            else
            {
                Debug.LogError("ShowBanner - No Adnetwork is Initilized.");
            }
        }

        public void HideBanner()
        {
            if (Instance.AdMobAds != null)
            {
                Instance.AdMobAds.HideBannerAd();
            }
        }

        /// <summary>
        /// Priority is AdMob splash, then InMobi, then Tappx, then AdMob interstitial, and
        /// skipAdMobAd removes both AdMob steps. Example: with skipAdMobAd true, InMobi not ready
        /// and the Tappx flag true, Tappx is shown and its flag is reset.
        /// </summary>
        public void ShowInterstitial(bool skipAdMobAd)
        {
            if (Instance.AdMobAds != null && Instance.IsSplashLoaded && !skipAdMobAd)
            {
                Instance.ShowSplash();
            }
            else if (Instance.InMobiAds != null && Instance.InMobiAds.IsInterstitialAdLoaded())
            {
                Instance.InMobiAds.ShowInterstitialAd();
            }
            else if (Instance.TappxAds != null && Instance.TappxAds.IsInterstitialAdLoaded)
            {
                Instance.TappxAds.ShowInterstitial();
                // Only outside code ever sets the Tappx flag, so it is cleared here to stop the
                // same ad from being offered again.
                Instance.TappxAds.IsInterstitialAdLoaded = false;
            }
            else if (Instance.AdMobAds != null && Instance.AdMobAds.IsInterstitialLoaded() && !skipAdMobAd)
            {
                Instance.AdMobAds.ShowInterstitial();
            }
            else
            {
                Debug.LogError("Either No InterstitialAd to show or No Adnetwork is Initilized.");
            }
        }

        public void ShowSplash()
        {
            if (Instance.AdMobAds != null)
            {
                Instance.AdMobAds.ShowSplashAd();
            }
            else
            {
                Debug.LogError("ShowSplash - No Adnetwork is Initilized.");
            }
        }

        /// <summary>
        /// Only AdMob takes reward video requests; count records whether any network was asked, and
        /// the error is logged when none was.
        /// </summary>
        public void RequestRewardVideo()
        {
            int count = 0;

            if (Instance.AdMobAds != null)
            {
                Instance.AdMobAds.RequestInterstital_RewardVideo();
                count++;
            }

            if (count <= 0)
            {
                Debug.LogError("RequestRewardVideo - No requests made because No Adnetwork is Initilized.");
            }
        }

        public void RequestBanner(AdPosition adPlacement = AdPosition.TopLeft)
        {
            int count = 0;

            if (Instance.AdMobAds != null)
            {
                Instance.AdMobAds.RequestBanner(null, adPlacement);
                count++;
            }

            if (count <= 0)
            {
                Debug.LogError("RequestBanner - No requests made because No Adnetwork is Initilized.");
            }
        }

        /// <summary>
        /// Asks all three interstitial networks, each of which loads on its own; ShowInterstitial
        /// later picks among them by priority. The Tappx request does not set its loaded flag,
        /// which arrives through SetTappxInterstitial_Loaded.
        /// </summary>
        public void RequestInterstitial()
        {
            int count = 0;

            if (Instance.AdMobAds != null)
            {
                Instance.AdMobAds.RequestInterstitial();
                count++;
            }

            if (Instance.InMobiAds != null)
            {
                Instance.InMobiAds.RequestInterstitial();
                count++;
            }

            if (Instance.TappxAds != null)
            {
                Instance.TappxAds.RequestInterstitial();
                count++;
            }

            if (count <= 0)
            {
                Debug.LogError("RequestInterstitial - No requests made because No Adnetwork is Initilized.");
            }
        }

        public void RequestSplash()
        {
            int count = 0;

            if (Instance.AdMobAds != null)
            {
                Instance.AdMobAds.RequestSplashAd();
                count++;
            }

            if (count <= 0)
            {
                Debug.LogError("RequestSplash - No requests made because No Adnetwork is Initilized.");
            }
        }

        /// <summary>
        /// Lets outside code report the Tappx load state, since PrivadorTappxAd has no SDK query of
        /// its own.
        /// </summary>
        public void SetTappxInterstitial_Loaded(bool isAdLoaded)
        {
            Instance.TappxAds.IsInterstitialAdLoaded = isAdLoaded;
        }

        /// <summary>
        /// Built only once: loaded from the LevelSelPopUp prefab in Resources, placed at fixed
        /// world coordinates, relabelled, its back button hidden and a PopUpHelper added. Later
        /// calls just reactivate it. Unity's == treats a destroyed object as null, so a destroyed
        /// popup is rebuilt.
        /// </summary>
        void ShowNoVideo_Popup()
        {
            if (popUp == null)
            {
                GameObject levSelPopup = Resources.Load("LevelSelPopUp") as GameObject;

                Vector3 levSelPopupPos = new Vector3(4.16f, -0.02f, -7.744655f);
                Vector3 levSelPopupScale = new Vector3(1.285462f, 0.653294f, 1.064432f);

                popUp = Object.Instantiate(levSelPopup);
                popUp.transform.position = levSelPopupPos;
                popUp.transform.rotation = Quaternion.identity;
                popUp.transform.localScale = levSelPopupScale;

                popUp.transform.FindChild("LevelSelMsg1").GetComponent<TextMesh>().text = "Video not loaded";
                popUp.transform.FindChild("LevelSelOkBttn/StoreOkText").GetComponent<TextMesh>().text = "OK";
                popUp.transform.FindChild("LevelSelBackBttn").gameObject.SetActive(false);
                popUp.AddComponent<PopUpHelper>();
            }

            popUp.SetActive(true);
        }
    }
}
