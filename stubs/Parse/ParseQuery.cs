// Stand-in for the Parse SDK's ParseQuery<T> (Parse namespace): a query over one class's rows in the in-memory store.
// With no internet (Application.internetReachability NotReachable) or before the client is initialized, it faults.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;

		internal ParseQuery(string className)
		{
			this.className = className;
		}

		public ParseTask<IEnumerable<T>> FindAsync()
		{
			if (ParseInitializeBehaviour.ApplicationId == null)
				return ParseTask<IEnumerable<T>>.FromException(new InvalidOperationException("The Parse client is not initialized (no ParseInitializeBehaviour has woken)"));
			if (Application.internetReachability == NetworkReachability.NotReachable)
				return ParseTask<IEnumerable<T>>.FromException(new InvalidOperationException("The Parse server cannot be reached: no internet connection"));
			List<T> found = ParseStore.Rows(className).Select(row => (T)new ParseObject(row)).ToList();
			return ParseTask<IEnumerable<T>>.FromResult(found);
		}
	}
}
