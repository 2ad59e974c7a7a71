// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements namespace): how a show ended.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished
	}
}
