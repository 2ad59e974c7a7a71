// Stand-in for the Batch SDK's Unity plugin (Batch namespace): the plugin component; it redeems only the offer the setting BATCH_OFFER describes
// or one a test hands it (BatchPlugin.RedeemOfferForTest), and restores only features such offers or a test (BatchPlugin.SetUnlockedFeaturesForTest) unlocked.
// Setting: BATCH_OFFER, a JSON offer redeemed once when the plugin starts, e.g.
//   {"features":["ADS"],"resources":{"STOCK":5},"parameters":{"k_message_title_en":"...","k_message_body_en":"..."}}
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Batch
{
	public class BatchPlugin : MonoBehaviour
	{
		class OfferSetting
		{
			public List<string> features;
			public Dictionary<string, int> resources;
			public Dictionary<string, string> parameters;
		}

		static readonly List<Offer> offersForTest = new List<Offer>();
		static readonly List<string> unlockedFeatures = new List<string>();

		readonly UnlockModule unlock = new UnlockModule();
		bool pluginStarted;

		public UnlockModule Unlock
		{
			get { return unlock; }
		}

		/// <summary>Feature references unlocked so far (by redeemed offers or a test), which a restore gives back.</summary>
		internal static IEnumerable<string> UnlockedFeatures
		{
			get { return unlockedFeatures; }
		}

		public void StartPlugin(Config config)
		{
			pluginStarted = true;
			Debug.Log("Batch: plugin started");
			string setting = Environment.GetEnvironmentVariable("BATCH_OFFER");
			if (!string.IsNullOrEmpty(setting))
			{
				Offer offer = ParseOffer(setting);
				if (offer != null)
				{
					Redeem(offer);
				}
			}
		}

		/// <summary>Test-only: a started plugin redeems this offer on its next frame (or as soon as one starts).</summary>
		public static void RedeemOfferForTest(Offer offer)
		{
			offersForTest.Add(offer);
		}

		/// <summary>Test-only: the player has these features unlocked, so a restore gives them back.</summary>
		public static void SetUnlockedFeaturesForTest(params string[] references)
		{
			foreach (string reference in references)
			{
				AddUnlockedFeature(reference);
			}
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
				AddUnlockedFeature(feature.Reference);
			}
			unlock.Redeem(offer);
		}

		static void AddUnlockedFeature(string reference)
		{
			if (!unlockedFeatures.Contains(reference))
			{
				unlockedFeatures.Add(reference);
			}
		}

		static Offer ParseOffer(string setting)
		{
			OfferSetting parsed;
			try
			{
				parsed = JsonConvert.DeserializeObject<OfferSetting>(setting);
			}
			catch (JsonException e)
			{
				Debug.LogError("Batch: BATCH_OFFER is not a JSON offer: " + e.Message);
				return null;
			}
			if (parsed == null)
			{
				return null;
			}
			List<Feature> features = new List<Feature>();
			if (parsed.features != null)
			{
				foreach (string reference in parsed.features)
				{
					features.Add(new Feature(reference));
				}
			}
			List<Resource> resources = new List<Resource>();
			if (parsed.resources != null)
			{
				foreach (KeyValuePair<string, int> resource in parsed.resources)
				{
					resources.Add(new Resource(resource.Key, resource.Value));
				}
			}
			return new Offer(parsed.parameters, features, resources);
		}
	}
}
