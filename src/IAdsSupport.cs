using UnityEngine;

/// <summary>
/// One ad network as AdSupporter uses it: start it, ask whether a rewarded video is ready, show one, and tell which network it is.
/// </summary>
public interface IAdsSupport {

    void InitializeSDK();

    bool RequestRewardVideo();

    void ShowRewardVideo();

    ADVERTISE RequestRewardVideoSpecific();
}
