/*
 * Holds a named set of typed values keyed by string and persists them as PropertyValue rows whose
 * Name equals the set's name. Load reads the rows for a name into a new instance. The indexer
 * converts a stored value according to its declared FieldType. Save replaces every stored row for
 * the name with the current values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
	public class DataProperties
	{
		private readonly string Name = string.Empty;
		private readonly Dictionary<string, PropertyValue> ValueMap;

		public DataProperties(string name)
		{
			this.Name = name;
			ValueMap = new Dictionary<string, PropertyValue>();
		}

		private void Add(IEnumerable<PropertyValue> enumerable)
		{
			foreach (PropertyValue e in enumerable)
			{
				// A later row with the same key overwrites an earlier one.
				ValueMap[e.Key] = e;
			}
		}

		public IEnumerable<PropertyValue> Values
		{
			get{ return this.ValueMap.Values; }
		}

		public object this[string key]
		{
			get 
			{
				// A missing key throws KeyNotFoundException; DATETIME values come back as Int64.
				switch (ValueMap[key].Type)
				{
					case FieldType.BYTE:
						return Convert.ToByte(ValueMap[key].Value);
					case FieldType.INTEGER:
						return Convert.ToInt64(ValueMap[key].Value);
					case FieldType.DOUBLE:
						try
						{
							object val = ValueMap[key].Value;
							// Comma decimals are accepted, so "3,5" becomes "3.5" and parses as
							// 3.5; anything unparsable yields NaN.
							if (val is string)
								val = ((string)val).Replace(',', '.');
										
							return Convert.ToDouble(val, CultureInfo.InvariantCulture);
						}
						catch
						{
							return double.NaN;
						}
					case FieldType.DATETIME:
						return Convert.ToInt64(ValueMap[key].Value);
					case FieldType.STRING:
						return ValueMap[key].Value;
					case FieldType.BLOB:
						throw new Exception("Blob not support.");
					case FieldType.BOOLEAN:
						return Convert.ToBoolean(ValueMap[key].Value);
					default:
						throw new Exception("Invalid type");
				}
			}
		}

		public void Add(string key, FieldType type, object value)
		{
			if(type == FieldType.BLOB)
				throw new ArgumentException("You cannot use binary values in registry values.");

			ValueMap[key] = new PropertyValue(Name, key, type, value);
		}

		public bool ValueExists(string key, FieldType type)
		{
			return ValueMap.ContainsKey(key) && ValueMap[key].Type == type;
		}

		public bool ValueExists(string key)
		{
			return ValueMap.ContainsKey(key);
		}

		public void Save(IData data)
		{
			// All stored rows for this name are deleted first, so keys removed from the map also
			// disappear from the store.
			DataProperties.Delete(data, Name);
			IEnumerable<PropertyValue> e = ValueMap.Values;
			data.Write<PropertyValue>(e);
		}

		public void Remove(string name)
		{
			ValueMap.Remove(name);
		}

		public static DataProperties Load(IData data, string name)
		{
			PropertyValue[] vals = data.Filtered<PropertyValue>(GetFilter(name)).ConvertTo<PropertyValue>();
			DataProperties props = new DataProperties(name);
			props.Add(vals);
			return props;
		}

		private static string GetFilter(string b)
		{
			// Single quotes are doubled so that the name fits inside the quoted filter.
			string escaped = b == null ? null : b.Replace("'", "''");
			string a = string.Format("{0}.Name='{1}'", "Properties", escaped);
			return a;
		}

		public static void Delete(IData data, string name)
		{
			data.Delete<PropertyValue>(GetFilter(name));
		}
	}
}
