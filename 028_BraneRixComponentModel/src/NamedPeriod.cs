/*
 * Identifies a period by a name and an optional value, folded into one key string that drives
 * ToString, ordering, equality and hashing.
 */
using System;
using System.Text.RegularExpressions;

namespace BraneRix.ComponentModel
{
    public partial class NamedPeriod : IComparable<NamedPeriod>
    {
        private readonly string _key;
        private string _name;
        private string _value;

        /// <summary>
        /// The key is the name alone when the value is null or empty, else name:value, so (Sleep,
        /// N2) gives Sleep:N2, and a name of Sleep:N2 with no value is equal to it.
        /// </summary>
        public NamedPeriod(string name, string value = null)
        {
            Name = name;
            Value = value;
            _key = String.IsNullOrEmpty(Value) ? Name : String.Format("{0}:{1}", Name, Value);
        }

        public string Name
        {
            get { return this._name; }
            private set { this._name = value; }
        }

        public string Value
        {
            get { return this._value; }
            private set { this._value = value; }
        }

        #region IComparable<NamedPeriod> Members

        /// <summary>
        /// Ordinal comparison of keys, so case matters; a null other throws.
        /// </summary>
        public int CompareTo(NamedPeriod other)
        {
            return string.Compare(_key, other._key, StringComparison.Ordinal);
        }

        #endregion

        /// <summary>
        /// Throws ArgumentException when the text does not match PatterDef; the value is used only
        /// when its group matched.
        /// </summary>
        public static NamedPeriod FromString(string definition)
        {
            Match m = Regex.Match(definition, PatterDef);
            if (!m.Success)
                throw new ArgumentException(string.Format("Unable to parse '{0}' into NamedRange", definition));
            string name = m.Groups["name"].Value;
            return !m.Groups["value"].Success ? new NamedPeriod(name) : new NamedPeriod(name, m.Groups["value"].Value);
        }

        public override string ToString()
        {
            return _key;
        }

        public override int GetHashCode()
        {
            return _key.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            NamedPeriod other = obj as NamedPeriod;
            if (other == null) return false;
            return CompareTo(other) == 0;
        }
    }
}
