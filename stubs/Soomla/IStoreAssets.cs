// Stand-in for the Soomla Store SDK (Soomla.Store namespace): the game's catalogue of goods handed to SoomlaStore.Initialize.
namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
		VirtualGood[] GetGoods();
	}
}
