// Stand-in for the Soomla Store SDK (Soomla.Store namespace): a good bought once and kept; its balance is 0 or 1.
namespace Soomla.Store
{
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		internal override int BalanceAfterGive(int balance)
		{
			return 1;
		}
	}
}
