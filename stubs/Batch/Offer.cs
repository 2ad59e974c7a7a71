// Stand-in for the Batch SDK's Unity plugin (Batch namespace): an offer being redeemed, with its features, resources and additional parameters.
using System.Collections.Generic;

namespace Batch
{
	public class Offer
	{
		public Dictionary<string, string> AdditionalParameters { get; private set; }
		public List<Feature> Features { get; private set; }
		public List<Resource> Resources { get; private set; }

		public Offer(IDictionary<string, string> additionalParameters, IEnumerable<Feature> features, IEnumerable<Resource> resources)
		{
			AdditionalParameters = new Dictionary<string, string>(additionalParameters ?? new Dictionary<string, string>());
			Features = new List<Feature>(features ?? new Feature[0]);
			Resources = new List<Resource>(resources ?? new Resource[0]);
		}
	}
}
