using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Lorvitor.ComponentModel;
namespace BraneRix.DataEngine.SignalTyping
{
	/// <summary>
	/// A named group of signal types that can be persisted to XML and to the database.
	/// </summary>
	public class SignalGroup : ISignalGroup, IEnumerable<SignalType>, IPersistsXML,IDbSerializable
	{
		/// <summary>
		/// Element names used by XML loading and the table name used for database storage.
		/// </summary>
		private static class Schema
		{
			internal const string ID="ID";
			internal const string Name="Name";

			internal const string Types="Types";

			internal const string TypeXPath=@"./" + "Type";
			internal const string DbTableName="signal_group";
		}

		string						_id;
		string						_name;
		readonly List<SignalType>	_signalTypes=new List<SignalType>();
		bool						_isGlobal;
		readonly ISignalTypeManager	_manager;


		/// <summary>
		/// Initializes a new instance of the <see cref="T:SignalGroup"/> class.
		/// </summary>
		/// <param name="manager">The manager.</param>
		internal SignalGroup(ISignalTypeManager manager)
		{
			_manager=manager;
		}

		/// <summary>
		/// A Group is a collection of Types (which in turn contain Masks).
		/// Each group has a name that is used to identify it in XML, regular, configuration files.
		/// It also has a name that appears in the user interface.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="name"></param>
		/// <param name="isGlobal"> </param>
		/// <param name="signalTypes"> </param>
		public SignalGroup(string id, string name, bool isGlobal, IEnumerable<SignalType> signalTypes) : this(id,name,isGlobal)
		{
			_signalTypes.AddRange(signalTypes);
		}

		public SignalGroup(string id,string name,bool isGlobal)
		{
			_id=id;
			_name=name;
			_isGlobal=isGlobal;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:SignalGroup"/> class.
		/// </summary>
		public SignalGroup() : this(string.Empty,string.Empty,false){}


		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			return _name;
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			// Name maps to the id field, not the display name; Label holds the display name.
			get { return _id; }
			set { _id=value; }
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>The display name.</value>
		public string Label
		{
			get { return _name; }
			set { _name=value; }
		}

		/// <summary>
		/// Gets a value indicating whether this is global.
		/// </summary>
		/// <value><c>true</c> if global; otherwise, <c>false</c>.</value>
		public bool IsGlobal
		{
			get { return _isGlobal; }
			internal set { _isGlobal=value; }
		}

		/// <summary>
		/// Adds the type.
		/// </summary>
		/// <param name="type">The type.</param>
		public void AddType(SignalType type)
		{
			// Duplicates are ignored by list equality; the case-insensitive FindType check is not
			// used here.
			if(!_signalTypes.Contains(type))
				_signalTypes.Add(type);
		}

		/// <summary>
		/// Inserts the type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="index">The index.</param>
		public void InsertType(SignalType type,int index)
		{
			// An index outside 0..Count throws from the list even when the type would be inserted.
			if(!_signalTypes.Contains(type))
				_signalTypes.Insert(index,type);
		}

		/// <summary>
		/// Removes the type.
		/// </summary>
		/// <param name="type">The type.</param>
		public void RemoveType(SignalType type)
		{
			_signalTypes.Remove(type);
		}

		/// <summary>
		/// Clears the types.
		/// </summary>
		public void ClearTypes()
		{
			_signalTypes.Clear();
		}

		/// <summary>Performs a move of the specified type up within the group</summary>
		/// <param name="type">The type.</param>
		public void MoveTypeUp(SignalType type)
		{
			int index=_signalTypes.IndexOf(type);
			if(index>=0)
			{
				_signalTypes.RemoveAt(index);
				// A type already first stays first; a type not in the group is ignored.
				int newIndex=Math.Max(0,index-1);
				_signalTypes.Insert(newIndex,type);
			}

		}

		/// <summary>Performs a move of the specified type down withi the group</summary>
		/// <param name="type">The type.</param>
		public void MoveTypeDown(SignalType type)
		{
			int index=_signalTypes.IndexOf(type);
			if(index>=0)
			{
				_signalTypes.RemoveAt(index);
				// The bound uses the count after removal, so a last type stays last.
				int newIndex=Math.Min(_signalTypes.Count,index + 1);
				_signalTypes.Insert(newIndex,type);
			}
		}
		/// <summary>
		/// Finds the type.
		/// </summary>
		/// <param name="fulltype">The fulltype.</param>
		public SignalType FindType(string fulltype)
		{
			// Compares full type names case-insensitively in the current culture and returns null
			// when none match.
			return _signalTypes.Find(delegate(SignalType type) { return string.Compare(fulltype,type.FullType,StringComparison.CurrentCultureIgnoreCase)==0; });
		}

		/// <summary>Returns true if the group contains the specified type</summary>
		/// <param name="type">The type.</param>
		public bool Contains(SignalType type)
		{
			// Membership is by full type name, so an equal-named but distinct instance still
			// counts as contained.
			return FindType(type.FullType)!=null;
		}


		#region IPersistsXML Members

		void IPersistsXML.Save(XmlWriter writer)
		{
			// NOTE:
			// We don't ever save the group status to XML.
		}

		void IPersistsXML.Load(XmlNode node)
		{
			// The ID element is required; a missing one throws. A missing Name element gives an
			// empty display name.
			_id=node[Schema.ID].InnerText;
			_name=node[Schema.Name]!=null ? node[Schema.Name].InnerText : string.Empty;
			if(node[Schema.Types]!=null)
			{
				//
				// Build a list of signal types.
				//
				foreach(XmlNode typeNode in node[Schema.Types].SelectNodes(Schema.TypeXPath))
				{
					string fulltype=typeNode.InnerText;
					// Unknown type names are created through the manager, so loading never drops a
					// listed type.
					SignalType type=_manager.FindType(fulltype) ?? _manager.CreateType(fulltype);
					_signalTypes.Add(type);
				}
			}
		}

		bool IPersistsXML.IsDirty
		{
			// Always reports dirty, although Save writes nothing.
			get { return true; }
		}

		#endregion

		#region IDbSerializable Members

		DbSchema IDbSerializable.GetSchema()
		{
			DbSchema schema=new DbSchema("configuration",Schema.DbTableName);
			// group_id is passed true, unlike the other fields.
			schema.AddField("group_id",FieldType.String,true);
			schema.AddField("name",FieldType.String);
			schema.AddField("signal_types",FieldType.String);
			return schema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			Record r=record;
			r["group_id"]=_id;
			r["name"]=_name;
			var builder=new StringBuilder();
			foreach(SignalType type in _signalTypes)
			{
				builder.Append(type.FullType);
				// Every type is followed by ';', including the last, for example "A;B;". ReadFrom
				// drops the resulting empty entry.
				builder.Append(';');
			}
			r["signal_types"]=builder.ToString();
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			Record r=record;

			// Missing or non-string columns become null.
			_id=r["group_id"] as string;
			_name=r["name"] as string;

			string signalTypes=r["signal_types"] as string;

			if(!string.IsNullOrEmpty(signalTypes))
			{
				// Existing types are not cleared first, so reading into a filled group appends.
				foreach(var signalType in signalTypes.Split(new[]{';'},StringSplitOptions.RemoveEmptyEntries))
				{
					_signalTypes.Add(SignalType.Parse(signalType));
				}
			}
		}

		#endregion

		/// <summary>
		/// Groups the matches.
		/// </summary>
		/// <param name="id">The id.</param>
		public bool Matches(string id)
		{
			//
			// Check for a match with the raw name
			//
			if(string.Compare(id,Name,StringComparison.CurrentCultureIgnoreCase)==0)
				return true;

			//
			// Check for a match with the label
			//
			if(string.Compare(id,Label,StringComparison.CurrentCultureIgnoreCase)==0)
				return true;

			//
			// Check for a match with the raw name with spaces removed.
			//
			if(string.Compare(id.Replace(" ",""),Name,StringComparison.CurrentCultureIgnoreCase)==0)
				return true;

			return false;
		}

		#region IEnumerable<SignalType> Members

		public IEnumerator<SignalType> GetEnumerator()
		{
			return _signalTypes.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _signalTypes.GetEnumerator();
		}

		#endregion
	}
}
