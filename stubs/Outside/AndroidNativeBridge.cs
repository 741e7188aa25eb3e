// Stand-in for the Android native ad bridge (the AdMob banner and interstitial plugin that PRIDALINAdManager
// drives on the device). No ad service is rebuilt: the bridge only records what it was asked to do
// (set up, banner shown or hidden, interstitial loaded and shown) and says so in the log.
// It lives on a hidden object kept across scenes, so EngineHost.Reset gives a fresh bridge.
using UnityEngine;

namespace PRIDALIN
{
    public class PRIDALINAndroidNativeBridge : MonoBehaviour
    {
        public enum ADBannerAlignment { TOP, BOTTOM }

        static PRIDALINAndroidNativeBridge instance;

        public bool IsInitialized;
        public bool IsAdMobSetUp;
        public string BannerId;
        public string InterstitialId;
        public ADBannerAlignment Alignment;
        public bool IsBannerShown;
        public bool InterstitialLoaded;
        public int InterstitialsShown;

        public static PRIDALINAndroidNativeBridge Instance
        {
            get
            {
                if (instance == null) {
                    GameObject go = new GameObject("PRIDALINAndroidNativeBridge");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<PRIDALINAndroidNativeBridge>();
                }
                return instance;
            }
        }

        public void Init()
        {
            IsInitialized = true;
            Debug.Log("[AdBridge] Init");
        }

        // showBanner: the banner comes up as soon as the ads are set up.
        public void InitAdMobAds(string bannerId, string interstitialId, ADBannerAlignment alignment, bool showBanner)
        {
            IsAdMobSetUp = true;
            BannerId = bannerId;
            InterstitialId = interstitialId;
            Alignment = alignment;
            Debug.Log("[AdBridge] InitAdMobAds banner " + bannerId + ", interstitial " + interstitialId + ", " + alignment);
            if (showBanner) {
                ShowBannerAd();
            }
        }

        public void LoadInterstitial()
        {
            InterstitialLoaded = true;
            Debug.Log("[AdBridge] interstitial loaded");
        }

        public void ShowInterstitial()
        {
            if (!InterstitialLoaded) {
                Debug.Log("[AdBridge] no interstitial loaded");
                return;
            }
            InterstitialLoaded = false;
            InterstitialsShown++;
            Debug.Log("[AdBridge] interstitial shown");
        }

        public void ShowBannerAd()
        {
            IsBannerShown = true;
            Debug.Log("[AdBridge] banner shown");
        }

        public void HideBannerAd()
        {
            IsBannerShown = false;
            Debug.Log("[AdBridge] banner hidden");
        }
    }
}
