// Stand-in for Prime31's Play Game Services plugin (Prime31 namespace): a loaded snapshot, its bytes and metadata.
namespace Prime31
{
	public class GPGSnapshot
	{
		public GPGSnapshotMetadata metadata;
		public byte[] snapshotData;
	}
}
