using System;
using UnityEngine;

namespace Fenvivan.Advertise
{
    /// <summary>
    /// MoPub banner and interstitial. The banner is made on its first show and kept until destroyed; the interstitial is
    /// requested at start and again after each one closes.
    /// </summary>
    public class ELVOVEXMopubService : MonoBehaviour
    {
        #region Field
        private const string banner_ad_unit_id = "MOPUB_BANNER_AD_UNIT_PLACEHOLDER";
        private const string interstitial_ad_unit_id = "MOPUB_INTERSTITIAL_AD_UNIT_PLACEHOLDER";

        private bool is_banner_created = false;
        private bool is_banner_loaded = false;
        private bool is_interstitial_loaded = false;
        #endregion

        #region Property
        public bool IsBannerLoaded
        {
            get { return is_banner_loaded; }
        }
        #endregion

        #region MonoBehavioral Function
        /// <summary>
        /// The MoPub events are static, so OnEnable and OnDisable pair the subscriptions.
        /// </summary>
        void OnEnable()
        {
            MoPubManager.onAdLoadedEvent += OnAdLoadedEvent;
            MoPubManager.onAdFailedEvent += OnAdFailedEvent;
            MoPubManager.onInterstitialLoadedEvent += OnInterstitialLoadedEvent;
            MoPubManager.onInterstitialFailedEvent += OnInterstitialFailedEvent;
            MoPubManager.onInterstitialDismissedEvent += OnInterstitialDismissedEvent;
        }

        void OnDisable()
        {
            MoPubManager.onAdLoadedEvent -= OnAdLoadedEvent;
            MoPubManager.onAdFailedEvent -= OnAdFailedEvent;
            MoPubManager.onInterstitialLoadedEvent -= OnInterstitialLoadedEvent;
            MoPubManager.onInterstitialFailedEvent -= OnInterstitialFailedEvent;
            MoPubManager.onInterstitialDismissedEvent -= OnInterstitialDismissedEvent;
        }

        void Start()
        {
            RequestInterstitial();
        }
        #endregion

        #region Banner
        /// <summary>
        /// Showing makes the banner first if there is none; hiding keeps it for the next show.
        /// </summary>
        public void ShowBannter(bool isShow)
        {
            if (isShow)
            {
                if (!is_banner_created)
                {
                    is_banner_created = true;
                    MoPub.createBanner(banner_ad_unit_id, MoPubAdPosition.BottomCenter);
                }
                // A banner that failed to load is dropped, and the next show makes a new one.
                if (is_banner_created)
                {
                    MoPub.showBanner(banner_ad_unit_id, true);
                }
            }
            else if (is_banner_created)
            {
                MoPub.showBanner(banner_ad_unit_id, false);
            }
        }

        public void DestroyBanner()
        {
            if (is_banner_created)
            {
                MoPub.destroyBanner(banner_ad_unit_id);
            }
            is_banner_created = false;
            is_banner_loaded = false;
        }
        #endregion

        #region Interstitial
        public void ShowIntertistail()
        {
            if (is_interstitial_loaded)
            {
                is_interstitial_loaded = false;
                MoPub.showInterstitialAd(interstitial_ad_unit_id);
            }
        }

        /// <summary>
        /// When nothing is loaded, a new request is made before answering.
        /// </summary>
        public bool IsInsterstitailAvailable()
        {
            if (!is_interstitial_loaded)
            {
                RequestInterstitial();
            }
            return is_interstitial_loaded;
        }

        private void RequestInterstitial()
        {
            MoPub.requestInterstitialAd(interstitial_ad_unit_id);
        }
        #endregion

        #region Callback Functions
        void OnAdLoadedEvent(float height)
        {
            is_banner_loaded = true;
        }

        void OnAdFailedEvent(string error)
        {
            Debug.Log("Mopub banner failed : " + error);
            is_banner_created = false;
            is_banner_loaded = false;
        }

        void OnInterstitialLoadedEvent(string adUnitId)
        {
            is_interstitial_loaded = true;
        }

        void OnInterstitialFailedEvent(string error)
        {
            Debug.Log("Mopub interstitial failed : " + error);
            is_interstitial_loaded = false;
        }

        void OnInterstitialDismissedEvent(string adUnitId)
        {
            RequestInterstitial();
        }
        #endregion
    }
}
