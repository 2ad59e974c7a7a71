// Stand-in for the Parse SDK's ParseInitializeBehaviour (Parse namespace): the component whose Awake connects the client
// to the server with the application id and .NET key set on it.
using UnityEngine;

namespace Parse
{
	public class ParseInitializeBehaviour : MonoBehaviour
	{
		public string applicationID;
		public string dotnetKey;

		/// <summary>The application id the client was started with; null until a ParseInitializeBehaviour has woken.</summary>
		internal static string ApplicationId { get; private set; }

		public virtual void Awake()
		{
			ApplicationId = applicationID;
			Debug.Log("Parse: client initialized for application " + applicationID);
		}
	}
}
