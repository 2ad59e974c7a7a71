// Stand-in for the Batch SDK's Unity plugin (Batch namespace): a feature an offer unlocks, named by its reference.
namespace Batch
{
	public class Feature
	{
		public string Reference { get; private set; }

		public Feature(string reference)
		{
			Reference = reference;
		}
	}
}
