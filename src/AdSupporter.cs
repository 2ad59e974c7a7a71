/*
 * Holds one adapter per ad network and picks which one plays a rewarded video. InitializeAdsSDK
 * fills the list, so before it runs every ready check returns false and nothing plays. The list
 * order sets both the priority of the ready check and the rotation order used when showing.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class AdSupporter {

    private List<IAdsSupport> list_ads_supporters = new List<IAdsSupport>();	

    /// <summary>
    /// Static, so all AdSupporter objects share one rotation position.
    /// </summary>
    private static int id_next_video=0;


    #region private method
	private void AddAllNetworkToList()
	{
		IAdsSupport vungle = new AdVungleAdsSupport();
        IAdsSupport unity = new AdUnityAdsSupport();
        IAdsSupport adcolony = new AdcolonySupport();
        IAdsSupport chartboost = new AdChartboostSupport();

        list_ads_supporters.Add(chartboost);
		list_ads_supporters.Add(vungle);
        list_ads_supporters.Add(unity);
        list_ads_supporters.Add(adcolony);
	}


    private void InitializeAllSDK()
    {
        AddAllNetworkToList();

        foreach (IAdsSupport adsupport in list_ads_supporters)
        {
            adsupport.InitializeSDK();
        }
    }

    private void ShowNextRewardVideo()
    {
        // Only networks that report a ready video take part, and the index walks this filtered
        // array, not the full list.
        IAdsSupport[] temp_true_list = list_ads_supporters.Where(ads => ads.RequestRewardVideo()).ToArray();

        if (temp_true_list.Length > 0) { 
            // Example with three ready networks: index 0 plays and becomes 1, then 1 plays and
            // becomes 2, then 2 equals the last index, so it plays and resets to 0. If only two
            // are ready while the index is 2, the last one plays and the index resets.
            if ((temp_true_list.Length - 1) == id_next_video)
            {
                Debug.Log("Play Video " + temp_true_list[id_next_video].RequestRewardVideoSpecific());
                temp_true_list[id_next_video].ShowRewardVideo();
                id_next_video = 0;
            }
            else if ((temp_true_list.Length - 1) > id_next_video)
            {
                Debug.Log("Play Video " + temp_true_list[id_next_video].RequestRewardVideoSpecific());
                temp_true_list[id_next_video].ShowRewardVideo();
                id_next_video++;
            }
            else
            {
                Debug.Log("Play Video " + temp_true_list[temp_true_list.Length - 1].RequestRewardVideoSpecific());
                temp_true_list[temp_true_list.Length - 1].ShowRewardVideo();
                id_next_video = 0;
            }
        }
    }

    private IAdsSupport GetSpecificAds(ADVERTISE advertise)
    {
        // Returns null when no adapter reports this network.
        return list_ads_supporters.Where(ads => ads.RequestRewardVideoSpecific() == advertise).FirstOrDefault();
    }

    #endregion
    #region public method
	public void InitializeAdsSDK()
	{
        InitializeAllSDK();
	}

	
	public bool RequestRewardVideo()
	{
        // Returns true as soon as any network is ready, asking that network once more for the
        // result.
        IAdsSupport ads = list_ads_supporters.Where(ad => ad.RequestRewardVideo()).FirstOrDefault();

        if (ads != null)
        {
            return ads.RequestRewardVideo();
        }

        return false;
	}

	
	public void ShowVideoReward()
	{
        ShowNextRewardVideo();
	}


    public bool RequestRewardVideo(ADVERTISE advertise)
    {
        IAdsSupport ads = GetSpecificAds(advertise);

        if (ads != null)
        {
            return ads.RequestRewardVideo();
        }

        return false;
    }

    public void ShowVideoReward(ADVERTISE advertise)
    {
        IAdsSupport ads = GetSpecificAds(advertise);

        if (ads != null)
        {
            ads.ShowRewardVideo();
        }
    }

    #endregion
}
