// Stand-in for the Soomla Store SDK (Soomla.Store namespace): the events through which the store answers.
using System;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static event Action OnRestoreTransactionsStarted;
		public static event Action<bool> OnRestoreTransactionsFinished;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		/// <summary>
		/// Nothing in this stub raises OnMarketItemsRefreshFailed, unlike Soomla, which raises it
		/// when refreshing the market's items fails.
		/// </summary>
		public static event Action<string> OnMarketItemsRefreshFailed;

		internal static void Reset()
		{
			OnSoomlaStoreInitialized = null;
			OnItemPurchased = null;
			OnGoodBalanceChanged = null;
			OnRestoreTransactionsStarted = null;
			OnRestoreTransactionsFinished = null;
			OnMarketPurchaseCancelled = null;
			OnMarketItemsRefreshFailed = null;
		}

		internal static void RaiseSoomlaStoreInitialized()
		{
			if (OnSoomlaStoreInitialized != null)
			{
				OnSoomlaStoreInitialized();
			}
		}

		internal static void RaiseItemPurchased(PurchasableVirtualItem item, string payload)
		{
			if (OnItemPurchased != null)
			{
				OnItemPurchased(item, payload);
			}
		}

		internal static void RaiseGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
		{
			if (OnGoodBalanceChanged != null)
			{
				OnGoodBalanceChanged(good, balance, amountAdded);
			}
		}

		internal static void RaiseRestoreTransactionsStarted()
		{
			if (OnRestoreTransactionsStarted != null)
			{
				OnRestoreTransactionsStarted();
			}
		}

		internal static void RaiseRestoreTransactionsFinished(bool succeeded)
		{
			if (OnRestoreTransactionsFinished != null)
			{
				OnRestoreTransactionsFinished(succeeded);
			}
		}

		internal static void RaiseMarketPurchaseCancelled(PurchasableVirtualItem item)
		{
			if (OnMarketPurchaseCancelled != null)
			{
				OnMarketPurchaseCancelled(item);
			}
		}
	}
}
