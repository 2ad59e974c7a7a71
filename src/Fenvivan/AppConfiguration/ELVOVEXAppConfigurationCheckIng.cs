using UnityEngine;
using Fenvivan.Advertise;

namespace Fenvivan.AppConfiguration
{
    /// <summary>
    /// Holds the app configuration (its defaults until the server's arrive) and counts the returns
    /// to the home screen against the configured interstitial interval.
    /// </summary>
    public class ELVOVEXAppConfigurationCheckIng
    {
        ELVOVEXAppConfigurationUsageData usage_data = new ELVOVEXAppConfigurationUsageData();

        public ELVOVEXAppConfigurationData app_configure_data { get; set; }

        /// <summary>
        /// The ad services are those the banner switching shows; the counting itself needs neither.
        /// </summary>
        public ELVOVEXAppConfigurationCheckIng(ELVOVEXMopubService mopService, ELVOVEXInterstitial elvovexInterstitial)
        {
            app_configure_data = new ELVOVEXAppConfigurationData();
        }

        public void EncreaseClickBackHome()
        {
            usage_data.num_back_home++;
        }

        /// <summary>
        /// True when home interstitials are enabled and the player came back home at least
        /// numArriveHomeBeforeDisplayInterstitial times since the last one.
        /// </summary>
        public bool IsHomeDisplayInterstitial()
        {
            return app_configure_data.isEnabledInterstitialHomeScreen &&
                usage_data.num_back_home >= app_configure_data.numArriveHomeBeforeDisplayInterstitial;
        }

        public void ResetClickBackHome()
        {
            usage_data.num_back_home = 0;
        }
    }
}
