// Stand-in for the Parse backend server (Parse namespace): the in-memory tables that queries read, seeded at first use.
// Settings (environment variables): PARSE_SEED_FILE (the JSON seed: {"ClassName": [ {column: value, ...}, ... ]};
// default stubs/Parse/tables.json in the repository).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Parse
{
	public static class ParseStore
	{
		static readonly object gate = new object();
		static Dictionary<string, List<Dictionary<string, object>>> tables;

		/// <summary>Copies of the rows of one class (table); an unknown class has no rows.</summary>
		internal static List<Dictionary<string, object>> Rows(string className)
		{
			lock (gate)
			{
				if (tables == null) tables = Load();
				List<Dictionary<string, object>> rows;
				if (!tables.TryGetValue(className, out rows)) return new List<Dictionary<string, object>>();
				return rows.Select(r => new Dictionary<string, object>(r)).ToList();
			}
		}

		static Dictionary<string, List<Dictionary<string, object>>> Load()
		{
			Dictionary<string, List<Dictionary<string, object>>> result = new Dictionary<string, List<Dictionary<string, object>>>();
			string path = Environment.GetEnvironmentVariable("PARSE_SEED_FILE");
			if (string.IsNullOrEmpty(path)) path = Path.Combine(Application.RepositoryRoot(), "stubs", "Parse", "tables.json");
			if (!File.Exists(path))
			{
				Debug.LogWarning("Parse: no seed file at " + path + "; every table is empty");
				return result;
			}
			foreach (KeyValuePair<string, JToken> table in JObject.Parse(File.ReadAllText(path)))
			{
				result[table.Key] = table.Value.Children<JObject>().Select(row => (Dictionary<string, object>)ToValue(row)).ToList();
			}
			return result;
		}

		static object ToValue(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToValue(p.Value));
				case JTokenType.Array:
					return token.Children().Select(ToValue).ToList();
				case JTokenType.Integer:
					return token.Value<long>();
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Boolean:
					return token.Value<bool>();
				case JTokenType.Null:
					return null;
				default:
					return token.Value<string>();
			}
		}
	}
}
