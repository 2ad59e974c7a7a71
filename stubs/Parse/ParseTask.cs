// Stand-in for the task the Parse SDK's queries return (System.Threading.Tasks.Task<T> in the SDK): an already finished
// task whose ContinueWith runs the continuation at once on the caller's thread, so the game's callbacks are deterministic.
using System;
using UnityEngine;

namespace Parse
{
	public class ParseTask<T>
	{
		readonly T result;

		ParseTask(T result, AggregateException exception)
		{
			this.result = result;
			Exception = exception;
		}

		internal static ParseTask<T> FromResult(T result) { return new ParseTask<T>(result, null); }

		internal static ParseTask<T> FromException(Exception exception) { return new ParseTask<T>(default(T), new AggregateException(exception)); }

		public bool IsFaulted { get { return Exception != null; } }

		public AggregateException Exception { get; private set; }

		/// <summary>The query's answer; reading it from a faulted task throws the fault, as a task does.</summary>
		public T Result
		{
			get
			{
				if (Exception != null) throw Exception;
				return result;
			}
		}

		/// <summary>Runs the continuation now; an exception it throws is logged, as a task keeps it to itself.</summary>
		public void ContinueWith(Action<ParseTask<T>> continuation)
		{
			try
			{
				continuation(this);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}
