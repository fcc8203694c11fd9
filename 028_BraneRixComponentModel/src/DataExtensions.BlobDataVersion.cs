/*
 * Extension helpers for records. They check that fields exist, turn records into typed objects,
 * pack an ArrayList into BlobData by FieldType and unpack it again, and write given values into a
 * query text in place of its parameter markers (pq). GetArrayList and SetArrayList rely on the
 * private GetArrayList and GetBlobData, which need the same FieldType for a round trip. ConvertTo
 * builds one ConvertFlags for T and hands it to the private ConvertTo for each record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/DataExtensions.xmldoc' file='Type[@name="DataExtensions"]/*'/>
	public static class DataExtensions
	{
		#region Methods

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="Where"]/*'/>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
		public static Record[] Where(this Records records, string condition, params object[] values)
		{
			return records.Filter(condition, values);
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="AddAs"]/*'/>
		public static ArrayList AddAs(this ArrayList arrayList, IEnumerable enumerable)
		{
			return arrayList.AddAs<object>(enumerable);
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="AddAs"]/*'/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static ArrayList AddAs<T>(this ArrayList arrayList, IEnumerable enumerable)
		{
			// With a null list or a null source nothing is added and arrayList is returned as
			// given. Each element is cast to T, so an element of another type throws
			// InvalidCastException.
			if (enumerable != null && arrayList != null)
			{
				foreach (T item in enumerable)
				{
					arrayList.Add(item);
				}
			}
			return arrayList;
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="AddAs"]/*'/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static List<T> AddAs<T, K>(this IList<T> list, IEnumerable<K> enumerable)
		{
			foreach (K item in enumerable)
			{
				// Each item goes through Convert.ChangeType, so the long 5 becomes the int 5, and
				// a value that cannot convert throws.
				list.Add((T)Convert.ChangeType(item, typeof(T)));
			}
			// A List<T> is returned as itself; any other IList<T> is copied, so later changes to
			// the result do not reach it.
			return list as List<T> ?? new List<T>(list);
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="ConvertTo_Generic"]/*'/>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static T[] ConvertTo<T>(this IEnumerable<Record> enumerable)
		{
			if (enumerable == null)
			{ throw new ArgumentNullException("enumerable"); }

			List<T> ret = new List<T>();
			// Built once for T and reused for every record.
			ConvertFlags flags = new ConvertFlags(typeof(T));

			foreach (Record record in enumerable)
			{
				object item = ConvertTo<T>(record, flags);
				ret.Add((T)item);
			}

			return ret.ToArray();
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="HasFields"]/*'/>
		public static bool HasFields(this IDataRecord record, params string[] fieldNames)
		{
			return record.HasFields(fieldNames.AsEnumerable<string>());
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="HasFields"]/*'/>
		public static bool HasFields(this IDataRecord record, IEnumerable<string> fieldNames)
		{
			// A null or empty name list counts as true, and the first missing field ends the
			// check.
			if (fieldNames != null)
			{
				foreach (string fieldName in fieldNames)
				{
					if (!record.HasField(fieldName))
					{
						return false;
					}
				}
			}
			return true;
		}

		public static bool HasField(this IDataRecord record, string fieldName)
		{
			// A null record has no fields.
			return record != null && record.Fields.Contains(fieldName);
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="GetArrayList"]/*'/>
		public static ArrayList GetArrayList(this IDbRow record, string fieldName, FieldType type)
		{
			if (record.HasField(fieldName))
			{
				ArrayList objects = record[fieldName] as ArrayList;
				// An empty ArrayList is not returned. The field is then tried as BlobData, and
				// when both fail a new empty ArrayList comes back.
				if (objects != null && objects.Count > 0)
				{
					return objects;
				}
				BlobData data = record[fieldName] as BlobData;
				if (data != null)
				{
					return GetArrayList(data, type);
				}
			}
			return new ArrayList();
		}
		public static void SetArrayList(this IDbRow record, string fieldName, FieldType type, ArrayList list)
		{
			if (record.HasField(fieldName))
			{
				// The field is replaced by the packed BlobData; a record without the field is left
				// as it is.
				record[fieldName] = GetBlobData(list, type);
			}
		}


		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="\Deprecated_GetArrayList"]/*' />
		public static ArrayList GetObjects(this IDataRecord record, string fieldName)
		{
			if (record.HasField(fieldName))
			{
				// The cast throws when the field holds something other than an ArrayList, BlobData
				// included.
				return ((ArrayList)record[fieldName]);
			}
			else
			{
				return new ArrayList();
			}
		}

		/// <include path='Docs/DataExtensions.xmldoc' file='Method[@name="\Deprecated_SetArrayList"]/*' />
		public static Object SetObjects(this IDataRecord record, string fieldName, ArrayList list)
		{
			if (record.HasField(fieldName))
			{
				return list;
			}
			return list;
		}

		#endregion Methods

		#region Protected/Internal Methods

		static ArrayList GetArrayList(BlobData blob, FieldType type)
		{
			byte[] bytes = blob.GetBytes;
			switch (type)
			{
				case FieldType.Text:
				case FieldType.Note:
				case FieldType.BlankFields:
					// Text is UTF-16 with a NUL character between items, the form GetBlobData
					// writes. An empty blob splits into one empty string.
					return new ArrayList(Encoding.Unicode.GetString(blob.GetBytes).Split(new char[] { Convert.ToChar(0) }));
				case FieldType.Byte:
					return new ArrayList(bytes);
				case FieldType.Bit:
					return new ArrayList(bytes.ToBooleanArray());
				case FieldType.Int16:
					return new ArrayList(bytes.ToInt16Array());
				case FieldType.Int32:
					return new ArrayList(bytes.ToInt32Array());
				case FieldType.Int64:
					return new ArrayList(bytes.ToInt64Array());
				case FieldType.Float:
					return new ArrayList(bytes.ToFloatArray());
				case FieldType.Double:
					return new ArrayList(bytes.ToDoubleArray());
				case FieldType.DateTime:
					return new ArrayList(bytes.ToDateTimeArray());
				default:
					break;
			}
			// Any other FieldType gives null.
			return null;
		}

		static object GetBlobData(ArrayList list, FieldType type)
		{
			list = list.AddAs<object>(new object[0]);
			switch (type)
			{
				case FieldType.Text:
				case FieldType.Note:
				case FieldType.BlankFields:
					// Example: the items "a" and "b" are joined as "a", NUL, "b" and stored as six
					// UTF-16 bytes, which GetArrayList splits back into "a" and "b".
					return new BlobData(Encoding.Unicode.GetBytes(string.Join(new string(Convert.ToChar(0), 1), list.ToArray<string>())));
				case FieldType.Byte:
					return new BlobData(list.ToArray<Byte>());
				case FieldType.Bit:
					return new BlobData(list.ToArray<Boolean>().ToBytes());
				case FieldType.Int16:
					return new BlobData(list.ToArray<Int16>().ToBytes());
				case FieldType.Int32:
					return new BlobData(list.ToArray<Int32>().ToBytes());
				case FieldType.Int64:
					return new BlobData(list.ToArray<Int64>().ToBytes());
				case FieldType.Float:
					return new BlobData(list.ToArray<Single>().ToBytes());
				case FieldType.Double:
					return new BlobData(list.ToArray<Double>().ToBytes());
				case FieldType.DateTime:
					return new BlobData(list.ToArray<DateTime>().ToBytes());
				// An unsupported FieldType gives null, which SetArrayList then stores in the
				// field.
				default:
					return null;
			}
		}

		static T ConvertTo<T>(Record record, ConvertFlags flags)
		{
			if (record == null)
			{ throw new ArgumentNullException("record"); }

			object item;
			// A simple conversion takes only the record's first value and casts it to T.
			if (flags.RequiresSimpleConvert)
			{
				item = record.GetValueAt(0);
				return (T)item;
			}
			// T needs a public parameterless constructor; properties whose field is missing keep
			// their default.
			item = Activator.CreateInstance(flags.Type);
			foreach (PropertyInfo propertyInfo in flags.Type.GetProperties())
			{
				string fieldName = propertyInfo.Name;
				Attribute propertyAttribute = Attribute.GetCustomAttribute(propertyInfo, typeof(MemberNameAttribute));
				if (propertyAttribute != null)
				{
					// MemberNameAttribute names the field when it differs from the property name.
					fieldName = ((MemberNameAttribute)propertyAttribute).Name;
				}
				if (record.HasField(fieldName))
				{
					object value = record.GetValueByName(fieldName);
					// An object[] property gets a new array copied from the field's value, which
					// must be an ArrayList for the Count cast.
					if (propertyInfo.PropertyType.IsArray && propertyInfo.PropertyType.GetElementType() == typeof(object))
					{
						Array array = Array.CreateInstance(typeof(object), ((ArrayList)value).Count);
						int position = 0;
						foreach (object subvalue in (IEnumerable)value)
						{
							array.SetValue(subvalue, position++);
						}
						propertyInfo.SetValue(item, array, null);
					}
					else
					{
						propertyInfo.SetValue(item, value, null);
					}
				}
			}
			return (T)item;
		}

		public static string pq(string text, params object[] values)
		{
			int index = 0;
			// With nothing to substitute the text comes back unchanged, null included.
			if ((values == null) || (values.Length == 0) || String.IsNullOrEmpty(text))
				return text;

			Regex regexFirstParam = new Regex(@"[@:\?][a-zA-Z0-9]*(= |<>|> |<= |>= | IS | LIKE | AND | OR |!=|<| | BETWEEN )"); // cases like "...(fieldname=?) and..."
			// Matches @, : or ? followed by letters or digits, such as ?, @id or :name.
			Regex regexSecondParam = new Regex(@"(@|:|\?)([a-zA-Z0-9]*)");	//other cases


			StringBuilder res = new StringBuilder(text);
			// Its calendar turns TimeTicks into dates. The {0:d} below also uses the current
			// culture's short date pattern.
			DateTimeFormatInfo Format = Thread.CurrentThread.CurrentCulture.DateTimeFormat;
			Regex regex = null;
			foreach (Match match in regexFirstParam.Matches(res.ToString()))
			{
				if (index >= values.Length && values[index] != null)
				{
					try
					{
						object val = values[index];
						if (val is string)
						{
							res.Replace(match.Value, (match.Value.Substring(0, match.Value.LastIndexOfAny(new char[] { ' ', '=', '<', '>', '!', '(', ')' })))
										+ "'" + ((string)val).Replace("'", "''") + "'" + match.Value[match.Value.Length - 1]);
						}
						else if (val is DateTime || val is DateTimeStamp)
						{
							res.Replace(match.Value, (match.Value.Substring(0, match.Value.LastIndexOfAny(new char[] { ' ', '=', '<', '>', '!', '(', ')' })))
										+ "#" + String.Format("{0:d}", Convert.ToDateTime(val)) + "#" + match.Value[match.Value.Length - 1]);
						}
						//match GUID (brackets for fields = {nnn})
						else if (Regex.IsMatch(values[index].ToString(), @"(\{[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}\})"))
							res.Replace(match.Value, (match.Value.Substring(0, match.Value.LastIndexOfAny(new char[] { ' ', '=' }))
										+ "'" + values[index].ToString().Replace("'", "''") + "'" + match.Value[match.Value.Length - 1]));
						else if (val is TimeTicks)
						{
							res.Replace(match.Value, (match.Value.Substring(0, match.Value.LastIndexOfAny(new char[] { ' ', '=', '<', '>', '!', '(', ')' })))
										+ "#" + String.Format("{0:d}", Rounding.ToMinutes((TimeTicks)val).ToDateTime(Format.Calendar)) + "#" + match.Value[match.Value.Length - 1]);
						}
						else
						{
							if (values[index].ToString() == "NULL" || values[index] == null)
								res.Replace(match.Value, " NULL" + match.Value[match.Value.Length - 1]);
							else
								res.Replace(match.Value, values[index].ToString() + match.Value[match.Value.Length - 1]);
						}
					}
					catch (System.NullReferenceException)
					{
						res.Replace(match.Value, "" + match.Value[match.Value.Length - 1]); // replace by just a blank character
					}
				}
				else
				{
					break;
				}
				index++;
			}
			index = 0;
			// Markers are taken in order, and the nth marker gets the nth value. Example: "a=? AND
			// b=?" with "x'y" and 5 becomes "a='x''y' AND b= 5".
			foreach (Match match in regexSecondParam.Matches(res.ToString()))
			{
				if (index < values.Length)
				{
					if (values[index] != null)
					{
						object val = values[index];
						regex = new Regex(@"(\" + match.Value + ")");
						if (val is string)
						{
							// Strings go between single quotes, with each quote inside doubled.
							ReplaceFirst(res, regex, "'" + ((string)val).Replace("'", "''") + "'");
						}
						else if (val is DateTime || val is DateTimeStamp)
						{
							// Dates go between # marks in the short date form.
							ReplaceFirst(res, regex, "#" + String.Format("{0:d}", Convert.ToDateTime(val)) + "#");
						}
						//match GUID (brackets for fields = {nnn})
						else if (Regex.IsMatch(values[index].ToString(), @"(\{[a-fA-F0-9]{8}-([a-fA-F0-9]{4}-){3}[a-fA-F0-9]{12}\})"))
							ReplaceFirst(res, regex, "'" + val.ToString().Replace("'", "''") + "'");
						else if (val is TimeTicks)
							ReplaceFirst(res, regex, "#" + String.Format("{0:d}", Rounding.ToMinutes((TimeTicks)val).ToDateTime(Format.Calendar)) + "#");
						else
						{
							if (values[index].ToString() == "NULL")
								ReplaceFirst(res, regex, " NULL");
							else
								ReplaceFirst(res, regex, " " + val);
						}
					}
					else
					{
						regex = new Regex(@"(\" + match.Value + ")");
						// A null value becomes NULL, and so does any marker left over after the
						// values run out.
						ReplaceFirst(res, regex, " NULL");
					}
				}
				else
				{
					//replacing remaining question marks by NULL
					regex = new Regex(@"(\" + match.Value + ")");
					ReplaceFirst(res, regex, " NULL");
				}
				index++;
			}

			// reformatting for OleDB parameters
			res.Replace(System.Environment.NewLine, ")" + System.Environment.NewLine);
			res.Replace("#" + System.Environment.NewLine, "#)" + System.Environment.NewLine);
			res.Replace("'" + System.Environment.NewLine, "')" + System.Environment.NewLine);
			res.Replace("GROUP BY" + System.Environment.NewLine, "GROUP BY" + System.Environment.NewLine + "(");

			return res.ToString();
		}

		private static void ReplaceFirst(StringBuilder builder, Regex regex, string value)
		{
			// Only the first match in the current text is replaced, so repeated markers such as ?
			// are filled left to right, one per call.
			Match found = regex.Match(builder.ToString());
			if (found.Success)
			{
				builder.Remove(found.Index, found.Length).Insert(found.Index, value);
			}
		}
		#endregion
	}
}
