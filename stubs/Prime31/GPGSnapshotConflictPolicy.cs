// Stand-in for Prime31's Play Game Services plugin (Prime31 namespace): the conflict policy passed with a saved snapshot.
namespace Prime31
{
	/// <summary>
	/// How the service settles two versions of one snapshot. The stand-in keeps one copy per name, so it only records the policy.
	/// </summary>
	public enum GPGSnapshotConflictPolicy
	{
		Longest
	}
}
