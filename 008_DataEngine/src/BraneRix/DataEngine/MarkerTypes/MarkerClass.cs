using System;
using System.Collections.Generic;
using System.Xml;
using log4net;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.Properties;

namespace BraneRix.DataEngine.MarkerTypes
{
	#region MarkerClass

	/// <summary>
	/// A class encapsulating a scoring object
	/// </summary>
	public class MarkerClass : IMarkerClass, IPersistsXML
	{
		private string _name;
		private bool _scoringClass;
		private bool _isPeriod;
		private readonly List<IMarkerTypeInfo> _types;
		private readonly MarkerProperties _properties;
		private readonly ISignalTypeManager _manager;
		#region constructor...
		public MarkerClass()
		{
			_types = new List<IMarkerTypeInfo>();
			_properties = new MarkerProperties();
			_name = string.Empty;
			_scoringClass = false;
			_manager = null;
		}

		public MarkerClass(ISignalTypeManager manager)
		{
			_types = new List<IMarkerTypeInfo>();
			_properties = new MarkerProperties();
			_name = string.Empty;
			_scoringClass = false;
			_manager = manager;
		}

		public MarkerClass(string className, ISignalTypeManager manager)
			: this(manager)
		{
			Name = className;
		}

		#endregion

		#region [.events.]

		private event ValidateStringEventHandler ValidateNameChanged;

		internal void OnValidateNameChanged(ValidateStringEventHandler e)
		{
			ValidateNameChanged = (ValidateStringEventHandler)Delegate.Combine(ValidateNameChanged, e);
		}

		internal void OnValidateNameUnhandled(ValidateStringEventHandler e)
		{
			ValidateNameChanged = (ValidateStringEventHandler)Delegate.Remove(ValidateNameChanged, e);
		}

		#endregion

		#region IMarkerClass Members

		/// <summary>
		/// Scoring classes are used to evalueate the performance of a
		/// subject, while non-scoring classes provide ancillary information.
		/// </summary>
		public bool IsScoring
		{
			get
			{
				return _scoringClass;
			}
			set
			{
				_scoringClass = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				// Assigning the current name again does nothing and raises no validation.
				if (value != _name)
				{
					// Once any of these reserved names is assigned, _isPeriod stays true; nothing
					// here ever resets it, even if the name later changes or the rename is
					// cancelled.
					if (string.Compare(value, BraneRix.ComponentModel.Properties.Resources.MarkerClass_Epoch) == 0 ||
						string.Compare(value, BraneRix.ComponentModel.Properties.Resources.MarkerClass_Period) == 0 ||
						string.Compare(value, BraneRix.ComponentModel.Properties.Resources.MarkerClass_Chan) == 0)
					{
						// Set before the validation handlers run, so it holds even when a handler
						// cancels the rename.
						_isPeriod = true;
					}

					// Handlers set Cancel to veto the new name; with no handlers attached the name
					// is always accepted.
					ValidateEventArgs<string> e = new ValidateEventArgs<string>(value);

					if (ValidateNameChanged != null)
						ValidateNameChanged(this, e);

					if (!e.Cancel)
					{
						_name = value;
					}
				}
			}
		}

		public bool IsPeriod
		{
			get
			{
				return _isPeriod;
			}
		}

		public IMarkerProperties Properties
		{
			get
			{
				return _properties;
			}
		}

		/// <summary>
		/// Returns an array of classifications for this class. This can be used
		/// to validate whether to use period events or scoring events. 
		/// Some markers can be used both as scoring events (for changing stages)
		/// and non-scoring (epoching events).
		/// </summary>
		public IMarkerTypeInfo[] Types
		{
			get
			{
				return _types.ToArray();
			}
		}

		/// <summary>
		/// Adds a new classification to the marker class, given the classification
		/// and scoring status.
		/// </summary>
		public IMarkerTypeInfo AddType(string classifiaction)
		{
			// check if type already exists
			IMarkerTypeInfo type = Find(classifiaction);

			if (type == null)
			{
				type = new MarkerTypeInfo(classifiaction, this, _manager);
				AddType(type);
			}
					
			return type;
		}

		/// <summary>
		/// Ensures that a type is added only if its classifier does not exist
		/// already in this class. 
		/// </summary>
		public void AddType(IMarkerTypeInfo type)
		{
			// Skips null, the same instance, and any type whose classification already exists
			// here, so classifications stay unique within a class.
			if (type == null || _types.Contains(type) ||
				Find(type.Classification) != null)
				return;

			// add listener for classification
			((MarkerTypeInfo)type).OnValidateClassificationChanged(new ValidateStringEventHandler(_type_ValidateClassificationChanged));

			_types.Add(type);
		}

		public void RemoveType(int index)
		{
			// An out-of-range index throws from the list indexer.
			RemoveType(_types[index]);
		}

		public bool RemoveType(string classification)
		{
			return RemoveType(Find(classification));
		}

		public bool RemoveType(IMarkerTypeInfo type)
		{
			// Detaches the duplicate-name check before removal; a null type falls through and
			// Remove returns false.
			if (type != null)
				((MarkerTypeInfo)type).OnValidateClassificationUnhandled(new ValidateStringEventHandler(_type_ValidateClassificationChanged));
			
			return _types.Remove(type);
		}

		public IMarkerTypeInfo Find(string classification)
		{
			return _types.Find( (delegate(IMarkerTypeInfo type)
									{
										return (type.Classification == classification);
									}));
		}
		
		#region [.event handlers.]
		void _type_ValidateClassificationChanged(object sender, ValidateEventArgs<string> e)
		{
			// Cancels any rename to a classification already held by a type of this class, which
			// includes the type's own current value.
			e.Cancel = (Find(e.Value) != null);
		}
		#endregion

		#endregion

		/// <summary>
		/// Writes nothing, so a class saved here cannot restore its name, types or properties on
		/// Load.
		/// </summary>
		void IPersistsXML.Save(XmlWriter writer)
		{

		}

		void IPersistsXML.Load(XmlNode node)
		{
			// Existing types are dropped without detaching their handlers before reloading.
			_types.Clear();

			// load name
			if (node["scorer"] != null)
				Name = node["scorer"].InnerText;

			// check if scoring
			if (node["scoringClass"] != null)
				_scoringClass = bool.Parse(node["scoringClass"].InnerText);

			// load properties
			if (node["properties"] != null)
				((IPersistsXML)_properties).Load(node["properties"]);

			// load types
			if (node["markerTypes"] != null)
			{
				IMarkerTypeInfo markerType;
				XmlNodeList list = node["markerTypes"].SelectNodes("markerType");
				foreach (XmlNode item in list)
				{
					// Each type is created unnamed, loaded, then added; AddType silently drops it
					// if its classification duplicates an earlier one.
					markerType = new MarkerTypeInfo(this, _manager);
					((IPersistsXML)markerType).Load(item);
					AddType(markerType);
				}
			}
		}

		bool IPersistsXML.IsDirty
		{
			get { return true; }
		}
		#region Info
		/// <summary>
		/// A class to use for serialization of MarkerClass objects. Used to create
		/// database schema bindings with a strongly typed object.
		/// </summary>
		public class Info : IDbSerializable
		{
			private string _name;
			private string _properties;
			private bool _isScoring;

			public Info()
			{
				// empty constructor used by serializer
			}

			public string ClassName
			{
				get { return _name; }
				set { _name = value; }
			}

			public bool IsScoring
			{
				get { return _isScoring; }
				set { _isScoring = value; }
			}

			public string Properties
			{
				get { return _properties; }
				set { _properties = value; }
			}

			#region IDbSerializable Members
			DbSchema IDbSerializable.GetSchema()
			{
				DbSchema schema = new DbSchema(DataEngine.Properties.Resources.SerializationSignalTable, DataEngine.Properties.Resources.TableMarkerClasses);

				schema.AddField("name", FieldType.String, true);
				schema.AddField("isScoring", FieldType.Number);
				schema.AddField("properties", FieldType.String);

				return schema;
			}

			void IDbSerializable.WriteTo(Record record)
			{
				record["name"] = _name;
				// Stored as a number: true becomes 1, false 0.
				record["isScoring"] = _isScoring ? 1L : 0L;
				record["properties"] = _properties;
			}

			void IDbSerializable.ReadFrom(Record record)
			{
				_name = record["name"] as string;
				long iScoring = record.Long("isScoring");
				// Any non-zero value reads back as scoring.
				_isScoring = (iScoring == 0) ? false : true;
				_properties = record["properties"] as string;
			}

			#endregion
		}
		#endregion		
	}

	#endregion
}
