/*
 * Holds an ordered list of SignalType objects under an id, a label and a global flag. AddType and
 * InsertType skip a type already in the list, while both loaders append without that check. XML
 * Load resolves each listed name through the type manager and creates any it cannot find. For
 * database records, WriteTo joins the full type names into one semicolon-terminated string and
 * ReadFrom splits it back with SignalType.Parse. Matches accepts an identifier equal, ignoring
 * case, to the name or label, or to the name once its underscores are removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.SignalTyping
{
	public class SignalGroup : IEnumerable<SignalType>, IDbSerializable, IPersistsXML, ISignalGroup
	{
		private string groupId;
		private string groupLabel;
		private bool globalFlag;
		private List<SignalType> signalTypes;
		private ISignalTypeManager typeManager;

		/// <summary>
		/// Keeps the type manager that XML Load needs to resolve type names; the id and label stay
		/// null until loaded.
		/// </summary>
		internal SignalGroup ( ISignalTypeManager mgr )
		{
            signalTypes = new List<SignalType> ();
            typeManager = mgr;
		}

		public SignalGroup ( string id, string name, bool isGlobal, IEnumerable<SignalType> signalTypes )
			: this ( id, name, isGlobal ) {
			this.signalTypes.AddRange ( signalTypes );
		}

		public SignalGroup ( string id, string name, bool isGlobal ) {
            signalTypes = new List<SignalType>();
            groupId = id;
			groupLabel = name;
			globalFlag = isGlobal;
		}

		public SignalGroup ()
			: this ( string.Empty, string.Empty, false ) {
		}

		public override string ToString () {
            return groupLabel;
		}

		
		public string Name {
			get {
				return groupId;
			}
			set {
				groupId = value;
			}
		}

		public string Label {
			get {
                return groupLabel;
			}
			set {
                groupLabel = value;
			}
		}

		public bool IsGlobal {
			get {
                return globalFlag;
			}
		}

		internal void SetGlobal ( bool b ) {
            globalFlag = b;
		}

		
		public void AddType ( SignalType type ) {
			// List.Contains compares with SignalType's Equals, not by FullType as this class's
			// Contains method does.
			if ( !signalTypes.Contains ( type ) ) {
				signalTypes.Add ( type );
			}
		}

		public void InsertType ( SignalType type, int index ) {
			if ( !signalTypes.Contains ( type ) ) {
				// The index must lie between 0 and Count or List.Insert throws, but a type already
				// present returns before the index is used.
				signalTypes.Insert ( index, type );
			}
		}

		public void RemoveType ( SignalType type ) {
			signalTypes.Remove ( type );
		}

		public void ClearTypes () {
			signalTypes.Clear ();
		}

		public void MoveTypeUp ( SignalType type ) {
			int index = signalTypes.IndexOf ( type );
			if ( index >= 0 ) {
				signalTypes.RemoveAt ( index );
				// Math.Max keeps the first item at index 0, so moving it up leaves the order
				// unchanged; an item at index 2 goes to 1.
				int newIndex = Math.Max ( 0, index - 1 );
				signalTypes.Insert ( newIndex, type );
			}
		}

		public void MoveTypeDown ( SignalType type ) {
			int index = signalTypes.IndexOf ( type );
			if ( index >= 0 ) {
                signalTypes.RemoveAt(index);
                // RemoveAt has already shrunk Count by one, so the last item is clamped back to
                // its old slot: in a list of 3, index 2 gives Min(2, 3) = 2.
                int newIndex = Math.Min(signalTypes.Count, index + 1);
                signalTypes.Insert(newIndex, type);
			}
		}

		public SignalType FindType ( string fulltype ) {
			// List.Find returns null when no type has this full type.
			return signalTypes.Find ( elem => elem.FullType == fulltype );
		}

		public bool Contains ( SignalType type ) {
			// Matching by FullType means a different instance with the same full type counts as
			// contained.
			return FindType ( type.FullType ) != null;
		}
		
		
		void IPersistsXML.Save ( XmlWriter w ) {
		}

		void IPersistsXML.Load ( XmlNode node ) {
			// The Id element must be present, while a missing Label becomes an empty string.
			groupId = node [ "Id" ].InnerText;
			groupLabel = node [ "Label" ] != null ? node [ "Label" ].InnerText : string.Empty;
			if ( node [ "SignalTypeList" ] != null ) {
				XmlNodeList list = node [ "SignalTypeList" ].SelectNodes ( "Type" );
				foreach ( XmlNode n in list ) {
					string signalTypeName = n.InnerText;
					// Unknown names are created through the manager, so every Type element adds
					// one entry.
					SignalType type = typeManager.FindType ( signalTypeName );
					if ( type == null ) {
						type = typeManager.CreateType ( signalTypeName );
					}
					signalTypes.Add ( type );
				}
			}
		}

		bool IPersistsXML.IsDirty {
			get {
				return true;
			}
		}


		DbSchema IDbSerializable.GetSchema () {
			DbSchema schema = new DbSchema ( "sysGroup", "Signal_Types" );
			schema.AddField ( "Id", FieldType.String, true );
			schema.AddField ( "Label", FieldType.String );
			schema.AddField ( "TypeList", FieldType.String );
			return schema;
		}

		void IDbSerializable.WriteTo ( Record rec ) {
			rec [ "Id" ] = groupId;
			rec [ "Label" ] = groupLabel;
			StringBuilder sb = new StringBuilder ();
			foreach ( SignalType type in signalTypes ) {
				sb.Append ( type.FullType );
				// Each full type is followed by ';', so types A and B are stored as "A;B;".
				sb.Append ( ';' );
			}
			rec [ "TypeList" ] = sb.ToString ();
		}

		void IDbSerializable.ReadFrom ( Record rec ) {
			groupId = rec [ "Id" ] as string;
			groupLabel = rec [ "Label" ] as string;
			string types = rec [ "TypeList" ] as string;
			if ( !string.IsNullOrEmpty ( types ) ) {
				// RemoveEmptyEntries drops the empty piece left by the trailing ';'; parsed types
				// are appended to whatever the list already holds.
				string[] fulltypes = types.Split ( new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries );
				foreach ( string s in fulltypes ) {
					signalTypes.Add ( SignalType.Parse ( s ) );
				}
			}
		}

		
		public bool Matches ( string id ) {
            if (string.Compare(id, Name, true) == 0)
                return true;
            if (string.Compare(id, Label, true) == 0)
                return true;
			// Only underscores in id are removed, so "Sig_Group" matches the name "SigGroup", but
			// not the other way round.
			return (string.Compare(id.Replace("_", string.Empty), Name, true) == 0);
		}

		public IEnumerator<SignalType> GetEnumerator () {
			return signalTypes.GetEnumerator ();
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () {
			return signalTypes.GetEnumerator ();
		}
	}
}
