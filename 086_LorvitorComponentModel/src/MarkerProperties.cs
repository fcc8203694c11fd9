/*
 * Keeps a marker's named properties in a dictionary keyed without regard to case, together with a
 * ScoringKey reference. Adding a property under an existing key replaces it, so in a merge the
 * later source wins. Clone copies each property, while the private copy constructor used by Merge
 * reuses the same property objects. Equals compares the sorted contents and ignores the scoring
 * key.
 */
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	public class MarkerProperties : IEnumerable<MarkerProperty>
	{
		/// <summary>
		/// Key under which Marker.ReadFrom stores text from a legacy notes column.
		/// </summary>
		public const string LegacyNotesKey = "E5E9A800-06EB-4822-B225-208A8308BD9C";

		private readonly Dictionary<string, MarkerProperty> _content;

		public MarkerProperties()
		{
			_content = new Dictionary<string, MarkerProperty>(StringComparer.InvariantCultureIgnoreCase);
		}

		private MarkerProperties(MarkerProperties source)
			:this()
		{
			foreach (var element in source._content)
			{
				// The same MarkerProperty objects are shared with the source, not cloned.
				_content.Add(element.Key, element.Value);
			}
			ScoringKey = source.ScoringKey;
		}

		private MarkerProperties(Dictionary<string, MarkerProperty> content, ScoringKey scoringKey)
		{
			_content = content;
			ScoringKey = scoringKey;
		}

		public MarkerProperties(IEnumerable<MarkerProperty> properties)
			:this()
		{
			foreach (var property in properties)
				Add(property);
		}

		public static MarkerProperties Merge(MarkerProperties first, MarkerProperties second)
		{
			// Returns null only when both are null; otherwise the result is a new set whose
			// ScoringKey comes from first, or from second when first is null.
			if ((first == null) && (second == null))
				return null;
			if (first == null)
				return new MarkerProperties(second);
			if (second == null)
				return new MarkerProperties(first);
			var result = new MarkerProperties(first);
			// Entries of second overwrite those of first on matching keys, regardless of case; for
			// example, Note=a merged with note=b leaves a single entry with value b.
			foreach (var p in second)
				result.Add(p);
			return result;
		}

		public ScoringKey ScoringKey { get; set; }

		public MarkerProperties Clone()
		{
			var clone = new Dictionary<string, MarkerProperty>(_content.Count, _content.Comparer);
			foreach (var property in _content)
				clone.Add(property.Key, property.Value.Clone());
			// The comparer is kept, but the ScoringKey reference is shared.
			return new MarkerProperties(clone, ScoringKey);
		}

		public MarkerProperty this[string key]
		{
			get
			{
				// A missing key yields null rather than throwing.
				if (!_content.ContainsKey(key))
					return null;
				return _content[key];
			}
		}

		public bool IsEmpty => _content.Keys.Count == 0;

		public void Add(string key, string value)
		{
			Add(key, string.Empty, value);
		}

		public void Add(string key, string label, string value)
		{
			Add(new MarkerProperty(key, label, value));
		}

		public void Add(MarkerProperty property)
		{
			// Replaces any existing entry whose key matches when case is ignored.
			_content[property.Key] = property;
		}

		public void AddRange(MarkerProperty[] properties)
		{
			if (properties == null)
				return;
			foreach (var p in properties)
				Add(p);
		}

		public bool Remove(string key)
		{
			return _content.Remove(key);
		}

		public string Compress()
		{
			var result = new StringBuilder();
			// Writes the label line when there is one, then the value and a blank line, and trims
			// the final text. A property labelled Note with value x, followed by an unlabelled one
			// with value y, gives Note, x, a blank line, y. Order follows dictionary enumeration.
			foreach (var p in this)
			{
				if (!string.IsNullOrEmpty(p.Label))
					result.AppendLine(p.Label);
				result.AppendLine(p.Value);
				result.AppendLine();
			}
			return result.ToString().Trim();
		}

		#region IEnumerable implementation

		public IEnumerator<MarkerProperty> GetEnumerator() => _content.Values.GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() => _content.Values.GetEnumerator();

		#endregion

		public bool ContainsKey(string key)
		{
			return _content.ContainsKey(key);
		}

		public bool Equals(MarkerProperties other)
		{
			if (other == null)
				return false;
			// Sorting by key makes the comparison independent of insertion order; key case is
			// ignored, while label, unit and value are compared culture-invariantly with case.
			var markerPropertiesFirst = this.OrderBy(property => property.Key, StringComparer.InvariantCultureIgnoreCase).ToArray();
			var markerPropertiesSecond = other.OrderBy(property => property.Key, StringComparer.InvariantCultureIgnoreCase).ToArray();
			if (markerPropertiesFirst.Length != markerPropertiesSecond.Length)
				return false;
			for (int i = 0; i < markerPropertiesFirst.Length; i++)
			{
				if (!string.Equals(markerPropertiesFirst[i].Key, markerPropertiesSecond[i].Key, StringComparison.InvariantCultureIgnoreCase))
					return false;
				if (!string.Equals(markerPropertiesFirst[i].Label, markerPropertiesSecond[i].Label, StringComparison.InvariantCulture))
					return false;
				if (!string.Equals(markerPropertiesFirst[i].Unit, markerPropertiesSecond[i].Unit, StringComparison.InvariantCulture))
					return false;
				if (!string.Equals(markerPropertiesFirst[i].Value, markerPropertiesSecond[i].Value, StringComparison.InvariantCulture))
					return false;
			}

			return true;
		}

		public override string ToString()
		{
			string result = "";
			foreach (var prop in this)
				result += prop + " | ";
			// Trims the trailing separator, and with it any trailing spaces or pipes in the last
			// property's text.
			return result.TrimEnd(' ', '|');
		}
	}
}
