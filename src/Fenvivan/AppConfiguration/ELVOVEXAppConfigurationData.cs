using UnityEngine;
namespace Fenvivan.AppConfiguration
{
    /// <summary>
    /// Defaults used until server values arrive; each server row replaces the field it names.
    /// </summary>
    public class ELVOVEXAppConfigurationData
    {
        public bool isEnabledInterstitialHomeScreen = false;
        //Banner
        public bool isBannerEnabled = true;
        //Interstitial
        //number of back home time before show interstitial
        public int numArriveHomeBeforeDisplayInterstitial = 2;
        //percentage show TAPX banner instead of Mopub banner ( 0 to 100 )
        public float percentageShowingTAPXBanner = 50;
        //percentage show fenvivan interstitial instead of Mopub interstitial ( 0 to 100 )
        public float percentageShowingFenvivanInterstitial = 25;
        //Facebook Button , default : true to show facebook button
        public bool isEnableFacebookButton = true;
    }
}
