/*
 * Keeps an ordered list of marker type entries under a name, label and description, and lets
 * callers add, remove, look up, reorder and enumerate them. Name changes first go through a
 * validation event whose handlers can cancel them, while label and description are set directly.
 * In XML each entry is saved as its Type's string form; Load parses those strings back and
 * resolves them through the manager passed to the internal constructor, and it drops any entry the
 * manager cannot find. The nested Info class holds flat string fields for database records.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using BraneRix.DataEngine.Properties;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.MarkerTypes;
using BraneRix.ComponentModel.Properties;

namespace BraneRix.DataEngine.MarkerTypes
{
	#region MarkerGroup
	public class MarkerGroup : IMarkerGroup, IEnumerable<IMarkerTypeInfo>, IEnumerable, IPersistsXML
	{
		private string _name;
		private string _label;
		private string _description;
		/// <summary>
		/// Only Load uses this, to turn saved type strings back into shared type objects; it is
		/// null for groups built with the public constructors.
		/// </summary>
		private readonly IMarkerTypeManager _manager;

		/// <summary>
		/// The chain this() -&gt; this(string.Empty) -&gt; this(name, string.Empty) leaves name and
		/// description empty before the manager is stored; _label stays null until it is set or
		/// loaded.
		/// </summary>
		internal MarkerGroup(IMarkerTypeManager manager)
			: this()
		{
			_manager = manager;
		}

		public MarkerGroup()
			: this(string.Empty)
		{

		}

		public MarkerGroup(string name)
			: this(name, string.Empty)
		{

		}

		/// <summary>
		/// List order is the order used by the indexer, enumeration and Save, and
		/// MoveTypeUp/MoveTypeDown change it.
		/// </summary>
		private readonly List<IMarkerTypeInfo> _types = new List<IMarkerTypeInfo>();

		public MarkerGroup(string name, string description)
		{
			_name = name;
			_description = description;
		}


		#region [.events.]

		/// <summary>
		/// Handlers get the proposed name in the event args and can set Cancel to reject it.
		/// </summary>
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

		#region IMarkerGroup Members

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				// Assigning the current value returns early, so handlers are not called for a
				// change that changes nothing.
				if (value == _name)
					return;

				ValidateEventArgs<string> e = new ValidateEventArgs<string>(value);

				if (ValidateNameChanged != null)
					ValidateNameChanged(this, e);

				// All handlers share one args object, so whatever Cancel holds after the last
				// handler runs decides; a rejected name is dropped silently, with no exception.
				if (!e.Cancel)
				{
					_name = value;
				}
			}
		}

		public string Label
		{
			get
			{
				return _label;
			}
			set
			{
				_label = value;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public IMarkerTypeInfo[] Types
		{
			get
			{
				return _types.ToArray();
			}
		}

		/// <summary>
		/// This returns whether one or more types are scoring markers
		/// or not.
		/// </summary>
		public bool HasScoreTypes
		{
			get
			{
				// Stops at the first entry whose class is scoring, so an empty group gives false.
				foreach (IMarkerTypeInfo type in _types)
				{
					if (type.Class.IsScoring)
						return true;
				}

				return false;
			}
		}

		public void AddType(IMarkerTypeInfo markerType)
		{
			// Contains uses the list's equality check, so adding the same entry twice has no
			// effect.
			if (_types.Contains(markerType))
				return;

			_types.Add(markerType);
		}

		public void RemoveType(int index)
		{
			_types.RemoveAt(index);
		}

		public bool RemoveType(IMarkerTypeInfo markerType)
		{
			return _types.Remove(markerType);
		}

		public void ClearTypes()
		{
			_types.Clear();
		}

		/// <summary>
		/// Returns whether the group contains the specified signal.
		/// </summary>
		public bool Contains(IMarkerTypeInfo type)
		{
			return _types.Contains(type);
		}

		/// <summary>
		/// Returns whether the group contains the specified signal
		/// based on signal, channel and waveform.
		/// </summary>
		public bool Contains(MarkerType markerType)
		{
			return (Find(markerType) != null);
		}

		public IMarkerTypeInfo Find(MarkerType markerType)
		{
			// Returns the first entry whose Type matches by the == operator, or null when none
			// does.
			return _types.Find(delegate(IMarkerTypeInfo type)
								{ return type.Type == markerType; });
		}

		public void MoveTypeUp(IMarkerTypeInfo markerType)
		{
			// Not finding the entry leaves the list as it was.
			int idx = _types.IndexOf(markerType);

			if (idx >= 0)
			{
				_types.RemoveAt(idx);
				// For [A,B,C], moving B: idx 1, removal gives [A,C], insert at 0 gives [B,A,C]; at
				// index 0 Math.Max keeps the entry in first place.
				int upIdx = Math.Max(0, idx - 1);
				_types.Insert(upIdx, markerType);
			}
		}

		public void MoveTypeDown(IMarkerTypeInfo markerType)
		{
			int idx = _types.IndexOf(markerType);

			if (idx >= 0)
			{
				_types.RemoveAt(idx);
				// Removal has already shortened the list, so Math.Min caps the insert at the end:
				// moving C in [A,B,C] gives idx 2, [A,B], insert at 2, which leaves it unchanged;
				// moving A gives [B,A,C].
				int upIdx = Math.Min(_types.Count, idx + 1);
				_types.Insert(upIdx, markerType);
			}
		}

		#endregion

		#region ISerializable Members

		void IPersistsXML.Save(XmlWriter writer)
		{
			// Writes bare elements only, so the caller must open and close the group's own element
			// around them.
			writer.WriteElementString("name", _name);
			writer.WriteElementString("label", _label);
			writer.WriteElementString("description", _description);

			writer.WriteStartElement("markerTypes"); // start groups

			foreach (IMarkerTypeInfo type in _types)
			{
				// Load reads this text with MarkerType.Parse, so ToString and Parse must
				// round-trip for entries to survive a save and load.
				writer.WriteElementString("markerType", type.Type.ToString());
			}

			writer.WriteEndElement(); // end markerTypes
		}

		public override string ToString()
		{
			return Label;
		}


		void IPersistsXML.Load(XmlNode node)
		{
			// Clearing first means loading replaces the list instead of appending to it.
			_types.Clear();

			// The name and markerTypes elements are required here, while a missing label or
			// description becomes empty.
			_name = node["name"].InnerText;
			_label = (node["label"] != null) ? node["label"].InnerText : string.Empty;
			_description = (node["description"] != null) ? node["description"].InnerText : string.Empty;

			IMarkerTypeInfo type;
			XmlNodeList list = node["markerTypes"].SelectNodes("markerType");
			foreach (XmlNode item in list)
			{
				type = _manager.FindType(MarkerType.Parse(item.InnerText));

				// Entries are added without the duplicate check in AddType, so a type that is
				// listed twice in the XML appears twice.
				if (type != null)
					_types.Add(type);
			}

		}

		/// <summary>
		/// Always reports dirty, whatever has changed.
		/// </summary>
		bool IPersistsXML.IsDirty
		{
			get { return true; }
		}

		#endregion

		#region IMarkerGroup Members

		public IMarkerTypeInfo this[int idx]
		{
			get { return _types[idx]; }
		}

		#endregion

		#region IMarkerGroup Members


		public int Count
		{
			get { return _types.Count; }
		}

		#endregion

		#region IEnumerable<IMarkerTypeInfo> Members

		public IEnumerator<IMarkerTypeInfo> GetEnumerator()
		{
			// Returns the list's own enumerator, so adding or removing entries during a foreach
			// throws InvalidOperationException.
			return _types.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _types.GetEnumerator();
		}

		#endregion
		#region Info
		/// <summary>
		/// A class to use for serialization of MarkerGroup objects. Used to create
		/// database schema bindings with a strongly typed object.
		/// </summary>
		public class Info : IDbSerializable
		{
			private string _name;
			private string _label;
			private string _description;
			private string _markerTypes;

			public Info()
			{
				// empty constructor used by serializer
			}

			public string Name
			{
				get { return _name; }
				set { _name = value; }
			}

			public string Label
			{
				get { return _label; }
				set { _label = value; }
			}

			public string Description
			{
				get { return _description; }
				set { _description = value; }
			}

			public string MarkerTypes
			{
				get { return _markerTypes; }
				set { _markerTypes = value; }
			}

			#region IDbSerializable Members
			DbSchema IDbSerializable.GetSchema()
			{
				DbSchema schema = new DbSchema(DataEngine.Properties.Resources.SerializationSignalTable, DataEngine.Properties.Resources.TableMarkerGroups);

				schema.AddField("name", FieldType.String, true);
				schema.AddField("label", FieldType.String);
				schema.AddField("description", FieldType.String);
				schema.AddField("markerTypes", FieldType.String);

				return schema;
			}

			void IDbSerializable.WriteTo(Record record)
			{
				record["name"] = _name;
				record["label"] = _label;
				record["description"] = _description;
				// The type list is stored as one string, and its format is whatever the caller
				// puts in MarkerTypes.
				record["markerTypes"] = _markerTypes;
			}

			void IDbSerializable.ReadFrom(Record record)
			{
				_name = record["name"] as string;
				_label = record["label"] as string;
				_description = record["description"] as string;
				_markerTypes = record["markerTypes"] as string;
			}

			#endregion

		}
		#endregion
	}

	#endregion
}
