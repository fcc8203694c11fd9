using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// Written from its callers (the bout step, its editor and dialog, BoutGroupCollection): a named group of
    /// marker types whose bouts the bout step counts and times. Its expression is any of its types; two groups are equal
    /// when their names (ignoring case) and their types are.
    /// </summary>
    [Serializable]
    public class BoutGroup
    {
        readonly MarkerType[] _types;

        public BoutGroup(string name, params MarkerType[] types) : this(name, (IEnumerable<MarkerType>)types) { }

        public BoutGroup(string name, IEnumerable<MarkerType> types)
        {
            Name = name;
            _types = types.ToArray();
        }

        public string Name { get; }

        public MarkerType[] Types { get { return (MarkerType[])_types.Clone(); } }

        public Expression Expression { get { return _types.Length == 0 ? null : _types.Aggregate((Expression)null, (e, t) => ReferenceEquals(e, null) ? t : e | t); } }

        public BoutGroup Clone()
        {
            return new BoutGroup(Name, _types);
        }

        /// <summary>The group's types, as the editor lists them.</summary>
        public string Description()
        {
            return string.Join(", ", _types.Select(t => t.ToString()));
        }

        public override bool Equals(object obj)
        {
            return obj is BoutGroup other && string.Equals(Name, other.Name, StringComparison.CurrentCultureIgnoreCase)
                && _types.OrderBy(t => t.ToString()).SequenceEqual(other._types.OrderBy(t => t.ToString()));
        }

        public override int GetHashCode()
        {
            return (Name ?? "").ToUpperInvariant().GetHashCode();
        }

        public static bool operator ==(BoutGroup a, BoutGroup b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));
        }

        public static bool operator !=(BoutGroup a, BoutGroup b)
        {
            return !(a == b);
        }
    }
}
