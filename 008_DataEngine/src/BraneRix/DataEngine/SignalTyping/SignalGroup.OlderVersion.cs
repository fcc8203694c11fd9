using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace BraneRix.DataEngine.SignalTyping
{
	using BraneRix.ComponentModel;

	/// <summary>Provides a data-specific implementation of <see cref="ISignalGroup"/>.</summary>
	public class SignalGroup : ISignalGroup, IPersistsXML, IDbSerializable
	{
		/// <summary>
		/// This constructor is the only one that sets the signal type manager, which XML Load uses
		/// to resolve signal types.
		/// </summary>
		internal SignalGroup(ISignalTypeManager manager)
		{
			_signalTypeManager = manager;
		}

		/// <summary>Initializes a new instance of <see cref="SignalGroup"/>.</summary>
		public SignalGroup(string id, string name, SignalType[] signalTypes)
			: this(id, name)
		{
			// A null array makes AddRange throw. Unlike AddType, duplicates in the array are kept.
			_signalTypes.AddRange(signalTypes);
		}

		/// <summary>Initializes a new instance of <see cref="SignalGroup"/>.</summary>
		/// <param name="id">The group ID.</param>
		/// <param name="name">The group name.</param>
		public SignalGroup(string id, string name)
		{
			_id = id;
			_name = name;
		}

		/// <summary>Initializes a new instance of <see cref="SignalGroup"/>.</summary>
		public SignalGroup() : this(string.Empty, string.Empty)
		{
		}

		/// <summary>Returns the name of the group.</summary>
		public override string ToString()
		{
			return _name;
		}

		/// <summary>The ID of the group.</summary>
		public string ID
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>The display name of the group.</summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>The signal types used to create this signal. The order of the elements in the array can affect the appearance of the signal.</summary>
		public SignalType[] Types
		{
			get { return _signalTypes.ToArray(); }
		}

		/// <summary>Adds a signal <paramref name="type"/> to <see cref="Types"/>.</summary>
		public void AddType(SignalType type)
		{
			// Duplicates are skipped, using the equality SignalType defines.
			if (!_signalTypes.Contains(type))
				_signalTypes.Add(type);
		}

		/// <summary>Inserts a signal <paramref name="type"/> at the specified <paramref name="index"/> into  <see cref="Types"/>.</summary>
		public void InsertType(SignalType type, int index)
		{
			// If the type is already present the insert is skipped and its position is unchanged.
			if (!_signalTypes.Contains(type))
				_signalTypes.Insert(index, type);
		}

		/// <summary>Removes the signal <paramref name="type"/> from <see cref="Types"/>.</summary>
		public void RemoveType(SignalType type)
		{
			_signalTypes.Remove(type);
		}

		/// <summary>Clears all signal types from <see cref="Types"/>.</summary>
		public void ClearTypes()
		{
			_signalTypes.Clear();
		}

		/// <summary>Moves the specified signal <paramref name="type"/> up in the <see cref="Types"/> collection.</summary>
		public void MoveTypeUp(SignalType type)
		{
			int i = _signalTypes.IndexOf(type);
			if (i >= 0)
			{
				_signalTypes.RemoveAt(i);
				// Moving the first entry leaves it at index 0.
				int index = Math.Max(0, i - 1);
				_signalTypes.Insert(index, type);
			}
		}

		/// <summary>Moves the specified signal <paramref name="type"/> down in the <see cref="Types"/> collection.</summary>
		public void MoveTypeDown(SignalType type)
		{
			int i = _signalTypes.IndexOf(type);
			if (i >= 0)
			{
				_signalTypes.RemoveAt(i);
				// Moving the last entry leaves it last: after the removal, Count is its old index.
				int index = Math.Min(_signalTypes.Count, i + 1);
				_signalTypes.Insert(index, type);
			}
		}

		/// <summary><b>[Since v3.1]</b> Returns the signal type that matches the <paramref name="fulltype" /> or null if unavailable</summary>
		/// <param name="fulltype">
		/// concatenation of <see cref="BraneRix.ComponentModel.SignalType.Editor">Editor(Montage)</see>
		/// and <see cref="BraneRix.ComponentModel.SignalType.Type">Type(Channel</see> Pair)
		/// </param>
		public SignalType FindType(string fulltype)
		{
			return _signalTypes.Find(delegate(SignalType type)
			{
				// Match on FullType ignoring case, not on instance identity.
				return string.Compare(type.FullType, fulltype, true) == 0;
			});
		}

		/// <summary><b>[Since v3.1]</b> Returns a value indicating whether the group contains a signaltype that matches the signaltype specified</summary>
		/// <param name="type">SignalType to find</param>
		/// <returns>true if the group contains the signal type specified</returns>
		public bool Contains(SignalType type)
		{
			// Membership is by FullType, so an equal type from another instance counts as
			// contained.
			return FindType(type.FullType) != null;
		}

		void IPersistsXML.Save(XmlWriter writer)
		{

		}

		void IPersistsXML.Load(XmlNode node)
		{
			// The ID element is required: without it this throws a NullReferenceException.
			_id = node["ID"].InnerText;
			_name = node["Name"] != null ? node["Name"].InnerText : string.Empty;

			if (node["SignalTypes"] != null)
			{
				string type;
				XmlNodeList nodeList = node["SignalTypes"].SelectNodes("SignalType");
				foreach (XmlNode child in nodeList)
				{
					type = child.InnerText;
					// A signal type the manager does not know is created through the manager
					// instead of being skipped.
					SignalType st = _signalTypeManager.FindType(type) ?? _signalTypeManager.CreateType(type);
					_signalTypes.Add(st);
				}
			}
		}

		bool IPersistsXML.IsDirty
		{
			get { return true; }
		}

		DbSchema IDbSerializable.GetSchema()
		{
			DbSchema schema = new DbSchema("SignalGroups", "Signal Groups");
			schema.AddField("ID", FieldType.VarChar, true);
			schema.AddField("Name", FieldType.VarChar);
			schema.AddField("SignalTypes", FieldType.VarChar);
			return schema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			record["ID"] = _id;
			record["Name"] = _name;

			System.Text.StringBuilder signalTypes = new System.Text.StringBuilder();
			// Stored as FullType values, each followed by ';', for example "X;Y;".
			foreach (SignalType type in _signalTypes)
			{
				signalTypes.Append(type.FullType);
				signalTypes.Append(';');
			}
			record["SignalTypes"] = signalTypes.ToString();
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			_id = record["ID"] as string;
			_name = record["Name"] as string;		

			string signalTypes = record["SignalTypes"] as string;
			if (!string.IsNullOrEmpty(signalTypes))
			{
				// Empty entries from the trailing ';' are dropped. The types are parsed directly,
				// without the manager, and the loaded types are added to whatever the group
				// already held.
				string[] types = signalTypes.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
				foreach (string type in types)
					_signalTypes.Add(SignalType.Parse(type));
			}
		}

		#region Fields
		
		string _id;
		string _name;
		readonly List<SignalType> _signalTypes = new List<SignalType>();
		readonly ISignalTypeManager _signalTypeManager;

		#endregion
	}
}
