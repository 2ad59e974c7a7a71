using UnityEngine;
namespace Fenvivan.AppConfiguration
{
    /// <summary>
    /// Per-session counters used when deciding whether an interstitial is due.
    /// </summary>
    public class ELVOVEXAppConfigurationUsageData
    {
        //store user usage data for checking to show interstitial
        public int num_back_home = 0;
        public int num_play_again = 0;
    }
}
