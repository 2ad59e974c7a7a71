// Stand-in for the DisplayMetricsAndroid plugin (global namespace): the screen's pixel size and density.
// Setting: DISPLAY_METRICS="width,height,dpi" (e.g. "1536,2048,320" for a tablet); unset or unreadable gives a
// phone, 1080x1920 at 420 dpi. XDPI and YDPI equal the dpi. Read on each access, so a test may change it.
using System;
using System.Globalization;

public static class DisplayMetricsAndroid
{
	private const int DefaultWidth = 1080;
	private const int DefaultHeight = 1920;
	private const int DefaultDpi = 420;

	public static int DensityDPI
	{
		get { return Read()[2]; }
	}

	public static int HeightPixels
	{
		get { return Read()[1]; }
	}

	public static int WidthPixels
	{
		get { return Read()[0]; }
	}

	public static float XDPI
	{
		get { return Read()[2]; }
	}

	public static float YDPI
	{
		get { return Read()[2]; }
	}

	/// <summary>
	/// { width, height, dpi } from DISPLAY_METRICS, or the phone's.
	/// </summary>
	private static int[] Read()
	{
		int[] metrics = { DefaultWidth, DefaultHeight, DefaultDpi };
		string setting = Environment.GetEnvironmentVariable("DISPLAY_METRICS");
		if (string.IsNullOrWhiteSpace(setting))
		{
			return metrics;
		}
		string[] parts = setting.Split(',');
		if (parts.Length != 3)
		{
			return metrics;
		}
		int[] read = new int[3];
		for (int i = 0; i < 3; i++)
		{
			if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out read[i]) || read[i] <= 0)
			{
				return metrics;
			}
		}
		return read;
	}
}
