// Stand-in for the Soomla Store SDK (Soomla.Store namespace): a category of the catalogue (the game declares none).
namespace Soomla.Store
{
	public class VirtualCategory
	{
	}
}
