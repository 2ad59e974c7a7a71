// Stand-in for the Batch SDK's Unity plugin (Batch namespace): the API keys the plugin is started with.
namespace Batch
{
	public class Config
	{
		public string IOSAPIKey;
		public string AndroidAPIKey;
	}
}
