// Stand-in for the Facebook SDK for Unity's result types (Facebook.Unity namespace): IResult and the login, graph and
// share results, each carrying the raw JSON answer and the same answer as dictionaries and lists.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Facebook.Unity
{
	public interface IResult
	{
		/// <summary>The error message, or null when the request succeeded or was cancelled.</summary>
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		/// <summary>The JSON answer as Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string and bool.</summary>
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	public interface IShareResult : IResult
	{
	}

	internal class FacebookResult : ILoginResult, IGraphResult, IShareResult
	{
		public string Error { get; private set; }
		public bool Cancelled { get; private set; }
		public string RawResult { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }

		internal static FacebookResult Success(Dictionary<string, object> answer)
		{
			return new FacebookResult { ResultDictionary = answer, RawResult = JsonConvert.SerializeObject(answer) };
		}

		internal static FacebookResult Cancel()
		{
			Dictionary<string, object> answer = new Dictionary<string, object> { { "cancelled", true } };
			return new FacebookResult { Cancelled = true, ResultDictionary = answer, RawResult = JsonConvert.SerializeObject(answer) };
		}

		internal static FacebookResult Failure(string error)
		{
			Dictionary<string, object> answer = new Dictionary<string, object> { { "error", error } };
			return new FacebookResult { Error = error, ResultDictionary = answer, RawResult = JsonConvert.SerializeObject(answer) };
		}

		public override string ToString()
		{
			return "Facebook result: error=" + (Error ?? "none") + " cancelled=" + Cancelled + " raw=" + RawResult;
		}
	}
}
