// Plain stand-in for the Google Mobile Ads SDK: no ads are served here; calls print what they would do.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Log("initialized with app id " + appId);
        }

        internal static void Log(string message)
        {
            UnityEngine.Debug.Log("AdMob: " + message);
        }
    }

    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();

        private AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    /// <summary>Loads at once and then shows; Show and Hide only print.</summary>
    public class BannerView
    {
        private readonly string adUnitId;
        private bool loaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            MobileAds.Log("banner " + adUnitId + " loaded");
        }

        public void Show()
        {
            MobileAds.Log("banner " + adUnitId + (loaded ? " shown" : " not loaded, nothing shown"));
        }

        public void Hide()
        {
            MobileAds.Log("banner " + adUnitId + " hidden");
        }
    }
}
