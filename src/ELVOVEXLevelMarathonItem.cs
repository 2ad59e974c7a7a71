using UnityEngine;

public class ELVOVEXLevelMarathonItem : ELVOVEXLevel {

    public int marathonIndex;
    public int[] level;
    public GameObject tick;
    public int starCollected;

    public int completionPercent {
        get {
            // Returns 0 when no stars are collected or there are no levels, which keeps the
            // divisor nonzero; integer division, so 2 stars over 5 levels gives 200/5 = 40.
            return starCollected > 0 && level.Length > 0 ? 100 * starCollected / level.Length : 0;
        }
    }
}
