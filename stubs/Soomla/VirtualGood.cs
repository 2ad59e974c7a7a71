// Stand-in for the Soomla Store SDK (Soomla.Store namespace): a good the player holds a balance of.
namespace Soomla.Store
{
	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		/// <summary>The balance after the good is given once more.</summary>
		internal abstract int BalanceAfterGive(int balance);
	}
}
