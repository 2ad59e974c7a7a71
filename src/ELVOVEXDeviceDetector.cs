/*
 * Estimates the screen diagonal in inches from Android pixel counts and dots per inch, and treats
 * 6.5 inches or more as a tablet.
 */
using UnityEngine;

public class ELVOVEXDeviceDetector
{
    public static bool IsTablet
    {
        get
        {
            float Yinches = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
            float Xinches = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
            double ScreenInches = Mathf.Sqrt(Xinches * Xinches + Yinches * Yinches);
            return ScreenInches >= 6.5;
        }
    }
}
