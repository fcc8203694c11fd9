/*
 * Represents a scored marker: a time period, a key made of marker type and signal location, a
 * lazily created property set and a generated GUID identifier. Constructors funnel into
 * Initialize, which builds a new Period, clones the properties and assigns a fresh ID; the paths
 * that take an ID overwrite it afterwards. Ordering and equality use only period, then key, while
 * MarkersAreIdentical also checks ID and property contents. The IDbSerializable members map period
 * ticks, type and location to record fields, and properties to child rows.
 */
using System;
using System.CodeDom;
using System.Linq;
using log4net;
using Lorvitor.SystemUtilities.Extensions;

namespace Lorvitor.ComponentModel
{

	public class Marker : IComparable<Marker>, IDbSerializable
	{
		private Period _period;

		public string Owner { get; set; }
		public Marker() { }
		
		public Marker(Period period)
			: this(period, MarkerKey.Empty, null)
		{
		}
		
		public Marker(Period period, MarkerType type)
			: this(period, type, SignalType.Empty, null)
		{
		}

		public Marker(Period period, MarkerType type, SignalType location, MarkerProperties properties = null)
			: this(period, new MarkerKey(type, location), properties)
		{
		}

		public Marker(String markerId, Period period, MarkerType type, SignalType location, MarkerProperties properties = null)
			: this(markerId, period, new MarkerKey(type, location), properties)
		{
		}

		public Marker(Period period, MarkerKey key, MarkerProperties properties = null)
		{
			Initialize(period, key, properties);
		}

		public Marker(String markerId, Period period, MarkerKey key, MarkerProperties properties = null)
		{
			Initialize(period, key, properties);

			// The GUID from Initialize stays unless IsNullOrWhiteSpace reports false for markerId.
			if (!markerId.IsNullOrWhiteSpace())
				ID = markerId;
		}

		public Marker(Marker other)
		{
			// Keeps the source's ID and hidden flag; the properties are cloned and the period
			// rebuilt.
			Initialize(other.ID, other.Period, other.Key, other.Properties, other.IsHidden);
		}

		public Marker(Marker other, SignalType location)
			: this(other)
		{
			// Replaces only the location; the copy keeps the source's type and ID.
			Key = new MarkerKey(Key.Type, location);
		}

		private void Initialize(string id, Period period, MarkerKey key, MarkerProperties properties, bool isHidden = false)
		{
			Initialize(period, key, properties, isHidden);
			ID = id;
		}

	    private void Initialize(Period period, MarkerKey key, MarkerProperties properties, bool isHidden = false)
		{
			// A new Period is built here and in the setter, so the marker does not hold the
			// caller's Period object.
			_period = new Period(period);
			Key = key;
			IsHidden = isHidden;
			// Every Initialize call generates a new ID; callers that must keep an ID assign it
			// afterwards.
			ID = Guid.NewGuid().ToString();
			if (properties != null)
				_properties = properties.Clone();
		}

		public override bool Equals(object obj)
		{
			var other = obj as Marker;

			if (other == null)
				return false;
			return CompareTo(other) == 0;
		}

		public override int GetHashCode()
		{
			// Built from period and key only; ID and properties do not affect it.
			return _period.GetHashCode() ^ Key.GetHashCode();
		}

		public Marker FullCopy()
		{
			var m = new Marker();
		    // Gets a new GUID from Initialize but keeps the hidden state and owner; reading
		    // Properties here creates an empty set on this marker if none existed.
		    m.Initialize(_period, Key, Properties, IsHidden);
		    m.Owner = Owner;
		    return m;
		}

        /// <summary>
        /// Copies marker (including ID)
        /// </summary>
        /// <returns></returns>
	    public Marker Copy()
	    {
            var m = new Marker();
            // The hidden state is reset to false, and the ID is copied after Initialize generates
            // its own.
            m.Initialize(_period, Key, Properties, false);
	        m.Owner = Owner;
            m.ID = ID;
            return m;
	    }

		public Period Period
		{
			get
			{
				return _period;
			}
			set 
			{
				_period = new Period(value);
			}
		}

		public MarkerKey Key { get; set; }

		public object Tag { get; set; }

        /// <summary>
        /// Marker identifier.
        /// </summary>
		public string ID { get; private set; }

		public bool CreatedByAutomaticScorer
		{
			get
			{
				if (_properties == null)
					return false;
				if (_properties.ScoringKey != null && _properties.ScoringKey.Type == ScoringType.Automatic)
					return true;
				// Reached only when the scoring key is absent or not automatic; an unparsable flag
				// counts as false, and the key lookup ignores case.
				if (_properties.ContainsKey("AutomaticallyScored"))
				{
					bool result;
					if (Boolean.TryParse(_properties["AutomaticallyScored"].Value, out result))
						return result;
				}
				return false;
			}
		}

		public string CreatedBy
		{
			get
			{
				if (_properties == null)
					return string.Empty;
				// The scorer-name property takes precedence over the scoring key's owner.
				if (_properties.ContainsKey("AutomaticScorerName"))
					return _properties["AutomaticScorerName"].Value;
				if (_properties.ScoringKey != null)
					return _properties.ScoringKey.Owner ?? string.Empty;
				return string.Empty;
			}
		}

		/// <summary>The marker's symbol data (e.g. the drop level "3" or "4" of a desaturation), kept as its "SymbolData" property; null when not set.</summary>
		public string SymbolData => _properties?["SymbolData"]?.Value;

		public MarkerProperties Properties
		{
			get
			{
				return _properties ?? (_properties = new MarkerProperties());
			}
		}
		private MarkerProperties _properties;

		public int CompareTo(Marker other)
		{
			if (other == null)
				return -1;
			var cmp = Period.CompareTo(other.Period);
			if (cmp == 0)
				cmp = Key.CompareTo(other.Key);
			return cmp;
		}

		public bool IsHidden { get; set; }

		public bool IsEditable
		{
			// Reading Properties creates an empty set when none exists; markers whose scoring key
			// is of Device type are not editable.
			get { return Properties.ScoringKey == null || (Properties.ScoringKey.Type != ScoringType.Device); }
		}

		public static Marker Detach(Marker trackingMarker)
		{
			// Type and location are reparsed from their strings, so the detached marker gets new
			// key objects; the ID is kept and the constructor clones the properties.
			var location = SignalType.Parse(trackingMarker.Key.Location.FullType);
			var clonedKey = new MarkerKey(MarkerType.Parse(trackingMarker.Key.Type.ToString()), location);
			return new Marker(trackingMarker.ID, trackingMarker.Period, clonedKey, trackingMarker.Properties);
		}

		public static bool MarkersAreIdentical(Marker marker, Marker marker2)
		{
			if (marker == null || marker2 == null)
				return false;

			// Stricter than Equals: the ID and the property contents must also agree.
			return marker.ID == marker2.ID &&
				marker.CompareTo(marker2) == 0 &&
				marker.Properties.Equals(marker2.Properties);
		}

		#region IDbSerializable

		DbSchema IDbSerializable.GetSchema()
		{
			var schema = new DbSchema("scoring", "marker");
			schema.AddField("starts_at", FieldType.Ticks);
			schema.AddField("ends_at", FieldType.Ticks);
			schema.AddField("notes", FieldType.Text);
			schema.AddField("type", FieldType.Text);
			schema.AddField("location", FieldType.Text);
			schema.AddField("is_deleted", FieldType.Byte);
			schema.HasMany<MarkerProperty>();
			schema.ParentIs<ScoringKey>();
			return schema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			record["starts_at"] = _period.From.Ticks;
			record["ends_at"] = _period.To.Ticks;
			record["type"] = Key.Type.ToString();
			record["location"] = Key.Location.ToString();
			// Notes and is_deleted are not written; the properties go to child rows.
			record.WriteMany(Properties);
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			DateTime from = new DateTime(record.Long("starts_at"));
			DateTime to = new DateTime(record.Long("ends_at"));
			var period = new Period(from, to);
			var type = MarkerType.Parse((string)record["type"]);
			var location = SignalType.FromString((string)record["location"]);
			var markerKey = new MarkerKey(type, location);
			var properties = new MarkerProperties(record.ChildRecordsAsObjects<MarkerProperty>());
			// Older records may carry a notes column; non-empty text is kept as a property under
			// LegacyNotesKey.
			if (record.ContainsColumn("notes"))
			{
				var notes = (string)record["notes"];
			    if (!String.IsNullOrEmpty(notes))
			        properties.Add(MarkerProperties.LegacyNotesKey, notes);
			}
            // Initialize gives the marker a new GUID and clears the hidden flag; no ID is read
            // from the record.
            Initialize(period, markerKey, properties);
		}

		#endregion

		public override string ToString()
		{
			return string.Format("MarkerKey: {0}", Key) + (_period == null ? "" : " - Period:" + _period);
		}
	}
}
