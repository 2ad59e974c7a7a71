using UnityEngine;

/// <summary>
/// One value per ad network adapter.
/// </summary>
public enum ADVERTISE {
    CHARTBOOST,
    APPLOVIN,
    VUNGLE,
    UNITYADS,
    ADCOLONY
}
