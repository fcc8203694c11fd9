/*
 * The argument set of one owning method: its MethodArgument list, the uids of its active
 * conditions and the uid of its chosen format. The list may hold arguments of any owner. ToJson
 * writes, and Trim keeps, only those owned by the method, an active condition or the format. Set,
 * ActivateCondition and SetActiveConditionsUids raise Modified; format changes and Trim do not.
 * Sets are compared through their JSON text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BraneRix.ParameterLibrary.Models.Formats;

namespace BraneRix.ParameterLibrary.Models
{
	public class MethodArguments : IComparable<MethodArguments>
	{
		/// <summary>
		/// This list can also hold arguments of conditions that are no longer active. Their values
		/// stay here until Trim removes them.
		/// </summary>
		readonly List<MethodArgument> _content;
	    HashSet<string> _conditionUids;

		public MethodArguments(string ownerUid)
		{
			OwnerUid = ownerUid;
            _content = new List<MethodArgument>();
            _conditionUids = new HashSet<string>();
		    FormatUid = DefaultFormat.UniqueId;
		}

        public MethodArguments(IEnumerable<MethodArgument> args, IEnumerable<string> conditionUids, string formatUid, string ownerUid) : this(ownerUid)
        {
            _content.AddRange(args);
            foreach (var conditionUid in conditionUids)
                _conditionUids.Add(conditionUid);
            // A null or empty format uid falls back to DefaultFormat.
            FormatUid = string.IsNullOrEmpty(formatUid) ? DefaultFormat.UniqueId : formatUid;
        }

        public event EventHandler Modified;
        public string             OwnerUid { get; private set; }

        public string FormatUid { get; internal set; }

        public bool HasCondition(string uid)
        {
            return _conditionUids.Contains(uid);
        }

	    public IEnumerable<string> ConditionUids
	    {
            get { return _conditionUids; }
	    }

	    public void SetFormat<T>() where T:MethodFormat, new()
	    {
	        // An instance is built only to read its Uid.
	        var target = new T();
            FormatUid = target.Uid;            
	    }

	    public MethodArguments Clone()
		{
            // Arguments are cloned one by one, and the constructor copies the condition uids into
            // a new set, so the clone's collections are separate from this one's.
            return new MethodArguments(_content.Select(c => c.Clone()), _conditionUids, FormatUid, OwnerUid);
		}
		
		public MethodArgument this[string fullUid]
		{
			get { return _content.FirstOrDefault(c => c.FullUid.CompareTo(fullUid) == 0); }					
		}

        /// <summary>
        /// Matches "owner+id" ordinally. Formats use this to read their own settings, such as "v1".
        /// </summary>
        internal MethodArgument this[string ownerUid, string id]
        {
            get { return _content.FirstOrDefault(c => c.Matches(ownerUid,id)); }
        }

	    internal void ActivateCondition(string uid)
	    {
            _conditionUids.Add(uid);
	        RaiseModified();
        }

        public void SetActiveConditionsUids(IEnumerable<string> activeConditionsUids)
        {
            // Replaces the whole set. Arguments of conditions dropped here stay in the list but
            // are no longer written by ToJson.
            _conditionUids = new HashSet<string>(activeConditionsUids);
            RaiseModified();
        }
		
        internal IEnumerable<MethodArgument> ListByOwner(string ownerUid)
        {
            return _content.Where(c => c.OwnerUid == ownerUid);
        }
        
		public IEnumerable 	<MethodArgument> List(MethodArgument.ArgType type)
		{
            return type == MethodArgument.ArgType.Any ? (IEnumerable<MethodArgument>)_content : _content.Where(arg => arg.Type == type);
        }
		
		public void Set(MethodArgument arg)
		{
			// An existing argument is removed and the new one appended, so an updated argument
			// moves to the end of the list.
			var existingArg = _content.FirstOrDefault(a => a.FullUid == arg.FullUid);
			if(existingArg != null)
                _content.Remove(existingArg);
			_content.Add(arg);
			RaiseModified();
		}

	    private void RaiseModified()
	    {
	        // The delegate is copied first, so a handler removed between the null check and the
	        // call cannot cause a null invocation.
	        var modified = Modified;
	        if (modified != null)
	            modified(this, new EventArgs());
	    }

        public static MethodArguments FromJson(string json, string ownerUid)
        {
            var root = JObject.Parse(json);
            var args = (JArray)root["Arguments"];
            var conditions = (JArray)root["ConditionUids"];
            var format = (string)root["Formatting"];
            // The caller's owner uid wins. The stored one is used only when none is passed.
            if (string.IsNullOrEmpty(ownerUid))
                ownerUid = (string)root["OwnerUid"];
            // Each array element is itself a JSON string, matching the per-argument strings that
            // ToJson writes.
            var methodArguments = args == null ? new MethodArgument[] { } : (from token in args select MethodArgument.FromJson((string)token)).ToArray();
            var conditionUids = conditions == null ? new string[] {} : (from cuid in conditions select (string)cuid);
            return new MethodArguments(methodArguments, conditionUids, format, ownerUid);            
        }
        
        public string ToJson()
        {
            return JsonConvert.SerializeObject(new
            {
                Arguments        = (from c in _content
                                    where c.OwnerUid == OwnerUid || _conditionUids.Contains(c.OwnerUid) || (!string.IsNullOrEmpty(FormatUid) && c.OwnerUid == FormatUid) 
                                    select c.ToJson()).ToArray(),
                ConditionUids   = _conditionUids.ToArray(),
                Formatting      = FormatUid,
                OwnerUid        = OwnerUid
            });
        }

        public int CompareTo(MethodArguments other)
        {
            // Compares the saved JSON ordinally, so unsaved arguments are ignored and argument
            // order affects the result.
            return String.Compare(ToJson(), other.ToJson(), StringComparison.Ordinal);
        }

        public void Trim()
        {
            // Applies ToJson's filter rule to the list itself.
            _content.RemoveAll(c => c.OwnerUid != OwnerUid && c.OwnerUid != FormatUid && !_conditionUids.Contains(c.OwnerUid));
        }
    }
}
