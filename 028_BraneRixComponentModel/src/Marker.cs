namespace BraneRix.ComponentModel
{
	using System;

	/// <summary>
	/// Markers are non-time-dependent annotations that are
	/// used to identify points and intervals of interest in signals.
	/// </summary>
	public class Marker : System.IComparable<Marker>, IDbSerializable
	{
		private Period period;
		private MarkerProperties properties;
		private MarkerKey key;
		private object tag;
		private bool isHidden;

		public Marker()
		{
		}

		public Marker(Period period) : this(period, MarkerKey.Empty, null)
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

		public Marker(Period period, MarkerKey key, MarkerProperties properties = null)
		{
			setValues(period, key, properties, false);
		}

		public Marker(Marker other)
		{
			setValues(other.Period, other.Key, other.Properties, other.IsHidden);
		}

		public Marker(Marker other, SignalType location)
			: this(other)
		{
			this.Key = new MarkerKey(this.Key) { Location = location };
		}

		private void setValues(Period period, MarkerKey key, MarkerProperties properties, bool hide)
		{
			// The period is copied, and properties are cloned when present, so the new marker
			// never shares them with the source. The key is stored by reference, though, so it is
			// shared.
			this.period = new Period(period);
			this.Key = key;
			this.IsHidden = hide;
			if (properties != null)
				this.properties = properties.Clone();
		}

		public override bool Equals(object obj)
		{
			var other = obj as Marker;
			if (other is Marker)
				return this.CompareTo(other) == 0;

			// we want a cast failure to result in an unequal match
			return false;
		}

		public override int GetHashCode()
		{
			// This is consistent with Equals only while period and key hashes agree whenever
			// CompareTo returns 0. The key comparison uses base-location matching, so that
			// agreement depends on MarkerKey's hashing.
			return this.period.GetHashCode() ^ this.Key.GetHashCode();
		}

		public Marker FullCopy()
		{
			var mark = new Marker();
			mark.setValues(this.period, this.Key, this.Properties, this.IsHidden);
			return mark;
		}

		public Marker Copy()
		{
			var mark = new Marker();
			// Unlike FullCopy, the copy is always visible.
			mark.setValues(this.period, this.Key, this.Properties, false);
			return mark;
		}

		#region PROPERTIES

		public Period Period
		{
			get
			{ return this.period; }
			set
			{ this.period = new Period(value); }
		}

		public MarkerKey Key
		{
			get { return this.key; }
			set { this.key = value; }
		}

		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		public MarkerProperties Properties
		{
			get
			{ return this.properties ?? (this.properties = new MarkerProperties()); }
		}

		#endregion PROPERTIES

		#region MATCHING

		public bool MatchesInAnyWay(Marker other)
		{
			return this.CompareTo(other) == 0;
		}

		public bool CanMatch(Marker marker)
		{
			return this.CompareTo(marker) == 0;
		}

		#endregion MATCHING

		#region INTERFACE IComparable<Marker>

		public int CompareTo(Marker other)
		{
			// A null marker sorts after every non-null marker.
			if (other == null)
				return -1;

			int result = this.Period.CompareTo(other.Period);

			if (result == 0)
				result = this.Key.CompareTo(other.Key);

			return result;
		}

		#endregion INTERFACE IComparable<Marker>

		#region CODE MARKERS

		public bool IsHidden
		{
			get { return this.isHidden; }
			set { this.isHidden = value; }
		}

		public static Marker Detach(Marker trackingMarker)
		{
			// The type and location are rebuilt by parsing their text, so the detached marker has
			// no alias and does not share the key objects.
			var location = SignalType.Parse(trackingMarker.Key.Location.FullType);
			var type = MarkerType.Parse(trackingMarker.Key.Type.ToString());
			var key = new MarkerKey(type, location);
			return new Marker(trackingMarker.Period, key, trackingMarker.Properties);
		}

		#endregion CODE MARKERS

		#region INTERFACE IDbSerializable

		/// <summary>
		/// builds the model for this unit
		/// </summary>
		DbSchema IDbSerializable.GetSchema()
		{
			DbSchema schema = new DbSchema(TableNames.MARKER, TableNames.MARKER);

			schema.AddField(FieldNames.START_TIME, FieldType.Ticks);
			schema.AddField(FieldNames.END_TIME, FieldType.Ticks);

			schema.AddField(FieldNames.NOTES, FieldType.Text);
			schema.AddField(FieldNames.TYPE, FieldType.Text);
			schema.AddField(FieldNames.LOCATION, FieldType.Text);

			// This column is declared in the schema, but WriteTo never writes it; the hidden state
			// is not persisted.
			schema.AddField(FieldNames.MARKER_IS_HIDDEN, FieldType.Byte);

			schema.HasMany<MarkerProperty>();
			schema.ParentIs<ScoringKey>();

			return schema;
		}

		/// <summary>
		/// moves this marker's data to the database record
		/// </summary>
		void IDbSerializable.WriteTo(Record record)
		{
			record[FieldNames.START_TIME] = this.period.From.Ticks;
			record[FieldNames.END_TIME] = this.period.To.Ticks;

			record[FieldNames.TYPE] = this.Key.Type.ToString();
			record[FieldNames.LOCATION] = this.Key.Location.ToString();

			// Notes are not written as a field; comments travel as a property and come back
			// through the child records.
			record.WriteMany<MarkerProperty>(this.Properties);
		}

		/// <summary>
		/// loads this marker's data from the provided database record
		/// </summary>
		void IDbSerializable.ReadFrom(Record record)
		{
			MarkerProperties properties;
			string comment;
			Period period;
			MarkerType type;
			SignalType location;
			MarkerKey key;

			DateTime periodStart = new DateTime(record.Long(FieldNames.START_TIME));
			DateTime periodEnd = new DateTime(record.Long(FieldNames.END_TIME));
			period = new Period(periodStart, periodEnd);

			type = MarkerType.Parse((string)record[FieldNames.TYPE]);
			location = SignalType.ParseDashed((string)record[FieldNames.LOCATION]);
			key = new MarkerKey(type, location);

			properties = new MarkerProperties(record.ChildRecordsAsObjects<MarkerProperty>());

			// The notes column is optional. When it holds a non-empty comment, that comment is
			// added to the properties.
			if (record.ContainsColumn(FieldNames.NOTES))
			{
				comment = (string)record[FieldNames.NOTES];
				if (!string.IsNullOrEmpty(comment))
					properties.Add(MarkerProperties.LegacyNotesKey, comment);
			}

			// this is a visible marker, hidden properties are saved in real markers,
			// but hiddens are synthetic ones and are not saved as such - if they were,
			// we would have to set the 'IsHidden' properties in them at read time and
			// make a smarter 'Detach' methods to clear the hidden bits. since its
			// easier and less dangerous the way it is, we save the safe way and add
			// extra properties when we load them.
			setValues(period, key, properties, false);
		}

		#endregion
	}

	public class MarkerEventArgs : EventArgs
	{
		private Marker marker;

		public MarkerEventArgs(Marker marker)
		{
			this.marker = marker;
		}

		public Marker Marker
		{ get { return this.marker; } }
	}
}
