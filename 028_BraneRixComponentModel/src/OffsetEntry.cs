/*
 * Stores a signal type, a signal label and a long offset, mapped one-to-one onto the columns of
 * the RecordingSignalOffsets schema. The IDbSerializable methods are explicit, so they are
 * reachable only through an IDbSerializable reference.
 */
using System;

namespace BraneRix.ComponentModel {

	[Serializable]
	public class OffsetEntry : IDbSerializable {
		
		private string _signalType;
		private long _offset;
		private string _signalLabel;
		
		/// <summary>
		/// Strings start empty rather than null, so a fresh entry writes empty text to a record.
		/// </summary>
		public OffsetEntry() {
			_signalLabel = string.Empty;
			_signalType = string.Empty;
			_offset = 0;
		}
		
		public string SignalType {
			set { _signalType = value; }
			get { return _signalType; }
		}

		public string SignalLabel {
			set { _signalLabel = value; }
			get { return _signalLabel; }
		}

		public long Offset {
			set { _offset = value; }
			get { return _offset; }
		}

		#region IDbSerializable Members
		DbSchema IDbSerializable.GetSchema() {
			DbSchema schema = new DbSchema("RecordingSignalOffsets", "RecordingSignalOffset");
			schema.AddField("SignalType", FieldType.Text);
			schema.AddField("SignalLabel", FieldType.Text);
			schema.AddField("Offset", FieldType.Long);
			return schema;
		}

		void IDbSerializable.WriteTo(Record record) {
			record["SignalType"] = _signalType;
			record["SignalLabel"] = _signalLabel;
			record["Offset"] = _offset;
		}

		void IDbSerializable.ReadFrom(Record record) {
			// The direct casts require these columns to hold strings; a value of another type
			// throws InvalidCastException, and a null stays null.
			_signalType = (string) record["SignalType"];
			_signalLabel = (string) record["SignalLabel"];
			_offset = record.Long("Offset");
		}
		#endregion
	}

}
