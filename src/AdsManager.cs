/*
 * Runs the game's ads from three networks (Unity Ads, Chartboost and Google Mobile Ads), its
 * in-app purchases through OpenIAB, Unity Analytics events, dialog pop-ups and scene loading, all
 * from one singleton that survives scene loads. Awake keeps the first instance, and Start then
 * initialises Unity Ads, Chartboost and AdMob, maps the skus and starts OpenIAB. Rewarded videos
 * on every network store the reward type and amount in shared fields before showing, and the
 * networks' result handlers raise OnRewardedVideoCallBack with those stored values. Each placement
 * method returns early when the "RemoveAds" pref is "true", and otherwise tries the networks in a
 * fixed order. A purchase runs from OpenIAB's success event to OnItemPurchased, whose handler here
 * writes unlock prefs, logs an analytics event and shows a pop-up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GoogleMobileAds.Api;
using UnityEngine.Advertisements; 

using ChartboostSDK;

using OnePF;

public class AdsManager : MonoBehaviour, AdsPlacement {

    /// <summary>
    /// Set in Awake to the first instance; any later copy destroys its own game object, so callers
    /// always reach this one.
    /// </summary>
    public static AdsManager Instance;

    /// <summary>
    /// Last outcome handed to OnRewardedVideoCallBack; each network's handler overwrites it before
    /// raising the event.
    /// </summary>
    private RewardVideoResults _rewardVideoResults;
    /// <summary>
    /// Set when a rewarded video is requested and echoed back unchanged in the callback; all three
    /// networks share it, so a second request before the first ends replaces the values reported
    /// for both.
    /// </summary>
    private RewardType _rewardType;
    private int _rewardValue;

    /// <summary>
    /// Parent for the loading overlay and every pop-up; LoadScene and the pop-up methods read its
    /// transform, so it must be set, by SetCanvas or the inspector, before they run.
    /// </summary>
    public GameObject CanvasObj;

    /// <summary>
    /// Template only; every pop-up method instantiates a fresh copy of its game object.
    /// </summary>
    public DialogBox DialogBox;

    //Load Scene
    public GameObject Loading;

    /// <summary>
    /// AdMob raises this only with Completed, Unity Ads with Completed, Skipped or Failed, and
    /// Chartboost on completion, dismissal or load failure, so a subscriber must check the result
    /// before granting anything.
    /// </summary>
    public delegate void OnRewardedVideo(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward);
    public event OnRewardedVideo OnRewardedVideoCallBack;

    public delegate void OnInappItemPurchase(bool _result, string _productID);
    /// <summary>
    /// Raised only from purchaseSucceededEvent, with true and the purchased sku; this class adds
    /// its own handler in OnEnable.
    /// </summary>
    public event OnInappItemPurchase OnItemPurchased;

    #region Scene Loading
    public void SetCanvas(GameObject _parent)
    {
        CanvasObj = _parent;
    }

    public GameObject GetCanvas()
    {
        return CanvasObj;
    }

    public void LoadScene(string sceneName)
    {
        // The overlay is created and parented before the synchronous load call, with
        // worldPositionStays false so it keeps the prefab's canvas-local layout.
        GameObject Loader = Instantiate(Loading);
        Loader.transform.SetParent(GetCanvas().transform, false);
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Same as the string overload, selecting the scene by build index instead.
    /// </summary>
    public void LoadScene(int sceneIndex)
    {
        GameObject Loader = Instantiate(Loading);
        Loader.transform.SetParent(GetCanvas().transform, false);
        SceneManager.LoadScene(sceneIndex);
    }
    #endregion

    #region Google Admob

    /////////////////////// GOOGLE ADS ///////////////////////
    [Header("Google Mobile Ads Ids")]
    [Tooltip("Please enter the Unity ID according to your plateform")]
    public string admobAppId;
    public string admobBannerId;
    public string admobInterstitialId;
    public string admobRewardBasedVideoAdId;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;
    private AdRequest request;

    /// <summary>
    /// Creates new banner, interstitial and rewarded-video requests on each call, and the show
    /// methods below need it to have run, since bannerView and interstitial stay null until then.
    /// </summary>
    public void InitializeAdmob()
    {
        MobileAds.Initialize(admobAppId);
        
        this.RequestBanner();
        this.RequestInterstitial();
        this.RequestRewardedVideo();
    }

    /// <summary>
    /// SmartBanner sizes the banner to the screen width; the ad is requested at once, and
    /// ShowBanner and HideBanner only toggle this same view.
    /// </summary>
    private void RequestBanner()
    {
        //Here we can change the size and position of banner
        bannerView = new BannerView(admobBannerId, AdSize.SmartBanner, AdPosition.Bottom);

        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
        // The request is kept in the request field so the close, failure and show paths can reuse
        // it for reloads.
        interstitial = new InterstitialAd(admobInterstitialId);

        this.interstitial.OnAdClosed += Interstitial_OnAdClosed;
        // Load failure goes to the same handler as closing, so a failed load is requested again
        // right away with the stored request.
        this.interstitial.OnAdFailedToLoad += Interstitial_OnAdClosed;
        this.interstitial.OnAdLoaded += Interstitial_OnAdLoaded;

        request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Nothing is done on load; readiness is checked through IsLoaded when an interstitial is
    /// wanted.
    /// </summary>
    private void Interstitial_OnAdLoaded(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// A shown interstitial is used up, so closing it starts the next load on the same
    /// InterstitialAd object.
    /// </summary>
    private void Interstitial_OnAdClosed(object sender, System.EventArgs e)
    {
        if (request != null)
            this.interstitial.LoadAd(request);
    }

    private void RequestRewardedVideo()
    {
        // This local request shadows the request field, which stays the one used for
        // interstitials.
        AdRequest request = new AdRequest.Builder().Build();

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        // A shown video is used up, so the next one is requested when it closes.
        this.rewardBasedVideo.OnAdClosed += RewardBasedVideo_OnAdClosed;
        this.rewardBasedVideo.LoadAd(request, admobRewardBasedVideoAdId);
    }

    private void RewardBasedVideo_OnAdClosed(object sender, System.EventArgs e)
    {
        // A new request is built for every reload rather than reused.
        this.rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), admobRewardBasedVideoAdId);
    }

    //ADMOB Banner Ad Show and Hide functions
    public void ShowBanner()
    {
        // Needs InitializeAdmob first, since bannerView is null until RequestBanner runs.
        this.bannerView.Show();
    }
    public void HideBanner()
    {
        this.bannerView.Hide();
    }

    //ADMOB Interstitial Functions
    bool HasInterstitial()
    {
     // Used by the placement methods as the third choice, after Unity Ads and Chartboost.
     return this.interstitial.IsLoaded();
    }
    public void ShowAdmobInterstetials()
    {
       
        // When nothing is loaded, this call only starts another load and shows nothing; a later
        // call can show it once it has loaded.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            if(request != null)
             this.interstitial.LoadAd(request);
        }
    }

    //ADMOB Rewarded Video Functions

    public void ShowAdmobRewardedVideo(RewardType rewardType, int rewardAmount)
    {
        // With no video loaded nothing is stored, shown or reported, so the caller receives no
        // callback at all.
        if (rewardBasedVideo.IsLoaded())
        {
            _rewardType = rewardType;
            _rewardValue = rewardAmount;

            // The reward handler is attached just before Show, once: a handler left from an
            // earlier show is taken off first.
            rewardBasedVideo.OnAdRewarded -= RewardBasedVideo_OnAdRewarded;
            rewardBasedVideo.OnAdRewarded += RewardBasedVideo_OnAdRewarded;

            rewardBasedVideo.Show();
        }
    }

    /// <summary>
    /// The Reward argument from the network is ignored; the type and amount stored at request time
    /// are what get reported.
    /// </summary>
    private void RewardBasedVideo_OnAdRewarded(object sender, Reward e)
    {
        _rewardVideoResults = RewardVideoResults.Completed;

        if (OnRewardedVideoCallBack != null)
            OnRewardedVideoCallBack(_rewardVideoResults, _rewardType, _rewardValue);

    }
    #endregion

    #region Unity Ads Initializer
    /////////////////////// UNITTY ADS ///////////////////////
    //Unity Ads
    public string UnityAdsIDs = "";
    /// <summary>
    /// Placement id for the rewarded checks and shows; the skippable paths use the default
    /// placement through the parameterless IsReady and Show.
    /// </summary>
    private string UnityAds_zoneID = "rewardedVideo";
    [Header("Unity Ads Ids")]
    [Space(10)]
    public bool unityTestAds;

    /// <summary>
    /// Checks run in order and the first that fails only logs; Initialize is reached only with a
    /// non-empty id, a supported platform and no earlier initialisation.
    /// </summary>
    private void InitilizeUnityAds()
    {
        // Set platform-specific Game ID

        string gameId = UnityAdsIDs;

        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
        }
        else if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
        }
        else if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Ads is already initialized.");
        }
        else
        {
            Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.",
                gameId, unityTestAds ? "enabled" : "disabled"));

            // The test flag is passed only when true; otherwise the one-argument Initialize is
            // used.
            if(unityTestAds)
                Advertisement.Initialize(gameId, unityTestAds);
            else
                Advertisement.Initialize(gameId);
        }
    }

    bool hasUnityAds_SkippableVideo()
    {
        // Readiness of the default placement, the one the parameterless Advertisement.Show plays.
        return Advertisement.IsReady();
    }

    public bool hasUnityAds_RewardedVideo()
    {
        return Advertisement.IsReady(UnityAds_zoneID);
    }

    /// <summary>
    /// Holds the running ShowAdWhenReady poller so a later ShowUnitySkippable call can stop it.
    /// </summary>
    IEnumerator coroutine;
    bool ageGate;
    public void ShowUnitySkippable()
    {
        // The poller of an earlier call is stopped first, so one ad at most is shown.
        if (coroutine != null)
            StopCoroutine(coroutine);
        coroutine = ShowAdWhenReady();
        StartCoroutine(coroutine);
    }

    IEnumerator ShowAdWhenReady()
    {
        // Polls once per frame with no timeout, so if the ad never becomes ready the coroutine
        // runs until another call stops it or the object is destroyed.
        while (!Advertisement.IsReady())
        {
            yield return null;
        }

        Advertisement.Show();
    }
    
    public void ShowUnityAds_RewardedVideo(RewardType rewardType, int valueOfReward)
    {

        // When the rewarded placement is not ready nothing is stored or shown and no callback
        // follows.
        if (Advertisement.IsReady(UnityAds_zoneID))
        {
            _rewardValue = valueOfReward;
            _rewardType = rewardType;

            // The SDK reports the outcome through resultCallback, which routes it to
            // HandleShowResult.
            var options = new ShowOptions {resultCallback = HandleShowResult};
            Advertisement.Show(UnityAds_zoneID, options);
        }

    }

    private void HandleShowResult(ShowResult result)
    {
        // Maps each ShowResult to the matching RewardVideoResults value, Finished becoming
        // Completed.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.LogWarning("Video was completed.");
                _rewardVideoResults = RewardVideoResults.Completed;
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                _rewardVideoResults = RewardVideoResults.Skipped;
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                _rewardVideoResults = RewardVideoResults.Failed;
                break;
        }

        // Raised for skipped and failed shows as well as finished ones.
        if(OnRewardedVideoCallBack != null)
            OnRewardedVideoCallBack(_rewardVideoResults, _rewardType, _rewardValue);
    }

    #endregion

    #region ChartBoost

    /////////////////////// Chartboost ///////////////////////
    [Space(10)]
    [Header("Chartboost")]
    public string AppID = "";
    public string AppSignature = "";
    /// <summary>
    /// Passed to setAutoCacheAds in StartChartboost; the close and failure handlers still request
    /// caching themselves.
    /// </summary>
    bool autocache = true;

    void StartChartboost()
    {

        // The SDK is created with the app id and signature before any caching, and the first
        // interstitial is cached right after.
        Chartboost.CreateWithAppId(AppID, AppSignature);

        Chartboost.setAutoCacheAds(autocache);
        Chartboost.cacheInterstitial(CBLocation.Default);

        // Handlers are attached after that first cache request, so the failure handler re-requests
        // on each later failure.
        Chartboost.didFailToLoadInterstitial += Chartboost_didFailToLoadInterstitial; ;
        Chartboost.didCloseInterstitial += ClosedChartboostInterstitials;

        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;


    }

    private void Chartboost_didFailToLoadInterstitial(CBLocation arg1, CBImpressionError arg2)
    {
        // Re-requests the default-location interstitial at once after a failed load.
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    // Chartboost Interstitial
    public void ShowChartBoost_Interstitial()
    {
        // GetString returns an empty string when the key is absent, so ads show until a purchase
        // writes "true".
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;
        
           Chartboost.showInterstitial(CBLocation.Default);
    }

    // CHARBBOOST REWARDED VIDEO
    bool hasChartBoostAds_RewardedVideo()
    {
        return Chartboost.hasRewardedVideo(CBLocation.Default);
    }

    /// <summary>
    /// This overload leaves the reward fields alone, so its callback reports whatever an earlier
    /// request stored, or the field defaults if none has.
    /// </summary>
    public void ShowChartBoost_RewardedVideo()
    {
        Chartboost.showRewardedVideo(CBLocation.Default);
    }

    public void ShowChartBoost_RewardedVideo(RewardType rewardType, int valueOfReward)
    {
        // Stored before showing so the completion, dismissal and failure handlers can echo them
        // back.
        _rewardValue = valueOfReward;
        _rewardType = rewardType;

        Chartboost.showRewardedVideo(CBLocation.Default);
    }

    private void ClosedChartboostInterstitials(CBLocation location)
    {
        // Caches the next interstitial after one is closed.
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        // The outcome is recorded only when there is a subscriber to receive it.
        if (OnRewardedVideoCallBack != null)
        {
            _rewardVideoResults = RewardVideoResults.Failed;
            OnRewardedVideoCallBack(_rewardVideoResults, _rewardType, _rewardValue);
        }
    }

    /// <summary>
    /// Dismissal before completion is reported as Skipped.
    /// </summary>
    private void didDismissRewardedVideo(CBLocation location)
    {
        if (OnRewardedVideoCallBack != null)
        {
            _rewardVideoResults = RewardVideoResults.Skipped;
            OnRewardedVideoCallBack(_rewardVideoResults, _rewardType, _rewardValue);
        }
    }

    private void didCloseRewardedVideo(CBLocation location)
    {
        // Caching the next rewarded video on close keeps one ready for the next request.
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    /// <summary>
    /// The network's reward amount is ignored; the next video is cached before the stored values
    /// are reported.
    /// </summary>
    private void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        Chartboost.cacheRewardedVideo(CBLocation.Default);

        if (OnRewardedVideoCallBack != null)
        {
            _rewardVideoResults = RewardVideoResults.Completed;
            OnRewardedVideoCallBack(_rewardVideoResults, _rewardType, _rewardValue);
        }
    }
    #endregion

    #region Unity Analytics Script here
    /////////////////////// UNITY ANALYTICS ///////////////////////
    public void SetEvent(string EventName)
    {
        // Sends a named event with no parameters to Unity Analytics.
        UnityEngine.Analytics.Analytics.CustomEvent(EventName);
    }

    public void SetEventWithParam(string EventName, System.Collections.Generic.IDictionary<string, object> EventData)
    {
        // Same as SetEvent, but with a key-value payload attached.
        UnityEngine.Analytics.Analytics.CustomEvent(EventName, EventData);
    }
    #endregion

    #region InAppPurchase OpenIAB 

    /// <summary>
    /// The same key is given for the Google, Yandex and SlideME entries in InitializeOpenIab.
    /// </summary>
    public string base64Key;
    /// <summary>
    /// Each sku is mapped to the same id for the Google store in Start, before OpenIAB.init.
    /// </summary>
    public string[] skus;

    /// <summary>
    /// Set to true only by billingSupportedEvent; PurchaseProduct and GetLocalizedPrice refuse to
    /// work until then.
    /// </summary>
    bool _isInitialized;

    /// <summary>
    /// Most recent non-null inventory from a successful query; GetLocalizedPrice reads prices from
    /// it.
    /// </summary>
    Inventory _inventory;

    static Dictionary<string, int> ho;


    /// <summary>
    /// OnEnable runs before Start, so these listeners are attached before OpenIAB.init is called
    /// there.
    /// </summary>
    void OnEnable()
    {
        // Listen to all events for illustration purposes
        OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
        // The class listens to its own purchase event, and OnDisable removes that handler along
        // with the OpenIAB ones.
        OnItemPurchased += Instance_OnItemPurchased;

    }

    void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
        OnItemPurchased -= Instance_OnItemPurchased;
    }

    /// <summary>
    /// checkInventory is false, so initialising queries no inventory and prices arrive only through
    /// GetLocalizedPrice's queries; the timeouts are milliseconds, 20 s for inventory and 10 s for
    /// store discovery.
    /// </summary>
    void InitializeOpenIab()
    {

        var options = new Options();
        options.checkInventoryTimeoutMs = 20000;
        options.discoveryTimeoutMs = 10000;
        options.checkInventory = false;
        options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
        options.prefferedStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        options.availableStoreNames = new[] { OpenIAB_Android.STORE_GOOGLE };
        options.storeKeys = new Dictionary<string, string>{
            { OpenIAB_Android.STORE_GOOGLE, base64Key},
            { OpenIAB_Android.STORE_YANDEX, base64Key},
            { OpenIAB_Android.STORE_SLIDEME, base64Key}
        };
        
        // Picks the store the app was installed from first, and otherwise the best fit among the
        // available stores, here only Google.
        options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;

       OpenIAB.init(options);
    }

    // Public Functions
    //*********
    public void PurchaseProduct(string sku)
    {
        if (!_isInitialized)
        {
            print("Not Initialize");
            return;
        }

        // The purchase is made with an empty developer payload; its result arrives later through
        // the purchase events.
        OpenIAB.purchaseProduct(sku, string.Empty);    
    }

    public string GetLocalizedPrice(string sku)
    {
        if (!_isInitialized)
        {
            print("Not Initialize");
            return string.Empty;
        }

        // The inventory query is asynchronous. The price below comes from the previous successful
        // query, and before any query returns, or when that query did not hold this sku, it is the
        // fixed "0.99".
        OpenIAB.queryInventory(new string[] { sku });

        // GetSkuDetails is called twice, once to check for null and once to read the price.
        if (_inventory != null && _inventory.GetSkuDetails(sku) != null)
        {
            return _inventory.GetSkuDetails(sku).Price;
        }
        else
        {
            return "0.99";
        }
    }


    //*********
    // Callbacks From OpenIAB
    //*********
    
    void billingSupportedEvent()
    {
        // The only place _isInitialized becomes true, when OpenIAB reports billing support.
        _isInitialized = true;
        Debug.Log("billingSupportedEvent");
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    void queryInventorySucceededEvent(Inventory inventory)
    {
        Debug.Log("queryInventorySucceededEvent: " + inventory);

        // A null inventory keeps the earlier one, so prices already known stay available.
        if (inventory != null)
        {
            _inventory = inventory;
        }
        else
        {
            Debug.Log("Query not Succeeded");

        }
    }

    void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
    }

    void purchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

        // Only success raises OnItemPurchased; failed purchases are just logged, so listeners
        // never get false from this path.
        OnItemPurchased(true, purchase.Sku);
    }

    void purchaseFailedEvent(int errorCode, string errorMessage)
    {
        Debug.Log("purchaseFailedEvent: " + errorMessage);
    }

    void consumePurchaseSucceededEvent(Purchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);
    }

    #endregion


    #region PopUps and Ad Placements

    public void ShowRateUsPopUp()
    {

        // Returns without a pop-up once "RateUsClicked" has been stored as "true".
        if (PlayerPrefs.GetString("RateUsClicked").Equals("true"))
        {
            Debug.Log("User has rated this app, No need to show this pop up any more");
            return;
        }

        // Instantiated at the origin and then reparented to the canvas with worldPositionStays
        // false, so it takes the prefab's canvas-local placement.
        GameObject popUp = Instantiate(DialogBox.gameObject, Vector3.zero, Quaternion.identity);

        popUp.GetComponent<DialogBox>().SetPopUpDetails("RateUsPopUp",
            "Will you Rate Us?", "Yes", "No", "You might have liked our game, tap on YES and give us a review."
            , null);

        popUp.transform.SetParent(CanvasObj.transform, false);

    }

    public void ShowRemoveAdsPopUp()
    {
        
        // Once the remove-ads purchase has written "true", this pop-up is no longer shown.
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
        {
            Debug.Log("Remove Ads has been purchased, No need to show this pop up any more");
            return;
        }

        GameObject popUp = Instantiate(DialogBox.gameObject, Vector3.zero, Quaternion.identity);

        popUp.GetComponent<DialogBox>().SetPopUpDetails("RemoveAdsPopUp",
            "Want to remove ads?", "Yes", "No", "Tap on YES and purchase REMOVE_ADS bundle to make your game free from ads.",
            null);

        popUp.transform.SetParent(CanvasObj.transform, false);
    }

    /// <summary>
    /// Chooses a SetPopUpDetails overload by which optional texts are empty: for example ("InApp",
    /// "Purchased", "Ok", "", "You have Succesfully purchased remove_ads") has an empty negative
    /// text and an instruction, so it takes the first branch.
    /// </summary>
    public void ShowPopUp(string popUpName, string heading, string positiveButtonText, string negativeButtonText = "", string instruction = "", Sprite image = null)
    {

        GameObject popUp = Instantiate(DialogBox.gameObject, Vector3.zero, Quaternion.identity);

        if (negativeButtonText == string.Empty && instruction != string.Empty)
        {
            popUp.GetComponent<DialogBox>().SetPopUpDetails(popUpName, heading, positiveButtonText, instruction, image);
        }
        else if(instruction == string.Empty)
        {
            popUp.GetComponent<DialogBox>().SetPopUpDetails(popUpName, heading, positiveButtonText, image);
        }
        else
        {
            popUp.GetComponent<DialogBox>().SetPopUpDetails(popUpName, heading, positiveButtonText, negativeButtonText, instruction, image);
        }

        popUp.transform.SetParent(CanvasObj.transform, false);
    }


    /// <summary>
    /// Tries the default Unity Ads placement, then a cached Chartboost interstitial, then a loaded
    /// AdMob interstitial, and as a last resort calls Advertisement.Show even though nothing was
    /// reported ready.
    /// </summary>
    public void OnLoading()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if(hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else if(Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (HasInterstitial())
        {
            ShowAdmobInterstetials();
        }
        else
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Same network order and fallback as OnLoading.
    /// </summary>
    public void OnHomeButton()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (HasInterstitial())
        {
            ShowAdmobInterstetials();
        }
        else
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Same network order and fallback as OnLoading.
    /// </summary>
    public void OnNextButton()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (HasInterstitial())
        {
            ShowAdmobInterstetials();
        }
        else
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Same network order and fallback as OnLoading.
    /// </summary>
    public void OnReplayButton()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (HasInterstitial())
        {
            ShowAdmobInterstetials();
        }
        else
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Same network order and fallback as OnLoading.
    /// </summary>
    public void OnGamePause()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (HasInterstitial())
        {
            ShowAdmobInterstetials();
        }
        else
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Chartboost comes first here, then Unity Ads, then AdMob, and the last resort is a Chartboost
    /// show rather than a Unity one.
    /// </summary>
    public void OnGameFail()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else if (HasInterstitial())
        {
            ShowAdmobInterstetials();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }

    /// <summary>
    /// Same network order and fallback as OnLoading.
    /// </summary>
    public void OnGameComplete()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (HasInterstitial())
        {
            ShowAdmobInterstetials();
        }
        else
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Chartboost first, then Unity Ads; AdMob is not tried, and the last resort is a Chartboost
    /// show.
    /// </summary>
    public void OnMoreGames()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }
    /// <summary>
    /// Same order and fallback as OnMoreGames.
    /// </summary>
    public void OnExitScreen()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }

    /// <summary>
    /// Same order and fallback as OnMoreGames.
    /// </summary>
    public void OnSettingsScreen()
    {
        if (PlayerPrefs.GetString("RemoveAds").Equals("true"))
            return;

        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        else if (hasUnityAds_SkippableVideo())
        {
            Advertisement.Show();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }

    #endregion


    //Inapp 

    private void Awake()
    {
        // The first instance becomes the singleton and is kept across scene loads; any later copy
        // destroys its own game object.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        else
            Destroy(gameObject);
    }


    /// <summary>
    /// Ads are initialised first; the sku mapping has to precede InitializeOpenIab, since mapSku
    /// registers skus before OpenIAB.init runs.
    /// </summary>
    private void Start()
    {
        InitilizeUnityAds();
        StartChartboost();
        InitializeAdmob();

        for (int i = 0; i < skus.Length; i++)
        {
            OpenIAB.mapSku(skus[i], OpenIAB_Android.STORE_GOOGLE, skus[i]);
        }

        InitializeOpenIab();
    }


    /// <summary>
    /// Only a true result unlocks anything; the switch maps a known sku to a pref, and an unknown
    /// sku unlocks nothing but is still logged and shown as purchased.
    /// </summary>
    private void Instance_OnItemPurchased(bool _result, string _productID)
    {
      

        if (_result == true)
        {
            switch (_productID)
            {
                case "remove_ads":
                    PlayerPrefs.SetString("RemoveAds", "true");
                    break;

                case "weapon_smg":
                    // Ownership is stored as an int 1 under the enum member's name, for example
                    // the key "SMG".
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.SMG.ToString(), 1);
                    break;

                case "weapon_pdr":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.PDR.ToString(), 1);
                    break;

                case "weapon_rifle":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.AMRifle.ToString(), 1);
                    break;

                case "weapon_sniper":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.Sniper.ToString(), 1);
                    break;

                case "weapon_m64c":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.M64C.ToString(), 1);
                    break;

                case "weapon_qk":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.Qk.ToString(), 1);
                    break;

                case "weapon_rpg":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.RPG.ToString(), 1);
                    break;

                case "weapon_cq16":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.CQ16.ToString(), 1);
                    break;

                case "weapon_carbine":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.Carbine.ToString(), 1);
                    break;
                case "weapon_remoter":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.Remoter.ToString(), 1);
                    break;

                case "weapon_blaster":
                    PlayerPrefs.SetInt(FPSWeapons.InventoryType.Blaster.ToString(), 1);
                    break;
                default:
                    break;
            }


            // Logs an "In Apps" analytics event with the purchased sku as key and 1 as value.
            this.SetEventWithParam("In Apps", new Dictionary<string, object>
    {
    { _productID, 1 }
    });

            // Passes an empty negative text and an instruction, so ShowPopUp uses its first branch
            // and builds a one-button dialog.
            ShowPopUp("InApp", "Purchased", "Ok", string.Empty, "You have Succesfully purchased " + _productID, null);

            print("Purchaed "+ _productID);
        }
        else
        {

            print("not Purchaed " + _productID);
        }
    }
}
