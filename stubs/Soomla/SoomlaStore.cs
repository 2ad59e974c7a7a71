// Stand-in for the Soomla Store SDK (Soomla.Store namespace): keeps the game's catalogue and answers restores; nothing is owned unless a test's own call (StoreInventory.SetOwnedForTest) owns it.
using System;
using UnityEngine;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		static IStoreAssets assets;

		public static void Initialize(IStoreAssets storeAssets)
		{
			assets = storeAssets;
			Debug.Log("Soomla: store initialized with " + storeAssets.GetGoods().Length + " goods");
			StoreEvents.RaiseSoomlaStoreInitialized();
		}

		/// <summary>
		/// Gives back every lifetime good the account owns and the inventory lacks; the account owns only what a test set.
		/// </summary>
		public static void RestoreTransactions()
		{
			RequireInitialized();
			Debug.Log("Soomla: restore transactions");
			StoreEvents.RaiseRestoreTransactionsStarted();
			foreach (VirtualGood good in assets.GetGoods())
			{
				if (good is LifetimeVG && StoreInventory.IsOwnedByAccount(good.ItemId) && StoreInventory.GetItemBalance(good.ItemId) == 0)
				{
					StoreInventory.Give(good);
				}
			}
			StoreEvents.RaiseRestoreTransactionsFinished(true);
		}

		/// <summary>The first good of the catalogue with this id, as its id stands now.</summary>
		internal static VirtualGood FindGood(string itemId)
		{
			RequireInitialized();
			foreach (VirtualGood good in assets.GetGoods())
			{
				if (good.ItemId == itemId)
				{
					return good;
				}
			}
			throw new InvalidOperationException("Soomla: no virtual item with id " + itemId);
		}

		internal static void Reset()
		{
			assets = null;
		}

		static void RequireInitialized()
		{
			if (assets == null)
			{
				throw new InvalidOperationException("Soomla: the store is not initialized");
			}
		}
	}
}
