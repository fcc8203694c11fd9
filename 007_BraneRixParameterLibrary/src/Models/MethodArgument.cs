/*
 * One argument of a method, condition or format. It holds an owner uid, an id, a type tag and
 * string values, and is identified by the joined "owner+id" key. It can be built from that key or
 * from its two parts, copied, matched against an owner and id, and written to or read from JSON.
 */
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BraneRix.ParameterLibrary.Models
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
            PositiveInteger
        }

		public MethodArgument(string fullUid, ArgType type, params string[] values)
		{
			// parse fullUid into ownerUid and id
			var parts = fullUid.Split('+');
			Initialize(parts[0], parts[1], type, values);
		}

        public MethodArgument(string ownerUid, string id, ArgType type, params string[] values)
		{
			Initialize(ownerUid, id, type, values);
		}

		void Initialize(string ownerUid, string id, ArgType type, params string[] values)
		{
		    OwnerUid   = ownerUid;
			Id         = id;
		    Type       = type;
			Values     = values;
		}

		public MethodArgument Clone()
		{
			// The copy gets the same Values array, so changing an element through one argument
			// also shows in the other.
			return new MethodArgument(this.OwnerUid, Id, Type, Values);
		}

        public string Id                          { get; private set; }
        public string OwnerUid                    { get; private set; }
		public ArgType Type                       { get; private set; }
		public string[] Values                    { get; private set; }
        /// <summary>
        /// Rebuilt from the current parts on each read.
        /// </summary>
        public string FullUid { get { return Join(OwnerUid, Id); } }
        
        public bool Matches(string ownerUid, string id)
        {
            string joinedUid = Join(ownerUid, id);
            return FullUid == joinedUid;
        }

        private string Join(string ownerUid, string id)
        {
            return string.Format("{0}+{1}", ownerUid, id);
        }

        internal string ToJson()
        {
            var json = new
            {
                OwnerUid = OwnerUid,
                Id = Id,
                Type = Type.ToString(),
                Values = Values
            };
            return JsonConvert.SerializeObject(json);
        }

        /// <summary>
        /// Expects the object ToJson writes. Type must spell an ArgType member name exactly,
        /// because Enum.Parse is case-sensitive here, and Values must be present.
        /// </summary>
        internal static MethodArgument FromJson(string json)
        {
            var root = JObject.Parse(json);
            var ownerUid = (string)root["OwnerUid"];
            var id       = (string)root["Id"];
            var type     = (ArgType)System.Enum.Parse(typeof(ArgType), (string)root["Type"]);
            var values   = (JArray)root["Values"];
            return new MethodArgument(ownerUid, id, type, (from member in values select (string)member).ToArray());
        }
    }
}
