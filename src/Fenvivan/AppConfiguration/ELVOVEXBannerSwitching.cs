using System;
using UnityEngine;
using Fenvivan.Advertise;

namespace Fenvivan.AppConfiguration
{
    public class ELVOVEXBannerSwitching
    {
        ELVOVEXMopubService mopService;
        ELVOVEXAppConfigurationCheckIng appConfigChecking;

        public bool isBannerShowing = false;
        enum InterState{
            MOPUB,
            TAPPX,
            FENVIVAN,
            DONT_SHOW
        };
        InterState stateInterstitial;
        ELVOVEXInterstitial elvovexInterstitial;

        public ELVOVEXBannerSwitching (ELVOVEXMopubService mopService , ELVOVEXInterstitial elvovexInterstitial, ELVOVEXAppConfigurationCheckIng appConfigChecking)
        {
            this.mopService = mopService;
            this.appConfigChecking = appConfigChecking;
            this.elvovexInterstitial = elvovexInterstitial;
        }
        public void Show ()
        {
			// The Mopub banner is always requested first; its load state decides whether the
			// Fenvivan banner shows instead.
			mopService.ShowBannter (true);
            //If Mopub banner is loaded, dont display Fenvivan banner
            if (mopService.IsBannerLoaded)
            {
				elvovexInterstitial.HideBanner ();
				ELVOVEXServiceController.getInstance.OnShowBanner();
            }
            //If Mopub banner is not loaded, display Fenvivan banner
            else
            {
				elvovexInterstitial.ShowBanner ();
				ELVOVEXServiceController.getInstance.OnShowBanner();
            }
            //Let the system know a banner is showing
            isBannerShowing = true;
        }
        public void Hide ()
        {
            DisableBanner();
        }
        //Make sure only 1 interstitial shows at any time
        public void ShowInterstitial()
        {
            
            InitIntersShow();
			Debug.Log("Show interstitial type : "+stateInterstitial);
            if (stateInterstitial == InterState.DONT_SHOW) return;
            // The back-home count resets only when an interstitial will actually be shown.
            appConfigChecking.ResetClickBackHome();
            switch (stateInterstitial)
            {
                case InterState.MOPUB:
                    mopService.ShowIntertistail();
                    break;
                case InterState.FENVIVAN:
                    elvovexInterstitial.ShowInterstitial();
                    break;
            }
        }
        public void DisableBanner()
        {
			mopService.ShowBannter (false);
			elvovexInterstitial.HideBanner ();
            ELVOVEXServiceController.getInstance.OnHideBanner();
            isBannerShowing = false;
        }
        private void InitIntersShow()
        {
            // Range with ints excludes the upper bound, giving 0 to 99, so a percentage of 100
            // always picks Fenvivan and 0 never does.
            int random = UnityEngine.Random.Range(0, 100);
            if (random < appConfigChecking.app_configure_data.percentageShowingFenvivanInterstitial)
            {
                stateInterstitial = InterState.FENVIVAN;
            }
            else
            {
                stateInterstitial = InterState.MOPUB;
            }
			Debug.Log("Is PPP "+random+" type "+stateInterstitial);
            // If the picked source has nothing ready, the other source is tried before giving up.
            switch (stateInterstitial)
            {
			case InterState.MOPUB:
                if (!IsMopubInterstitialAvailable)
                {
                    if (IsFenvivanInterstitialAvaialble)
                    {
                        stateInterstitial = InterState.FENVIVAN;
                    }
                    else stateInterstitial = InterState.DONT_SHOW;
                }
                break;
		case InterState.FENVIVAN:
                if (!IsFenvivanInterstitialAvaialble)
                {
                    if (IsMopubInterstitialAvailable)
                    {
                        stateInterstitial = InterState.MOPUB;
                    }
                    else stateInterstitial = InterState.DONT_SHOW;
                }
                break;
            }
            
        }
        bool IsMopubInterstitialAvailable
        {
            get
            {
				// At 100 percent Mopub is never used, even as a fallback.
				return (appConfigChecking.app_configure_data.percentageShowingFenvivanInterstitial < 100f && mopService.IsInsterstitailAvailable());
            }
        }
        bool IsFenvivanInterstitialAvaialble
        {
            get
            {
                // At 0 percent Fenvivan is never used, even as a fallback. The availability call
                // runs only when the percentage is above zero.
                return appConfigChecking.app_configure_data.percentageShowingFenvivanInterstitial > 0f && elvovexInterstitial.RequestInterstitial();
            }
        }
    }
}
