// Stand-in for the Batch SDK's Unity plugin (Batch namespace): the unlock module of the plugin, its offer and restore events; answers come on the plugin's next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
	public class UnlockModule
	{
		public event Action<Offer> RedeemAutomaticOffer;
		public event Action<List<Feature>> RestoreSuccess;
		public event Action<FailReason> RestoreFailed;

		readonly List<Action> pending = new List<Action>();

		/// <summary>
		/// Answers with the features of the offers redeemed so far, which may be none;
		/// fails when there is no connection.
		/// </summary>
		public void Restore()
		{
			Debug.Log("Batch: restore");
			pending.Add(() =>
			{
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					if (RestoreFailed != null)
					{
						RestoreFailed(FailReason.NETWORK_ERROR);
					}
					return;
				}
				List<Feature> features = new List<Feature>();
				foreach (string reference in BatchPlugin.UnlockedFeatures)
				{
					features.Add(new Feature(reference));
				}
				if (RestoreSuccess != null)
				{
					RestoreSuccess(features);
				}
			});
		}

		internal void Redeem(Offer offer)
		{
			pending.Add(() =>
			{
				if (RedeemAutomaticOffer != null)
				{
					RedeemAutomaticOffer(offer);
				}
			});
		}

		/// <summary>Raises the answers waiting since the last frame.</summary>
		internal void Answer()
		{
			if (pending.Count == 0)
			{
				return;
			}
			List<Action> now = new List<Action>(pending);
			pending.Clear();
			foreach (Action answer in now)
			{
				answer();
			}
		}
	}
}
