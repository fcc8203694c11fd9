/*
 * Stores a request to link a PC, in the licensing/pending_link_to_pc table. Each instance gets a
 * fresh Identifier, exposed as ID and stored as pcid. The module list is kept as one ",
 * "-separated text column, and count is declared as a Long column.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Licensing.Models
{
	public class PendingLinkToPC : IDbSerializable
	{
		private DateTime _dateCreated;

		private string _comments;

		private string[] _modules;

		private int _count;

		private string _version;

		/// <summary>
		/// A new instance has its own new identifier. ReadFrom replaces it with the parsed stored
		/// value.
		/// </summary>
		private Identifier _pcid = new Identifier();

		public PendingLinkToPC()
		{
		}

		public string ID
		{
			get
			{
				return _pcid.ToString();
			}
		}

		public DateTime DateCreated
		{
			get
			{
				return _dateCreated;
			}
			private set
			{
				_dateCreated = value;
			}
		}

		public string Comments
		{
			get
			{
				return _comments;
			}
			set
			{
				_comments = value;
			}
		}

		public string[] Modules
		{
			get
			{
				return _modules;
			}
			set
			{
				_modules = value;
			}
		}

		public int Count
		{
			get
			{
				return _count;
			}
			set
			{
				_count = value;
			}
		}

		public string Version
		{
			get
			{
				return _version;
			}
			set
			{
				_version = value;
			}
		}

		public DbSchema GetSchema()
		{
			DbSchema dbSchema = new DbSchema("licensing", "pending_link_to_pc");
			dbSchema.AddField("pcid", FieldType.Text);
			dbSchema.AddField("date_created", FieldType.Ticks);
			dbSchema.AddField("comments", FieldType.Text);
			dbSchema.AddField("modules", FieldType.Text);
			dbSchema.AddField("count", FieldType.Long);
			dbSchema.AddField("version", FieldType.Text);
			return dbSchema;
		}

		public void WriteTo(Record record)
		{
			record["pcid"] = ID;
			// This stores the time of writing, not DateCreated, so rewriting a loaded record moves
			// its date to the current time.
			record["date_created"] = DateTime.Now.Ticks;
			record["comments"] = Comments;
			// For example, {"A","B"} is stored as "A, B". A null or empty array is stored as an
			// empty string.
			record["modules"] = this.ModuleSetToString(Modules);
			record["count"] = Count;
			record["version"] = Version;
		}

		public void ReadFrom(Record record)
		{
			_pcid = Identifier.ParseFrom(record["pcid"].ToString());
			DateCreated = new DateTime(Convert.ToInt64(record["date_created"]));
			Comments = record["comments"].ToString();
			Modules = PendingLinkToPC.ModuleSet(record["modules"].ToString());
			// Stored as a Long column but read back as Int32, which throws for stored values
			// outside the int range.
			Count = Convert.ToInt32(record["count"]);
			Version = record["version"].ToString();
		}

		/// <summary>
		/// Splits only on comma followed by a space, so "A, B" gives two modules while "A,B" stays
		/// one. Null or empty gives an empty array.
		/// </summary>
		private static string[] ModuleSet(string str)
		{
			if (!string.IsNullOrEmpty(str))
			{
				return Regex.Split(str, ",\x20");
			}
			return new string[0];
		}

		private string ModuleSetToString(string[] value)
		{
			if (value != null && (int)value.Length != 0)
			{
				return string.Join(",\x20", value);
			}
			return string.Empty;
		}
	}
}
