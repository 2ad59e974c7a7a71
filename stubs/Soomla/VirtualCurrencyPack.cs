// Stand-in for the Soomla Store SDK (Soomla.Store namespace): a currency pack of the catalogue (the game declares none).
namespace Soomla.Store
{
	public class VirtualCurrencyPack
	{
	}
}
