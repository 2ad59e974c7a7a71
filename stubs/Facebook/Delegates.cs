// Stand-in for the Facebook SDK for Unity's delegates and HttpMethod (Facebook.Unity namespace).
namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST
	}
}
