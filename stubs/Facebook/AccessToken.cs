// Stand-in for the Facebook SDK for Unity's AccessToken (Facebook.Unity namespace): the signed-in user's id and the
// permissions granted so far; CurrentAccessToken is null while nobody is logged in.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		internal AccessToken(string userId, IEnumerable<string> permissions)
		{
			UserId = userId;
			Permissions = new List<string>(permissions).AsReadOnly();
		}

		public string UserId { get; private set; }

		public IEnumerable<string> Permissions { get; private set; }
	}
}
