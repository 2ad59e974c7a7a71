// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements namespace): the options of one show, with the callback that gets its result.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
