// Stand-in for the Chartboost SDK (ChartboostSDK namespace): why a rewarded video could not be loaded or shown.
namespace ChartboostSDK
{
	public enum CBImpressionError
	{
		SessionNotStarted,
		NoAdFound
	}
}
