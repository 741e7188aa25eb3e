/*
 * Sets up and drives banner and interstitial ads through PRIDALINAndroidNativeBridge, unless a
 * saved remove-ads flag is set. Awake initialises PlayerPrefsX and the bridge, then AwakeDelay
 * keeps one persistent instance and starts ads once per run. It also hooks the bug reporter so the
 * banner hides while that reporter is open. The static methods and properties can be called from
 * anywhere, and each checks isAdRemoved before it touches the bridge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace PRIDALIN.Ads
{
    public class PRIDALINAdManager : MonoBehaviour
    {
		public enum AdPosition { TOP, BOTTOM };
        public string AdMobID = "YOUR_ADMOB_BANNER_ID";
        public string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
        public AdPosition adPosition = AdPosition.BOTTOM;
        private static AdPosition _adPosition;
        private static string _adMobBannerID;
        private static string _adMobIntertialID;


        /// <summary>
        /// Yields in ten-second steps while the device reports no internet reachability, and ends
        /// once any network is reachable; it only waits when run as a coroutine.
        /// </summary>
        public IEnumerator CheckInLoop()
        {
			while(Application.internetReachability== NetworkReachability.NotReachable){
				yield return new WaitForSeconds(10);
			}
        }
        // Use this for initialization

        void Awake()
        {
     
            // PlayerPrefsX and the bridge are initialised before AwakeDelay, because AwakeDelay
            // reads isAdRemoved and calls into the bridge.
            gameObject.name = "PRIDALINAdManager";
            PlayerPrefsX.Init();
            PRIDALINAndroidNativeBridge.Instance.Init();
            AwakeDelay();

           
        }
        private static bool isAndroidAdsVisible= false;
        /// <summary>
        /// Set by the bug-reporter handlers so the reporter's open or closed state is tracked
        /// alongside the banner.
        /// </summary>
        private static bool isBugReporterVisible;

        void AwakeDelay()
        {
            // A second manager destroys itself before it reaches the static isAdCalled guard, so
            // only the first instance can start ads.
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
                return;
            }
			// Static guard: the event subscriptions and ad start run at most once per run, even
			// across scene reloads.
			if(isAdCalled){
				return;
			}
			isAdCalled = true;
            // With ads removed, the method returns before DontDestroyOnLoad, so the object then
            // stays bound to its scene.
            if (isAdRemoved)
            {
                return;
            }
            PRIDALINBugReporter.Instance.onPridalinBugReportedOpen += () =>
            {
                isBugReporterVisible = true;
                ShowAds(false);
            };

            // Re-checks isAdRemoved on close because ads may have been removed while the reporter
            // was open.
            PRIDALINBugReporter.Instance.onPridalinBugReportedClosed += () =>
            {
                isBugReporterVisible = false;
                if (!PRIDALINAdManager.isAdRemoved)
                {
                    ShowAds(true);
                }
            };

            Debug.Log("Unity Calling Start");
                // Maps the inspector's adPosition to the bridge's banner alignment: BOTTOM maps to
                // BOTTOM, and anything else to TOP.
                PRIDALINAndroidNativeBridge.Instance.InitAdMobAds(AdMobID, InterstitialID, (this.adPosition == AdPosition.BOTTOM) ? 
                    PRIDALINAndroidNativeBridge.ADBannerAlignment.BOTTOM : PRIDALINAndroidNativeBridge.ADBannerAlignment.TOP, true);
                // ShowAds does not update this flag, so after this point isVisible keeps reporting
                // true.
                isAndroidAdsVisible = true;

                DontDestroyOnLoad(gameObject);
        }

        public static void LoadGoogleInterstisialDelay()
        {
            if (isAdRemoved)
            {
                return;
            }

            PRIDALINAndroidNativeBridge.Instance.LoadInterstitial();
        }

        public static void ShowGoogleLoadGoogleInterstisial()
        {
            if (isAdRemoved)
            {
                return;
            }
            // Starts loading the next interstitial right after showing one, so another is ready
            // for the following call.
            PRIDALINAndroidNativeBridge.Instance.ShowInterstitial();
            PRIDALINAndroidNativeBridge.Instance.LoadInterstitial();
        }
        //Internal check to see if the ad is visible
        public static bool isVisible
        {
            get
            {
                return isAndroidAdsVisible;
            }
        }

        //Display Ads on ANDROID and iOS with a single line of code
        /// <summary>
        /// Shows the ads.
        /// </summary>
        /// <param name="doShow">If set to <c>true</c> do show.</param>
        public static void ShowAds(bool doShow)
        {
            // Showing needs both doShow and ads not removed; otherwise it hides, so ShowAds(true)
            // hides the banner once ads are removed.
            if (doShow && !PRIDALINAdManager.isAdRemoved)
            {                
                PRIDALINAndroidNativeBridge.Instance.ShowBannerAd();
               
            }
            else
            {
            
                PRIDALINAndroidNativeBridge.Instance.HideBannerAd();
          
            }
        }
       

        //Returns TRUE if ads are removed, and the player has received Ad-free service
        public static bool isAdRemoved
        {
            get
            {
                // Only a stored value of exactly 999 under the encoded "RemoveAd" key counts as
                // removed; a missing key or any other number, such as 0, leaves ads enabled.
                int adStatus = 0;
                if (PlayerPrefsX.GetInt(PRIDALIN.StringExtended.EncodeTo64("RemoveAd") , out adStatus))
                {
                    if (adStatus == 999)
                    {
                        return true;
                    }
                }
                return false;
            }
            set
            {
                // Setting true stores 999 and hides the banner at once; setting false stores 0 but
                // does not show the banner again.
                if (value == true)
                {
                    PlayerPrefsX.SetInt(PRIDALIN.StringExtended.EncodeTo64("RemoveAd"), 999);
                    PRIDALINAdManager.ShowAds(false);
                }
                else
                {
                    PlayerPrefsX.SetInt(PRIDALIN.StringExtended.EncodeTo64("RemoveAd"), 0);
                }
            }
        }

        private static PRIDALINBugReporter.OnPridalinBugReportedOpen bugReportedOpenHandler;
        private static PRIDALINBugReporter.OnPridalinBugReportedClosed bugReportedClosedHandler;

        public static PRIDALINAdManager Instance;
		public static bool isAdCalled = false;
				
        /// <summary>
        /// Contains list of all device IDs which receive Test Ads
        /// </summary>
        static string[] ListOfAllTestIds = new string[] {
                //Default Device ID
                "131f5395f99a86c6907475602485bab9",
                //Note 3
                "a171247399bd5000005ddeb40d76217d",
                //Droid Turbo
                "8f6f8d090c1e79a46b14afac319c9f83",
                //Samsung
                "1d53ead9956005c468b4484964c86bb4",
                //Nexus 4
                "6379f48c297b38d1426434a50f6dff81",
                //Galaxy S5
                "9a3ae4998c4799f058c80f232d6eedd5",
                //OnePlus One
                "fd46f5433d14fd46ab968e58c9500b48",                
                //AirCel Tablet
                "8bd050424bc26c7c2d64c92cc20261d9",                
                //Moto E
                "8803f8161f66e7fc810a7ae74e4e8941",
                //Moto X
                "655a13d6bdf475bfa045a57db897a9c2",
                //iPhone 6s 
                "9e1812b0174b8f819f254756ae0ffd57",
                //iPhone 6s Plus
                "2d9b1e90f9224712fe2741622b9ba371",
                //iPad Mini 4
                "29e9060b68ab8ac2370e097dcfadd15d",
                //iPad Air 2
                "9fb9a4da509efb2bb418c282a85f790f",
                //iPhone 5C
                "d08ee79738e030abb2f915b85182000b",
                //iPhone 5s
                "1b2cc388f73dcc651ba0033ffbd31074",
                //Pixcel
                "ec1dc98545565f4464911f79aeafc9a1",
                //iPhone 6
                "1c2a3f17dce558dc798a5f0fc8900b32",
                //Galaxy S5
                "71084807b6010841999491d128a64e60",
                //Mi4i
                "5c3163b99fbd38040639a67d1f907199",
                //Desire 626
                "32f4c3bb012444cd222285802fa3209c",
        };
    }
}
