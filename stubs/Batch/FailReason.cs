// Stand-in for the Batch SDK's Unity plugin (Batch namespace): why a restore failed.
namespace Batch
{
	public enum FailReason
	{
		NETWORK_ERROR
	}
}
