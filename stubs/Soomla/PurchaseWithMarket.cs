// Stand-in for the Soomla Store SDK (Soomla.Store namespace): the market product and price an item is bought with.
namespace Soomla.Store
{
	public class PurchaseWithMarket
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}
}
