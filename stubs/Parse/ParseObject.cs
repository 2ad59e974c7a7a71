// Stand-in for the Parse SDK's ParseObject (Parse namespace): one row of a Parse class, read by column name.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Parse
{
	public class ParseObject
	{
		readonly Dictionary<string, object> values;

		internal ParseObject(Dictionary<string, object> values)
		{
			this.values = values;
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		/// <summary>The column's value as T (numbers convert between kinds); a missing column throws KeyNotFoundException.</summary>
		public T Get<T>(string key)
		{
			object value;
			if (!values.TryGetValue(key, out value)) throw new KeyNotFoundException("Key " + key + " not found in the ParseObject");
			if (value == null || value is T) return (T)value;
			if (value is IConvertible) return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
			throw new InvalidCastException("The value of " + key + " is a " + value.GetType().Name + ", not a " + typeof(T).Name);
		}
	}
}
