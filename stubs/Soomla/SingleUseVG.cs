// Stand-in for the Soomla Store SDK (Soomla.Store namespace): a consumable good; each purchase adds one to the balance.
namespace Soomla.Store
{
	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
			: base(name, description, itemId, purchaseType)
		{
		}

		internal override int BalanceAfterGive(int balance)
		{
			return balance + 1;
		}
	}
}
