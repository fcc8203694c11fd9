using System;
using System.Xml;

namespace BraneRix.DataEngine.MarkerTypes
{
	using BraneRix.ComponentModel;


	/// <summary>Represents an event marker type.</summary>
	/// <remarks>
	/// <para>Marker types occur on a specified signal or group of signals. Marker types are identified 
	/// by name and classification. For example, <c><em>MarkerClass(&quot;</em>Artifact<em>&quot;)</em></c>, <c><em>MarkerClass(&quot;</em>Artifact<em>&quot;, &quot;</em>Chin muscle<em>&quot;)</em></c> 
	/// and <c><em>MarkerClass(&quot;</em>Artifact<em>&quot;, &quot;</em>EKG<em>&quot;)</em></c> are all marker types. <c><em>MarkerClass(&quot;</em>Artifact<em>&quot;)</em></c> is the general marker 
	/// type for the Artifact class. <c><em>MarkerClass(&quot;</em>Artifact<em>&quot;, &quot;</em>Chin movement<em>&quot;)</em></c> is type scoped within the Artifact
	/// class.</para>
	/// </remarks>
	public class MarkerTypeInfo : IMarkerTypeInfo, IPersistsXML
	{
		/// <summary>
		/// The internal constructor builds a class's general type: an empty classification makes
		/// Type parse from the class name alone.
		/// </summary>
		internal MarkerTypeInfo(IMarkerClass markerClass, ISignalTypeManager signalTypeManager) : this(string.Empty, markerClass, signalTypeManager)
		{ }

		/// <summary>Constructs an instance of MarkerTypeInfo.</summary>
		/// <param name="classification">The type classification.</param>
		/// <param name="parent">The parent marker class.</param>
		/// <param name="manager">The signal type manager used to find signal types.</param>
		public MarkerTypeInfo(string classification, IMarkerClass parent, ISignalTypeManager manager)
		{
			// A type starts with a copy of its parent class's properties, so later edits to the
			// type do not reach the class; with no parent it gets default properties.
			_properties = parent != null ? new MarkerProperties((MarkerProperties)parent.Properties) : new MarkerProperties();

			this._parent = parent;
			this._classification = classification;

			// A new type may score on any signal until a location is loaded or set; the location
			// type and group start unset.
			_markerLocation = MarkerLocation.AllSignals;
			_locationType = null;
			_locationGroup = null;

			_signalTypeManager = manager;
		}

		/// <summary>
		/// Owners hook in here to refuse a new classification, for example one that already exists
		/// in the same class.
		/// </summary>
		internal ValidateStringEventHandler _classificationValidator = null;
		internal void AddValidator(ValidateStringEventHandler callback)
		{
			_classificationValidator += callback;
		}
		internal void RemoveValidator(ValidateStringEventHandler callback)
		{
			_classificationValidator -= callback;
		}

		/// <summary>The class used to define this marker.</summary>
		public IMarkerClass Class
		{
			get { return _parent; }
		}

		/// <summary>This type's classification.</summary>
		public string Classification
		{
			get { return _classification; }
			set
			{
				// Setting the same value skips validation, so a type is never refused for keeping
				// its own classification.
				if (value == _classification) return;

				ValidateEventArgs<string> args = new ValidateEventArgs<string>(value);
				if (_classificationValidator != null)
					_classificationValidator(this, args);

				// Any one validator setting Cancel keeps the old classification; no exception is
				// thrown.
				if(!args.Cancel)
					_classification = value;
			}
		}

		/// <summary>The marker type that this type represents.</summary>
		public MarkerType Type
		{
			get
			{
				// A type without a class has no marker type and yields MarkerType.Empty.
				if (_parent == null) return MarkerType.Empty;

				// With a classification the type is (class name, classification); otherwise the
				// class name is parsed on its own, as for a general type.
				if (!string.IsNullOrEmpty(_classification))
					return new MarkerType(_parent.Name, _classification);

				return MarkerType.Parse(_parent.Name);
			}
		}

		/// <summary>Gets the properties of this Marker Type</summary>
		public IMarkerProperties Properties
		{
			get { return _properties; }
		}

		/// <summary>Markers of this type can be located in <see cref="MarkerLocation"/>.</summary>
		/// <remarks>
		/// <note type="caution">The <see cref="LocationType"/> and <see cref="LocationGroup"/> properties are dependent
		/// on this property and changing this property to something other than the specified value in the table below
		/// will cause those properties to become invalid. <see cref="CanScoreOn"/> returns <see langword="true" /> if 
		/// the appropriate <see cref="LocationType"/> or <see cref="LocationGroup"/> exists in the list of 
		/// valid <see cref="MarkerLocation">MarkerLocations.</see>
		/// <para>Given the specified <see cref="MarkerLocation">MarkerLocation:</see></para>
		/// <list type="table">
		/// <listheader>
		///   <term>Value</term>
		///   <description>Valid Properties</description>
		/// </listheader>
		/// <item>
		/// <term><see cref="MarkerLocation.LeafOnly"/></term>
		/// <description><see cref="LocationType"/></description>
		/// </item>
		/// <item>
		/// <term><see cref="MarkerLocation.AnySignal"/></term>
		/// <description><see cref="LocationGroup"/></description>
		///</item>
		/// </list>
		/// </note>
		/// </remarks>
		public MarkerLocation Location
		{
			get	{ return _markerLocation; }
			set	{ _markerLocation = value; }
		}

		/// <summary>Gets or sets the signal type that this marker can score on.</summary>
		/// <remarks>This value is only meaningful when <see cref="Location"/> is <see cref="MarkerLocation.LeafOnly"/>.</remarks>
		public SignalType LocationType
		{
			get { return _locationType; }
			set { _locationType = value; }
		}

		/// <summary>Gets or sets the signal group that this marker can score on.</summary>
		/// <remarks>This value is only meaningful when <see cref="Location"/> is <see cref="MarkerLocation.AnySignal"/>.</remarks>
		public ISignalGroup LocationGroup
		{
			get { return _locationGroup; }
			set { _locationGroup = value; }
		}

		/// <summary>Returns <see langword="true"/> if this marker can score on <paramref name="type"/>.</summary>
		/// <param name="type">The <see cref="SignalType"/> to check.</param>
		/// <returns><see langword="true"/> if this marker can score on <paramref name="type"/>; otherwise, <see langword="false"/>.</returns>
		public bool CanScoreOn(SignalType type)
		{
			// Under AnySignal with a group, only signals in that group qualify; under AnySignal
			// with no group, every signal qualifies.
			if (_markerLocation == MarkerLocation.AnySignal && _locationGroup != null)
				return _locationGroup.Contains(type);

			// Only LeafOnly with a set location type restricts scoring, to that one signal type;
			// every other location, or a LeafOnly type without a signal type, accepts any signal.
			return _markerLocation != MarkerLocation.LeafOnly || _locationType == null || _locationType.Equals(type);
		}

		void IPersistsXML.Save(System.Xml.XmlWriter writer)
		{

		}

		public override string ToString()
		{
			// The label is shown when set; an empty or null label falls back to the marker type
			// name.
			if (string.IsNullOrEmpty(this.Properties.Label))
				return Type.Name;

			return this.Properties.Label;
		}

		/// <summary>
		/// Each element is optional and an absent one keeps its current value. An unknown Location
		/// name makes Enum.Parse throw, leaving earlier fields already set.
		/// </summary>
		void IPersistsXML.Load(XmlNode node)
		{
			if (node["Classification"] != null)
				_classification = node["Classification"].InnerText;

			if (node["Location"] != null)
				_markerLocation = (MarkerLocation)Enum.Parse(typeof(MarkerLocation), node["Location"].InnerText);

			// Location type and group are read only when a signal type manager was supplied, so
			// types built without one keep their defaults.
			if (node["LocationType"] != null && _signalTypeManager != null)
				_locationType = SignalType.Parse(node["LocationType"].InnerText);

			if (node["LocationGroup"] != null && _signalTypeManager != null)
				_locationGroup = _signalTypeManager.FindGroup(node["LocationGroup"].InnerText);

			if (node["Properties"] != null)
				((IPersistsXML)_properties).Load(node["Properties"]);
		}

		bool IPersistsXML.IsDirty
		{
			// Always reports dirty, so callers that check it treat the type as needing a save
			// every time.
			get { return true; }
		}

		#region Fields

		readonly IMarkerClass _parent;
		readonly MarkerProperties _properties;
		MarkerLocation _markerLocation;
		SignalType _locationType;
		ISignalGroup _locationGroup;
		readonly ISignalTypeManager _signalTypeManager;

		string _classification;

		#endregion

		/// <summary>
		/// Flat string row for the MarkerTypes table. The manager fills it on save and reads it
		/// back on load; classification and parent are the key fields.
		/// </summary>
		public class Info : IDbSerializable
		{
			public Info() { }

			public string Classification
			{
				get { return classification; }
				set { classification = value; }
			}

			public string Parent
			{
				get { return parent; }
				set { parent = value; }
			}

			public string Location
			{
				get { return location; }
				set { location = value; }
			}

			public string LocationType
			{
				get { return locationType; }
				set { locationType = value; }
			}

			public string LocationGroup
			{
				get { return locationGroup; }
				set { locationGroup = value; }
			}

			public string Properties
			{
				get { return properties; }
				set { properties = value; }
			}

			private string classification;
			private string parent;
			private string location;
			private string locationType;
			private string locationGroup;
			private string properties;

			DbSchema IDbSerializable.GetSchema()
			{
				DbSchema schema = new DbSchema("MarkerTypes", "Marker Types");
				schema.AddField("Classification", FieldType.VarChar, true);
				schema.AddField("Parent", FieldType.VarChar, true);
				schema.AddField("Location", FieldType.VarChar);
				schema.AddField("LocationType", FieldType.VarChar);
				schema.AddField("LocationGroup", FieldType.VarChar);
				schema.AddField("Properties", FieldType.VarChar);
				return schema;
			}

			void IDbSerializable.WriteTo(Record record)
			{
				record["Classification"] = classification;
				record["Parent"] = parent;
				record["Location"] = location;
				record["LocationType"] = locationType;
				record["LocationGroup"] = locationGroup;
				record["Properties"] = properties;
			}

			void IDbSerializable.ReadFrom(Record record)
			{
				// The "as string" casts turn a missing or non-string value into null instead of
				// throwing.
				classification = record["Classification"] as string;
				parent = record["Parent"] as string;
				location = record["Location"] as string;
				locationType = record["LocationType"] as string;
				locationGroup = record["LocationGroup"] as string;
				properties = record["Properties"] as string;
			}
		}
	}

	/// <summary>Represents a delegate called to validate string input like
	/// <see cref="MarkerType.Classification"/> and <see cref="MarkerGroup.Name" />.</summary>
	/// <param name="sender">The sender of the event.</param>
	/// <param name="e">The event arguments.</param>
	public delegate void ValidateStringEventHandler(object sender, ValidateEventArgs<string> e);
}
