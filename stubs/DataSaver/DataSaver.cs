// Stand-in for the DataSaver plugin (DataSaverPlugins): the [DataSaverElement] attribute and DataSaver.JSON, handing on to Newtonsoft.Json.
// Layout: callers write `using DataSaverPlugins.DataSaver;` for the attribute and `using DataSaverPlugins;` with `DataSaver.JSON.X(...)`.
// A class DataSaverPlugins.DataSaver cannot sit beside the namespace DataSaverPlugins.DataSaver in one assembly (CS0101), and a
// `using` does not bring nested namespaces into scope, so JSON lives in the top-level namespace DataSaver, which
// `DataSaver.JSON` names from any caller.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DataSaverPlugins.DataSaver
{
	/// <summary>
	/// Marks a property or field as saved. A class that marks any member saves only its marked members;
	/// a class that marks none (lists, plain values) is saved as Newtonsoft.Json saves it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public sealed class DataSaverElementAttribute : Attribute
	{
	}
}

namespace DataSaver
{
	/// <summary>
	/// Text form of saved data, through Newtonsoft.Json.
	/// </summary>
	public static class JSON
	{
		private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
		{
			ContractResolver = new ElementContractResolver(),
			// Lists made by a constructor are replaced by the saved ones, not appended to.
			ObjectCreationHandling = ObjectCreationHandling.Replace,
		};

		public static string SerializeObject(object value)
		{
			return JsonConvert.SerializeObject(value, settings);
		}

		public static T DeserializeObject<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value, settings);
		}

		private sealed class ElementContractResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				IList<JsonProperty> properties = base.CreateProperties(type, memberSerialization);
				List<JsonProperty> marked = properties.Where(IsMarked).ToList();
				return marked.Count > 0 ? marked : properties;
			}

			private static bool IsMarked(JsonProperty property)
			{
				return property.AttributeProvider != null
					&& property.AttributeProvider.GetAttributes(typeof(DataSaverPlugins.DataSaver.DataSaverElementAttribute), true).Count > 0;
			}
		}
	}
}
