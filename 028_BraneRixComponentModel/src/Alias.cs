/*
 * Holds one alias: a source type, label, type string, location and AliasTypes kind, plus an
 * IsDefault flag and a MarkerType parsed from the type string. The five values round-trip through
 * XML elements read and written by name, and through a database Record laid out by GetSchema.
 * AliasType is kept as its enum name in both. Instances sort by SourceType through CompareTo.
 */
using System;
using System.Xml;

namespace BraneRix.ComponentModel
{
	/// <include path='Docs/Alias.xmldoc' file='Type[@name="Alias"]/*'/>
	[Serializable]
	public class Alias : IComparable<Alias>, IDbSerializable, IPersistsXML
	{
		string _sourceType;
		string _label;
		string _type;
		string _location;
		AliasTypes _aliasType;
		MarkerType _markerType;

		/// <include path='Docs/Alias.xmldoc' file='Constructor[@name="DefaultConstructor"]/*'/>
		public Alias()
		{
			_sourceType = string.Empty;
			_label = string.Empty;
			_type = string.Empty;
			_location = string.Empty;
			// Signal is the kind a blank alias gets. IsDefault stays false and the marker cache
			// stays null until it is first read.
			_aliasType = AliasTypes.Signal;
		}

		/// <include path='Docs/Alias.xmldoc' file='Constructor[@name="MultiValueConstructor"]/*'/>
		public Alias(string sourceType, string newLabel, string newType, string location, AliasTypes aliasType)
		{
			_sourceType = sourceType;
			_label = newLabel;
			_type = newType;
			_location = location;
			_aliasType = aliasType;
		}

		/// <include path='Docs/Alias.xmldoc' file='Constructor[@name="DefaultCopyConstructor"]/*'/>
		public Alias(Alias alias) : this(alias.SourceType, alias.Label, alias.Type, alias.Location, alias.AliasType)
		{ }

		/// <include path='Docs/Alias.xmldoc' file='Method[@name="ToString"]/*'/>
		public override string ToString()
		{
			// For source type A and type B this gives "[A|B]". Label and Location are left out.
			return string.Format("[{0}|{1}]", SourceType, Type);
		}

		/// <include path='Docs/Alias.xmldoc' file='Property[@name="SourceType"]/*'/>
		public string SourceType
		{
			get
			{ return _sourceType; }
			set
			{ _sourceType = value; }
		}

		/// <include path='Docs/Alias.xmldoc' file='Property[@name="Label"]/*'/>
		public string Label
		{
			get
			{ return _label; }
			set
			{ _label = value; }
		}

		/// <include path='Docs/Alias.xmldoc' file='Property[@name="Type"]/*'/>
		public string Type
		{
			get
			{ return _type; }
			set
			{ _type = value; }
		}

		/// <include path='Docs/Alias.xmldoc' file='Property[@name="IsDefault"]/*'/>
		public bool IsDefault
		{
			get;
			set;
		}

		public MarkerType MarkerType
		{
			get
			{
				// Parsed from the type string only on first read and then reused on later reads.
				if (_markerType == null)
					_markerType = MarkerType.Parse(_type);

				return _markerType;
			}
		}

		/// <include path='Docs/Alias.xmldoc' file='Property[@name="Location"]/*'/>
		public string Location
		{
			get
			{ return _location; }
			set
			{ _location = value; }
		}

		/// <include path='Docs/Alias.xmldoc' file='Property[@name="AliasType"]/*'/>
		public AliasTypes AliasType
		{
			get
			{ return _aliasType; }
			set
			{ _aliasType = value; }
		}

		#region IPersistsXML Members
		void IPersistsXML.Save(XmlWriter writer)
		{
			writer.WriteStartElement("Alias");
			writer.WriteElementString("SourceType", _sourceType);
			writer.WriteElementString("Label", _label);
			writer.WriteElementString("Type", _type);
			writer.WriteElementString("Location", _location);
			writer.WriteElementString("AliasType", _aliasType.ToString());
			writer.WriteEndElement();
		}

		void IPersistsXML.Load(XmlNode node)
		{
			// An absent element leaves the current value in place, so loading a partial node over
			// a new Alias keeps the constructor defaults.
			if (node["SourceType"] != null)
			{ _sourceType = node["SourceType"].InnerText; }

			if (node["Label"] != null)
			{ _label = node["Label"].InnerText; }

			if (node["Type"] != null)
			{ _type = node["Type"].InnerText; }

			if (node["Location"] != null)
			{ _location = node["Location"].InnerText; }

			// Enum.Parse throws ArgumentException for a name that is not an AliasTypes member,
			// unlike ReadFrom, which ignores that failure.
			if (node["AliasType"] != null)
			{ _aliasType = (AliasTypes)Enum.Parse(typeof(AliasTypes), node["AliasType"].InnerText); }
		}

		bool IPersistsXML.IsDirty
		{
			// It never reports clean, so this alias gives no grounds for skipping a save.
			get { return true; }
		}

		/// <include path='Docs/Alias.xmldoc' file='Method[@name="CompareTo"]/*'/>
		public int CompareTo(Alias other)
		{
			// Compares only SourceType, with culture-sensitive string comparison. A null
			// SourceType on this alias or a null other throws NullReferenceException.
			return _sourceType.CompareTo(other._sourceType);
		}
		#endregion

		#region IDbSerializable Memebrs

		DbSchema IDbSerializable.GetSchema()
		{
			// All five columns are text, and AliasType is stored as the enum name, matching
			// WriteTo.
			DbSchema schema = new DbSchema("DBAlias", "SourceType");
			schema.AddField("SourceType", FieldType.Text);
			schema.AddField("Label", FieldType.Text);
			schema.AddField("Type", FieldType.Text);
			schema.AddField("Location", FieldType.Text);
			schema.AddField("AliasType", FieldType.Text);
			return schema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			record["SourceType"] = _sourceType;
			record["Label"] = _label;
			record["Type"] = _type;
			record["Location"] = _location;
			record["AliasType"] = _aliasType.ToString();
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			// SourceType is cast directly and throws InvalidCastException for a non-string value,
			// while the other columns turn any non-string into null through as.
			_sourceType = (string)record["SourceType"];
			_label = record["Label"] as string;
			_type = record["Type"] as string;
			_location = record["Location"] as string;
			// Any parse failure, including a null column, is swallowed and the previous AliasType
			// stays, which is Signal for a default-constructed alias.
			try
			{
				_aliasType = (AliasTypes)Enum.Parse(typeof(AliasTypes), (string)record["AliasType"]);
			}
			catch
			{ }
		}

		#endregion
	}
}
