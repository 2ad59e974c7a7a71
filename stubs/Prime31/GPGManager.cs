// Stand-in for Prime31's Play Game Services plugin (Prime31 namespace): the events through which the service answers, raised on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// The service answers a call on the next frame, as the native service does: PlayGameServices posts each answer here and it
	/// is raised from the player loop's per-frame hook.
	/// </summary>
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;

		static List<Action> pending = new List<Action>();

		internal static void Post(Action answer)
		{
			// PlayerLoop.Reset drops every Tick handler, so the hook is set again on each call (once at most).
			PlayerLoop.Tick -= OnFrame;
			PlayerLoop.Tick += OnFrame;
			pending.Add(answer);
		}

		/// <summary>Drops the waiting answers and every handler (a test's fresh start).</summary>
		internal static void Reset()
		{
			pending = new List<Action>();
			authenticationSucceededEvent = null;
			authenticationFailedEvent = null;
			loadSnapshotSucceededEvent = null;
			loadSnapshotFailedEvent = null;
			saveSnapshotSucceededEvent = null;
			saveSnapshotFailedEvent = null;
		}

		static void OnFrame(float deltaTime)
		{
			if (pending.Count == 0)
			{
				return;
			}
			// Answers posted while these run wait for the next frame.
			List<Action> now = pending;
			pending = new List<Action>();
			foreach (Action answer in now)
			{
				answer();
			}
		}

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			if (authenticationSucceededEvent != null)
			{
				authenticationSucceededEvent(playerId);
			}
		}

		internal static void RaiseAuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null)
			{
				authenticationFailedEvent(error);
			}
		}

		internal static void RaiseLoadSnapshotSucceeded(GPGSnapshot snapshot)
		{
			if (loadSnapshotSucceededEvent != null)
			{
				loadSnapshotSucceededEvent(snapshot);
			}
		}

		internal static void RaiseLoadSnapshotFailed(string error)
		{
			if (loadSnapshotFailedEvent != null)
			{
				loadSnapshotFailedEvent(error);
			}
		}

		internal static void RaiseSaveSnapshotSucceeded()
		{
			if (saveSnapshotSucceededEvent != null)
			{
				saveSnapshotSucceededEvent();
			}
		}

		internal static void RaiseSaveSnapshotFailed(string error)
		{
			if (saveSnapshotFailedEvent != null)
			{
				saveSnapshotFailedEvent(error);
			}
		}
	}
}
