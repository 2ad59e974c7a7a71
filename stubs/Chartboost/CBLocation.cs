// Stand-in for the Chartboost SDK (ChartboostSDK namespace): a named ad location; rewarded videos are cached and shown per location.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		readonly string name;

		public CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString() { return name; }
	}
}
