/*
 * Holds one method's argument values and its set of active condition uids, and round-trips them
 * through JSON. Each argument belongs to an owner through its OwnerUid: the method itself, one of
 * the active condition uids, or the format uid. ToJson writes only those arguments, and Trim drops
 * the rest. Set, AddCondition and SetActiveConditionsUids raise Modified for subscribers such as
 * MethodConditions; the constructors and SetFormatUid do not. FromJson rebuilds an instance from
 * the shape ToJson writes, where each argument is stored as its own JSON string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Lorvitor.ParameterLibrary.Models
{
    public class MethodArguments : IComparable<MethodArguments>
    {
        /// <summary>
        /// List order is kept: lookups return the first match, and Set moves a replaced argument to
        /// the end.
        /// </summary>
        private readonly List<MethodArgument> _arguments;
        /// <summary>
        /// Not readonly, because SetActiveConditionsUids swaps in a new set instead of editing this
        /// one.
        /// </summary>
        private HashSet<string> _activeConditionsUids;
        private EventHandler _modified;
        private string _OwnerUid;
        private string _FormatUid;

        /// <summary>
        /// Some methods pass a hidden-string key (an int) where the uid text stood; its accessor
        /// decodes nothing, the key gives a placeholder (see HiddenString).
        /// </summary>
        public MethodArguments(int ownerUidKey) : this(HiddenString.Get(ownerUidKey))
        {
        }

        public MethodArguments(string ownerUid)
        {
            SetStringValue(ownerUid);
            _arguments = new List<MethodArgument>();
            _activeConditionsUids = new HashSet<string>();
            // A new instance starts with an empty format uid, so format ownership counts for
            // nothing in ToJson until a format is set.
            SetFormatUid("");
        }

        public MethodArguments(IEnumerable<MethodArgument> args, IEnumerable<string> conditionUids,
                               string formatUid, string ownerUid)
            : this(ownerUid)
        {
            _arguments.AddRange(args);
            foreach (var conditionUid in conditionUids)
            {
                _activeConditionsUids.Add(conditionUid);
            }

            // A null or empty format uid is stored as "". Duplicate condition uids collapse into
            // one entry in the set.
            SetFormatUid(string.IsNullOrEmpty(formatUid) ? "" : formatUid);
        }

        public event EventHandler Modified
        {
            add
            {
                // Lock-free subscribe: build the combined delegate and publish it only if the
                // field still holds the value that was read. If another thread changed the field
                // in between, retry with the newer value.
                var initialValue = _modified;
                EventHandler comparand;
                do
                {
                    comparand = initialValue;
                    var value2 = (EventHandler)Delegate.Combine(comparand, value);
                    initialValue = System.Threading.Interlocked.CompareExchange(ref _modified, value2, comparand);
                } while (initialValue != comparand);
            }
            remove
            {
                // Uses the same retry loop as add, but removes the handler.
                var initialValue = _modified;
                EventHandler comparand;
                do
                {
                    comparand = initialValue;
                    var value2 = (EventHandler)Delegate.Remove(comparand, value);
                    initialValue = System.Threading.Interlocked.CompareExchange(ref _modified, value2, comparand);
                } while (initialValue != comparand);
            }
        }

        public string OwnerUid => _OwnerUid;

        private void SetStringValue(string value0) => _OwnerUid = value0;

        public string FormatUid => _FormatUid;

        internal void SetFormatUid(string value0) => _FormatUid = value0;

        public bool HasCondition(string uid) => _activeConditionsUids.Contains(uid);

        public IEnumerable<string> ConditionUids => _activeConditionsUids;

        public void SetFormat<T>() where T : MethodFormat, new()
        {
            // Builds a throwaway T only to read its Uid.
            var method = new T();
            SetFormatUid(method.Uid);
        }

        /// <summary>
        /// Each argument is cloned, and the constructor copies the condition uids into a new
        /// HashSet. Condition changes on the clone therefore don't reach this instance.
        /// </summary>
        public MethodArguments Clone() => new MethodArguments(_arguments.Select(a => a.Clone()), _activeConditionsUids,
                                                              FormatUid, OwnerUid);

        /// <summary>
        /// Returns null when no argument has that full uid. If several match, the first in list
        /// order wins.
        /// </summary>
        public MethodArgument this[string fullUid] =>
            _arguments.FirstOrDefault(arg => arg.FullUid == fullUid);

        /// <summary>An argument id given as a hidden-string key: looked up by its placeholder.</summary>
        public MethodArgument this[string ownerUid, int idKey] => this[ownerUid, HiddenString.Get(idKey)];

        /// <summary>
        /// Owner and id are matched separately. MethodCondition.Apply calls this with its own Uid
        /// as the owner.
        /// </summary>
        public MethodArgument this[string ownerUid, string id] =>
            _arguments.FirstOrDefault(arg => arg.OwnerUid == ownerUid && arg.Id == id);

        internal void AddCondition(string conditionUid)
        {
            _activeConditionsUids.Add(conditionUid);
            InvokeModified();
        }

        public void SetActiveConditionsUids(IEnumerable<string> activeConditionsUids)
        {
            // Copies the caller's sequence into a new set, so duplicates collapse and later
            // changes to the sequence are not seen here.
            _activeConditionsUids = new HashSet<string>(activeConditionsUids);
            InvokeModified();
        }

        internal IEnumerable<MethodArgument> FromOwner(string owner) => _arguments.Where(a => a.OwnerUid == owner);

        /// <summary>
        /// For ArgType.Any this returns the live list itself, unfiltered.
        /// </summary>
        public IEnumerable<MethodArgument> List(MethodArgument.ArgType type) => type != MethodArgument.ArgType.Any
                                                                                    ? _arguments.Where(arg => arg.Type == type)
                                                                                    : _arguments;

        /// <summary>
        /// Works as an upsert by FullUid: any argument with the same FullUid is removed and the new
        /// one is appended. Modified fires in both cases, and this path never leaves two entries
        /// with one FullUid.
        /// </summary>
        public void Set(MethodArgument arg)
        {
            var existing = _arguments.FirstOrDefault(a => a.FullUid == arg.FullUid);
            if (existing != null)
            {
                _arguments.Remove(existing);
            }

            _arguments.Add(arg);
            InvokeModified();
        }

        private void InvokeModified()
        {
            // Does nothing when there are no subscribers.
            _modified?.Invoke(this, new EventArgs());
        }

        /// <summary>The keys ToJson writes (the names of its anonymous object's members).</summary>
        private static class DataKeys
        {
            public const string Args = "Args";
            public const string Conditions = "Conditions";
            public const string FormatUid = "FormatUid";
            public const string OwnerUid = "OwnerUid";
        }

        /// <summary>
        /// A non-empty ownerUid argument overrides the stored OwnerUid. A missing Args or
        /// Conditions key gives an empty collection, and a missing FormatUid becomes "" in the
        /// constructor. Each Args entry is a JSON string handed to MethodArgument.FromJson, which
        /// matches what ToJson writes.
        /// </summary>
        public static MethodArguments FromJson(string json, string ownerUid)
        {
            var jObject = JObject.Parse(json);
            var argsArray = (JArray)jObject[DataKeys.Args];
            var conditionsArray = (JArray)jObject[DataKeys.Conditions];
            var formatUid = (string)jObject[DataKeys.FormatUid];
            if (string.IsNullOrEmpty(ownerUid))
            {
                ownerUid = (string)jObject[DataKeys.OwnerUid];
            }

            var args = argsArray?.Select(a => MethodArgument.FromJson((string)a)).ToArray() ?? new MethodArgument[0];
            var conditionUids = conditionsArray?.Select(c => (string)c) ?? new string[0];

            return new MethodArguments(args, conditionUids, formatUid, ownerUid);
        }

        public string ToJson()
        {
            // The anonymous member names match DataKeys, which FromJson reads. Arguments of other
            // owners are left out. For example, with OwnerUid "M" and active condition "C_2", an
            // argument owned by "C" is not written.
            return JsonConvert.SerializeObject(
                                               new
                                               {
                                                   Args = _arguments.Where(IsOwnedByMethodOrActiveConditionOrFormat)
                                                                    .Select(a => a.ToJson())
                                                                    .ToArray(),
                                                   Conditions = _activeConditionsUids.ToArray(),
                                                   FormatUid,
                                                   OwnerUid
                                               });
        }

        /// <summary>
        /// Compares the serialized forms ordinally. Instances that differ only in arguments ToJson
        /// leaves out compare as 0, and the order of arguments affects the result.
        /// </summary>
        public int CompareTo(MethodArguments other) => string.Compare(ToJson(), other.ToJson(), StringComparison.Ordinal);

        public void Trim()
        {
            // Removes, in place, arguments owned by neither the method, the format uid nor an
            // active condition.
            _arguments.RemoveAll(arg => IsNotOwnedByMethodOrActiveConditionOrFormat(arg));
        }

        /// <summary>
        /// The non-empty check stops arguments with an empty owner uid from counting as
        /// format-owned while no format is set.
        /// </summary>
        private bool IsOwnedByMethodOrActiveConditionOrFormat(MethodArgument argument) =>
            argument.OwnerUid == OwnerUid || _activeConditionsUids.Contains(argument.OwnerUid) ||
            !string.IsNullOrEmpty(FormatUid) && argument.OwnerUid == FormatUid;

        private bool IsNotOwnedByMethodOrActiveConditionOrFormat(MethodArgument argument) =>
            argument.OwnerUid != OwnerUid && argument.OwnerUid != FormatUid &&
            !_activeConditionsUids.Contains(argument.OwnerUid);
    }
}
