// Stand-in for Prime31's Play Game Services plugin (Prime31 namespace): the metadata of a loaded snapshot.
namespace Prime31
{
	public class GPGSnapshotMetadata
	{
		public string name;
		public string description;
	}
}
