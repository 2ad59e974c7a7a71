// Stand-in for the Batch SDK's Unity plugin (Batch namespace): a quantity of a resource an offer gives, named by its reference.
namespace Batch
{
	public class Resource
	{
		public string Reference { get; private set; }
		public int Quantity { get; private set; }

		public Resource(string reference, int quantity)
		{
			Reference = reference;
			Quantity = quantity;
		}
	}
}
