// Stand-in for the Soomla Store SDK (Soomla.Store namespace): buys goods and keeps their balances in memory. Every purchase is answered as cancelled (unpaid)
// unless a test's own call StoreInventory.SetOwnedForTest(itemId) made the item owned.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		static readonly Dictionary<string, int> balances = new Dictionary<string, int>();
		static readonly HashSet<string> ownedByAccount = new HashSet<string>();

		public static void BuyItem(string itemId)
		{
			VirtualGood good = SoomlaStore.FindGood(itemId);
			if (!ownedByAccount.Contains(itemId))
			{
				Debug.Log("Soomla: purchase of " + itemId + " not paid, cancelled");
				StoreEvents.RaiseMarketPurchaseCancelled(good);
				return;
			}
			Debug.Log("Soomla: purchase of " + itemId + " paid");
			Give(good);
			StoreEvents.RaiseItemPurchased(good, string.Empty);
		}

		public static int GetItemBalance(string itemId)
		{
			int balance;
			balances.TryGetValue(itemId, out balance);
			return balance;
		}

		/// <summary>Test-only: the account owns (has paid for) this item; buying or restoring it now succeeds.</summary>
		public static void SetOwnedForTest(string itemId)
		{
			ownedByAccount.Add(itemId);
		}

		/// <summary>
		/// Test-only: forgets what the account owns, every balance, the catalogue and StoreEvents' handlers; call it before building a scene.
		/// </summary>
		public static void ResetForTest()
		{
			ownedByAccount.Clear();
			balances.Clear();
			SoomlaStore.Reset();
			StoreEvents.Reset();
		}

		internal static bool IsOwnedByAccount(string itemId)
		{
			return ownedByAccount.Contains(itemId);
		}

		internal static void Give(VirtualGood good)
		{
			int before = GetItemBalance(good.ItemId);
			int after = good.BalanceAfterGive(before);
			balances[good.ItemId] = after;
			StoreEvents.RaiseGoodBalanceChanged(good, after, after - before);
		}
	}
}
