/*
 * Describes one argument of a method: the owning method's uid, an argument id, a kind from ArgType
 * and its string values. The owner uid and id are combined into an owner+id key that is used for
 * matching. Arguments can be cloned and written to and read from JSON, where the owner uid is
 * stored under MethodUid.
 */
using System;
using System.Linq;
using log4net.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lorvitor.ParameterLibrary.Models
{
	public class MethodArgument
	{
		public enum ArgType
		{
			Any,
			Marker,
			Seconds,
			Signal,
			Period,
			Value,
			PositiveValue,
			PositiveInteger,
			Type, TimeSpan, Enum,
			Filter
		}

		public MethodArgument(string fullUid, ArgType type, params string[] values)
		{
			// The text is split on '+', so "m1+Hours" gives owner m1 and id Hours; without a '+',
			// indexing the second part throws, and parts after the second are ignored.
			var uidParts = fullUid.Split('+');
			SetUidParts(uidParts[0], uidParts[1], type, values);
		}

		public MethodArgument(string ownerUid, string id, ArgType type, params string[] values)
		{
			SetUidParts(ownerUid, id, type, values);
		}

		private void SetUidParts(string ownerUid, string id, ArgType type, string[] values)
		{
			SetOwnerUid(ownerUid);
			SetId(id);
			SetType(type);
			SetValues(values);
		}

		public MethodArgument Clone()
		{
			// The Values array is passed straight through params, so the copy shares the same
			// array instead of duplicating it.
			return new MethodArgument(OwnerUid, Id, Type, Values);
		}
		
		public string Id { get; private set; }

		private void SetId(string id)
		{
			Id = id;
		}

		public string OwnerUid { get; private set; }

		private void SetOwnerUid(string ownerUid)
		{
			OwnerUid = ownerUid;
		}

		public ArgType Type { get; private set; }

		private void SetType(ArgType type)
		{
			Type = type;
		}

		public string[] Values { get; private set; }

		private void SetValues(string[] values)
		{
			Values = values;
		}

		public string FullUid
		{
			get { return CalcFullUid(OwnerUid, Id); }
		}

		public bool Matches(string ownerUid, string id)
		{
			var fullUid = CalcFullUid(ownerUid, id);
			// Compares the composed keys with ordinal string equality, so case matters.
			return (FullUid == fullUid);
		}

		private string CalcFullUid(string ownerUid, string id)
		{
			return $"{ownerUid}+{id}";
		}

		internal string ToJson()
		{
			var obj = new
			{
				MethodUid = OwnerUid,
				Id,
				Type = Type.ToString(),
				Values
			};
			return JsonConvert.SerializeObject(obj);
		}

		internal static MethodArgument FromJson(string json)
		{
			var obj = JObject.Parse(json);
			var methodUid = (string)obj["MethodUid"];
			var id = (string)obj["Id"];
			// Enum.Parse is case-sensitive here and throws for names that are not in ArgType; a
			// missing Values array makes the Select throw.
			var type = (ArgType)Enum.Parse(typeof(ArgType), (string) obj["Type"]);
			var values = (JArray)obj["Values"];
			return new MethodArgument(methodUid, id, type, values.Select(jv => (string)jv).ToArray());
		}
	}
}
