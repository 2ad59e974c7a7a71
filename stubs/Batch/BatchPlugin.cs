// Stand-in for the Batch SDK's Unity plugin (Batch namespace): the plugin component; it redeems only an offer that a
// test's own call hands it (BatchPlugin.RedeemOfferForTest), and with none there is no offer; a restore gives back the
// features of the offers it redeemed.
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
	public class BatchPlugin : MonoBehaviour
	{
		static readonly List<Offer> offersForTest = new List<Offer>();
		static readonly List<string> unlockedFeatures = new List<string>();

		readonly UnlockModule unlock = new UnlockModule();
		bool pluginStarted;

		public UnlockModule Unlock
		{
			get { return unlock; }
		}

		/// <summary>Feature references of the offers redeemed so far, which a restore gives back.</summary>
		internal static IEnumerable<string> UnlockedFeatures
		{
			get { return unlockedFeatures; }
		}

		public void StartPlugin(Config config)
		{
			pluginStarted = true;
			Debug.Log("Batch: plugin started");
		}

		/// <summary>Test-only: a started plugin redeems this offer on its next frame (or as soon as one starts).</summary>
		public static void RedeemOfferForTest(Offer offer)
		{
			offersForTest.Add(offer);
		}

		/// <summary>Test-only: forgets waiting test offers and unlocked features.</summary>
		public static void ResetForTest()
		{
			offersForTest.Clear();
			unlockedFeatures.Clear();
		}

		void Update()
		{
			if (!pluginStarted)
			{
				return;
			}
			if (offersForTest.Count > 0)
			{
				List<Offer> offers = new List<Offer>(offersForTest);
				offersForTest.Clear();
				foreach (Offer offer in offers)
				{
					Redeem(offer);
				}
			}
			unlock.Answer();
		}

		void Redeem(Offer offer)
		{
			Debug.Log("Batch: redeeming an offer");
			foreach (Feature feature in offer.Features)
			{
				if (!unlockedFeatures.Contains(feature.Reference))
				{
					unlockedFeatures.Add(feature.Reference);
				}
			}
			unlock.Redeem(offer);
		}
	}
}
