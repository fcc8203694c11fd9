/*
 * Holds a set of marker properties keyed by each property's Key. Adding a property whose key is
 * already present replaces the stored one, so keys stay unique. Callers build a set through the
 * constructors and Add overloads, combine two sets with Merge, copy a set with Clone, and flatten
 * its values to text with Compress; enumeration yields the stored MarkerProperty objects.
 * MarkerProperty is a plain key, label, value and unit record that also describes, writes and
 * reads itself as a database record through IDbSerializable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BraneRix.ComponentModel
{
    public class MarkerProperties : IEnumerable, IEnumerable<MarkerProperty>
    {
        /// <summary>
        /// Uses the default string comparer, so keys are matched case-sensitively; a null key makes
        /// the dictionary throw.
        /// </summary>
        private Dictionary<string, MarkerProperty> _properties;

        private ScoringKey _scoringKey;
        public MarkerProperties()
        {
            _properties = new Dictionary<string, MarkerProperty>();
        }
        /// <summary>
        /// Shallow copy: the new set gets its own dictionary but shares the same MarkerProperty
        /// instances and ScoringKey with other, so editing a property through one set shows in the
        /// other. Merge relies on this to add entries without touching its inputs' dictionaries.
        /// </summary>
        private MarkerProperties(MarkerProperties other) : this()
        {
            foreach (KeyValuePair<string, MarkerProperty> pair in other._properties)
            {
                _properties.Add(pair.Key, pair.Value);
            }            
            this.ScoringKey = other.ScoringKey;
        }
        /// <summary>
        /// Adopts the given dictionary without copying it; only Clone calls this, passing a
        /// dictionary it has just built.
        /// </summary>
        private MarkerProperties(Dictionary<string, MarkerProperty> properties, ScoringKey scoringKey)
        {
            _properties = properties;
            this.ScoringKey = scoringKey;
        }
        public MarkerProperties(IEnumerable<MarkerProperty> properties) : this()
        {
            foreach (MarkerProperty property in properties)
                Add(property);
        }

        public const string LegacyNotesKey = "E5E9A800-06EB-4822-B225-208A8308BD9C";
        /// <summary>
        /// Returns null only when both inputs are null; otherwise it returns a new set. Entries of
        /// second are added after those of first, so on a shared key second wins: first {a, b} and
        /// second {b'} give {a, b'}. The ScoringKey comes from first, or from second when first is
        /// null.
        /// </summary>
        public static MarkerProperties Merge(MarkerProperties first, MarkerProperties second)
        {
            if (first == null && second == null) return null;
            if (first == null) return new MarkerProperties(second);
            if (second == null) return new MarkerProperties(first);
            MarkerProperties merged = new MarkerProperties(first);
            foreach (MarkerProperty markerProperty in second)
                merged.Add(markerProperty);
            return merged;
        }
        public ScoringKey ScoringKey
        {
            get { return _scoringKey; }
            set { _scoringKey = value; }
        }
        
        /// <summary>
        /// Deep copy: each MarkerProperty is cloned, so edits to the copy's properties do not reach
        /// this set, and the key comparer is carried over; the ScoringKey is assigned as is.
        /// </summary>
        public MarkerProperties Clone()
        {
            Dictionary<string, MarkerProperty> clone = new Dictionary<string, MarkerProperty>(_properties.Count, _properties.Comparer);
            foreach (KeyValuePair<string, MarkerProperty> pair in _properties)
                clone.Add(pair.Key, pair.Value.Clone());
            return new MarkerProperties(clone, this.ScoringKey);
        }
        
        /// <summary>
        /// Returns null for an absent key instead of throwing, so callers must check the result.
        /// </summary>
        public MarkerProperty this[string key]
        {
            get
            {
                if (!_properties.ContainsKey(key))
                {
                    return null;

                }
                return _properties[key];
            }
        }

        public bool IsEmpty
        {
            get { return _properties.Keys.Count == 0; }
        }

        public void Add(string key, string value)
        {
            Add(key, string.Empty, value);
        }

        public void Add(string key, string label, string value)
        {

            MarkerProperty property = new MarkerProperty();
            property.Key = key;
            property.Label = label;
            property.Value = value;
            Add(property);
        }

        public void Add(MarkerProperty property)
        {
            _properties[property.Key] = property;
        }

        public void AddRange(MarkerProperty[] properties)
        {
            if (properties == null) return;
            foreach (MarkerProperty property in properties)
                Add(property);
        }

        public bool Remove(string key)
        {
            return _properties.Remove(key);
        }

        /// <summary>
        /// Builds one text block in enumeration order: for each property an optional label line,
        /// its value line and a blank separator line. The final Trim drops the trailing separator,
        /// so labels Dose and empty with values 5 and x give Dose, 5, a blank line, then x, each on
        /// its own line.
        /// </summary>
        public string Compress()
        {
            StringBuilder compression = new StringBuilder();
            foreach (MarkerProperty property in this)
            {
                if (!string.IsNullOrEmpty(property.Label))
                    compression.AppendLine(property.Label);
                compression.AppendLine(property.Value);
                compression.AppendLine();
            }
            return compression.ToString().Trim();
        }

        #region IEnumerator<MarkerProperty> Members

        public IEnumerator<MarkerProperty> GetEnumerator()
        {
            return _properties.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _properties.Values.GetEnumerator();
        }
        #endregion
    }

    public class MarkerProperty : IDbSerializable
    {
        private string _key;
        private string _label;
        private string _value;
        private string _unit;

        public MarkerProperty() {}

        public string Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public string Label
        {
            get { return _label; }
             set { _label = value; }
        }
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        public MarkerProperty Clone()
        {
            MarkerProperty clone = new MarkerProperty();
            clone.Key = Key;
            clone.Label = Label;
            clone.Value = Value;
            clone.Unit = Unit;
            return clone;
        }

        #region IDbSerializable Members

        DbSchema IDbSerializable.GetSchema()
        {
            DbSchema schema = new DbSchema("MarkerProperties", "Marker Properties");
            schema.AddField("Key", FieldType.Text, true);
            schema.AddField("Label", FieldType.Text);            
            schema.AddField("Value", FieldType.Text);
            schema.AddField("Unit", FieldType.Text);
            return schema;
        }

        void IDbSerializable.WriteTo(Record target)
        {
            target["Key"] = Key;
            target["Label"] = Label;
            target["Value"] = Value;
            target["Unit"] = Unit;
        }

        void IDbSerializable.ReadFrom(Record source)
        {
            // Key, Label and Value are read unconditionally; Unit is read only when the record has
            // that column, so records without it leave Unit unchanged, which is null on a fresh
            // instance.
            Key = (string)source["Key"];
            Label = (string)source["Label"];
            Value = (string)source["Value"];
            if (source.ContainsColumn("Unit"))
                Unit = (string)source["Unit"];
        }
        #endregion
    }

}
