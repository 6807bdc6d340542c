/*
 * Singleton that wraps the AdmobAd banner and interstitial calls and tracks each ad's state in
 * flags. Init reads a persisted on/off setting from PlayerPrefs and, when ads are on, sets up
 * AdMob for the current platform and requests one banner and one interstitial. Show calls display
 * a ready ad at once, or set a pending flag that the matching AdmobAdAgent receive callback acts
 * on when the ad arrives. The handlers are attached in OnEnable and detached in OnDisable. They
 * update the flags, retry failed loads while ads are on, request a new interstitial after each
 * dismissal, and log clicks to Google Analytics.
 */
using UnityEngine;

public  class  AdmobManager : MonoBehaviour
{
    #region Variables
    #region Public
    /// <summary>
    /// Set by the first manager to run Awake; any later manager destroys its own game object.
    /// </summary>
    public static AdmobManager Instance = null;

    // set the admob ads type
    public AdmobAd.BannerAdType BannerAdType;
    public AdmobAd.AdLayout BannerAdPosition;

    public bool debug;
    #endregion

    #region Getters and Setters
    /// <summary>
    /// True from OnReceiveAdInterstitial until OnPresentScreenInterstitial; while true,
    /// LoadInterstitial sends no new request.
    /// </summary>
    public bool isInterstitialReady
    {
        get { return _isInterstitialReady; }
        private set { _isInterstitialReady = value; }
    }

    public bool isInterstitialLoading
    {
        get { return _isInterstitialLoading; }
        private set { _isInterstitialLoading = value; }
    }

    public bool isInterstitialVisible
    {
        get { return _isInterstitialVisible; }
        private set { _isInterstitialVisible = value; }
    }

    /// <summary>
    /// A show request made while no interstitial was ready; OnReceiveAdInterstitial shows the ad
    /// and clears it.
    /// </summary>
    public bool showIfInterstitialReady
    {
        get { return _showIfInterstitialReady; }
        private set { _showIfInterstitialReady = value; }
    }

    public bool isBannerReady
    {
        get { return _isBannerReady; }
        private set { _isBannerReady = value; }
    }

    public bool isBannerLoading
    {
        get { return _isBannerLoading; }
        private set { _isBannerLoading = value; }
    }

    public bool isBannerVisible
    {
        get { return _isBannerVisible; }
        private set { _isBannerVisible = value; }
    }

    /// <summary>
    /// Set by ShowBanner when no banner is ready, cleared by OnReceiveAd after showing and by
    /// HideBanner.
    /// </summary>
    public bool showIfBannerReady
    {
        get { return _showIfBannerReady; }
        private set { _showIfBannerReady = value; }
    }

    /// <summary>
    /// Backed by an int holding 0 or 1, so the value goes straight into PlayerPrefs under
    /// "AdmobDisabled".
    /// </summary>
    public bool isAdvertsDisabled
    {
        get { return _isAdvertsDisabled == 1; }
        private set { _isAdvertsDisabled = value ? 1 : 0; }
    }
    #endregion

    #region Private

    #region These fields are used as a "cache" of all our getters and setters
    /// <summary>
    /// These fields are serialized so Unity stores them with the component, but they are hidden
    /// from the Inspector; the properties above are the only code that changes them.
    /// </summary>
    [SerializeField] [HideInInspector]
    private bool _isInterstitialReady;
    [SerializeField] [HideInInspector]
    private bool _isInterstitialLoading;
    [SerializeField] [HideInInspector]
    private bool _isInterstitialVisible;
    [SerializeField] [HideInInspector]
    private bool _showIfInterstitialReady;
    [SerializeField] [HideInInspector]
    private bool _isBannerReady;
    [SerializeField] [HideInInspector]
    private bool _isBannerLoading;
    [SerializeField] [HideInInspector]
    private bool _isBannerVisible;
    [SerializeField] [HideInInspector]
    private bool _showIfBannerReady;
    [SerializeField] [HideInInspector]
    private int _isAdvertsDisabled;
    #endregion

    /// <summary>
    /// Passed by reference to AdmobAdAgent.RetainGameObject in Awake. Because it is static, every
    /// manager instance shares it.
    /// </summary>
    private static bool _instanceFound = false;
    #endregion

    #region Adsfield
    /// <summary>
    /// InitAdMob passes one of these pairs to AdmobAd.Init, choosing the pair from
    /// Application.platform.
    /// </summary>
    public string BannerIdAndroid = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string InterstitialIdAndroid = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    public string BannerIdIOS = string.Empty;
    public string InterstitialIdIOS = string.Empty;
    #endregion
    #endregion

    #region Methods

    #region MonoBehaviour
    void Awake()
    {
        // The first manager becomes Instance and survives scene loads through DontDestroyOnLoad.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
            Debug.LogWarning("You have duplicate AdMob Managers in your scene!"); 
        }

        AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject, null);

        AdmobAd.Instance();
    }

    void OnEnable()
    {
        // The AdmobAdAgent events are static, so each handler added here is removed in OnDisable.
        // A disabled or destroyed manager then gets no callbacks.
        AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
    }
    void OnDisable()
    {
        AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
    }
    #endregion

    #region logic
    /// <summary>
    /// Initializes AdMob and Loads a banner and an interstitial.
    /// </summary>
    /// <param name="showBanner">Should we show banner after load?</param>
    /// <param name="showInterstitial">Should we show interstitial after load?</param>
	public void Init(bool showBanner = false, bool showInterstitial = false)
    {
        // On the first run the key is missing, so 0 (ads on) is written and later runs read it
        // back. When the stored value is 1, Init neither sets up AdMob nor loads anything.
        if (PlayerPrefs.HasKey("AdmobDisabled"))
        {
            _isAdvertsDisabled = PlayerPrefs.GetInt("AdmobDisabled");
        }
        else
        {
            _isAdvertsDisabled = 0;
            PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
        }

        if (!isAdvertsDisabled)
        {
            InitAdMob();
            LoadBanner(showBanner);
            LoadInterstitial(showInterstitial);
        }
    }

    /// <summary>
    /// Initializes AdMob by platform.
    /// </summary>
    public void InitAdMob()
    {
        // On platforms other than Android and iOS, such as the editor, no initialisation happens.
        if (Application.platform == RuntimePlatform.Android)
        {
            AdmobAd.Instance().Init(BannerIdAndroid, InterstitialIdAndroid);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            AdmobAd.Instance().Init(BannerIdIOS, InterstitialIdIOS);
        }
    }

    /// <summary>
    /// Loads an interstitial ad.
    /// </summary>
    /// <param name="showInterstitial">Should we show interstitial after load?</param>
    public void LoadInterstitial(bool showInterstitial = false)
    {
        // This guard stops duplicate requests. A second call made before the callback returns
        // sends nothing, and a ready ad is kept until it is presented.
        if (!isInterstitialLoading && !isInterstitialReady)
        {
            // Load the interstitial with our request
            AdmobAd.Instance().LoadInterstitialAd(true);
            isInterstitialLoading = true;
        }

        // This call does not wait for loading. A ready ad is shown at once; otherwise
        // ShowInterstitial marks it to be shown on arrival.
        if (showInterstitial)
        {
            ShowInterstitial();
        }
    }

    /// <summary>
    /// Shows an interstitial ad. If isInterstitialReady was true.
    /// </summary>
    public void ShowInterstitial()
    {
        if (isInterstitialReady)
        {
            AdmobAd.Instance().ShowInterstitialAd();
        }
        else
        {
            showIfInterstitialReady = true;
        }
    }

    /// <summary>
    /// Loads a banner ad.
    /// </summary>
    /// <param name="showBanner">Should we show banner after load?</param>
    public void LoadBanner(bool showBanner = false)
    {
        if (!isBannerLoading && !isBannerReady)
        {
            // Android places the banner with a layout enum, while iOS computes pixel offsets. For
            // example, with a screen 640 wide and 1136 high and a 320x50 ad, the two ints passed
            // are 543 and 80.
            if (Application.platform == RuntimePlatform.Android)
            {
                AdmobAd.Instance().LoadBannerAd(BannerAdType, BannerAdPosition, true);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Vector2 dimensions = AdmobAd.Instance().GetAdSizeInPixels(BannerAdType);
                AdmobAd.Instance().LoadBannerAd(BannerAdType, (int)((Screen.height * 0.5f) - (dimensions.y * 0.5f)), (int)((Screen.width * 0.25f) - (dimensions.x * 0.25f)), true);
            }
            // Stays true until the banner arrives or fails; on success isBannerReady becomes
            // true, which blocks reloading until DestroyBanner clears it.
            isBannerLoading = true;
        }
        if (showBanner)
        {
            ShowBanner();
        }
    }

    /// <summary>
    /// Shows a banner ad. If isBannerReady was true
    /// </summary>
    public void ShowBanner()
    {
        if (isBannerReady)
        {
            AdmobAd.Instance().ShowBannerAd();
        }
        else
        {
            showIfBannerReady = true;
        }
    }

    /// <summary>
    /// Hides an already shown banner.
    /// </summary>
    public void HideBanner()
    {
        // Clearing the pending flag means a banner that is still loading will not appear when it
        // arrives.
        isBannerVisible = false;
        showIfBannerReady = false;
        AdmobAd.Instance().HideBannerAd();
    }

    /// <summary>
    /// Refresh banner.
    /// </summary>
    public void RefreshBanner()
    {
        AdmobAd.Instance().RefreshBannerAd();
    }

    /// <summary>
    /// Destroys a banner ad.
    /// </summary>
    public void DestroyBanner()
    {
        // With isBannerReady cleared, the next LoadBanner call is allowed to request a new banner.
        isBannerReady = false;
        AdmobAd.Instance().DestroyBannerAd();
    }

    /// <summary>
    /// Disables all types of ads.
    /// </summary>
    public void DisableAllAds()
    {
        // The flag is persisted, so later Init calls skip loading. The failure handlers also check
        // it and stop retrying.
        AdmobAd.Instance().DisableAd();
        isAdvertsDisabled = true;
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
    }

    /// <summary>
    /// Enable all types of ads.
    /// </summary>
    public void EnableAllAds()
    {
        // This call requests no ad itself; it only re-enables AdmobAd and stores 0 under
        // "AdmobDisabled".
        AdmobAd.Instance().EnableAd();
        isAdvertsDisabled = false;
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
    }
    #endregion

    #region Callback handlers

    private void OnReceiveAd()
    {
        if (debug)
        {
            print(GetType() + " - OnReceiveAd() Fired.");
        }

        // Ready is set before ShowBanner runs, so a pending show takes the immediate-show branch
        // instead of setting the pending flag again.
        isBannerReady = true;
        isBannerLoading = false;
        if (showIfBannerReady)
        {
            ShowBanner();
            showIfBannerReady = false;
        }
    }

    private void OnFailedToReceiveAd(string error)
    {
        if (debug)
        {
            print(GetType() + " - OnFailedToReceiveAd() Fired. Error: " + error);
        }

        // Clearing the loading flag lets LoadBanner's guard pass. Passing showIfBannerReady keeps
        // any pending show request alive for the retried banner.
        isBannerLoading = false;
        if (!isAdvertsDisabled)
        {
            LoadBanner(showIfBannerReady);
        }
    }

    private void OnAdShown()
    {
        if (debug)
        {
            print(GetType() + " - OnAdShown() Fired.");
        }

        // Visibility follows what the agent reports, not what ShowBanner or HideBanner requested.
        isBannerVisible = true;
    }

    private void OnAdHidden()
    {
        if (debug)
        {
            print(GetType() + " - OnAdHidden() Fired.");
        }

        isBannerVisible = false;
    }

    private void OnLeaveApplication()
    {
        if (debug)
        {
            print(GetType() + " - OnLeaveApplication() Fired.");
        }
        GoogleAnalytics.Instance.LogEvent("AdMob Clicks","Banner clicked",string.Empty,0);
    }

    private void OnReceiveAdInterstitial()
    {
        if (debug)
        {
            print(GetType() + " - OnReceiveAdInterstitial() Fired.");
        }

        // Ready is set before the pending check, so ShowInterstitial displays the ad instead of
        // deferring again.
        isInterstitialReady = true;
        isInterstitialLoading = false;

        if (showIfInterstitialReady)
        {
            ShowInterstitial();
            showIfInterstitialReady = false;
        }
    }

    private void OnFailedToReceiveAdInterstitial(string error)
    {
        if (debug)
        {
            print(GetType() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + error);
        }

        // Loading must be cleared first, or the guard in LoadInterstitial would block the retry
        // below.
        isInterstitialLoading = false;

        // Retried with no delay or retry limit while ads are on.
        if (!isAdvertsDisabled)
        {
            LoadInterstitial(showIfInterstitialReady);
        }
    }

    private void OnPresentScreenInterstitial()
    {
        if (debug)
        {
            print(GetType() + " - OnPresentScreenInterstitial() Fired.");
        }

        // Clearing ready means the shown ad is not shown again, and lets the load in
        // OnDismissScreenInterstitial send a fresh request.
        isInterstitialReady = false;
        isInterstitialVisible = true;
    }

    private void OnDismissScreenInterstitial()
    {
        if (debug)
        {
            print(GetType() + " - OnDismissScreenInterstitial() Fired.");
        }

        isInterstitialVisible = false;
        // Preloads the next interstitial without showing it, so a later ShowInterstitial may find
        // one ready.
        LoadInterstitial(false);
    }

    private void OnLeaveApplicationInterstitial()
    {
        if (debug)
        {
            print(GetType() + " - OnLeaveApplicationInterstitial() Fired.");
        }
         GoogleAnalytics.Instance.LogEvent("AdMob Clicks","Interstitial clicked",string.Empty,0);
    }
    #endregion
    #endregion
}
