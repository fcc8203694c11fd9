/*
 * Stores a legacy licence entry in the licensing/legacy_license table. GetSchema declares the
 * columns, WriteTo copies properties into a record, and ReadFrom restores them. Submitter is kept
 * in the _clientName field and maps to the submitter column. UserName has a Schema constant but is
 * not in GetSchema, WriteTo or ReadFrom, so it is not stored. The date is stored as ticks and
 * rebuilt from them.
 */
using System;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Licensing.Models
{
	public class LegacyLicense : IDbSerializable
	{
		private DateTime _dateCreated;

		private string _userName;

		private string _clientName;

		private string _serial;

		private string _serialLabel;

		private bool _containsRodentScoring;

		private string _content;

		public LegacyLicense()
		{
		}

		public DateTime DateCreated
		{
			get
			{
				return _dateCreated;
			}
			set
			{
				_dateCreated = value;
			}
		}

		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				_userName = value;
			}
		}

		public string Submitter
		{
			get
			{
				return _clientName;
			}
			set
			{
				_clientName = value;
			}
		}

		public string Serial
		{
			get
			{
				return _serial;
			}
			set
			{
				_serial = value;
			}
		}

		public string SerialLabel
		{
			get
			{
				return _serialLabel;
			}
			set
			{
				_serialLabel = value;
			}
		}

		public bool ContainsRodentScoring
		{
			get
			{
				return _containsRodentScoring;
			}
			set
			{
				_containsRodentScoring = value;
			}
		}

		public string Content
		{
			get
			{
				return _content;
			}
			set
			{
				_content = value;
			}
		}

		/// <summary>
		/// The column names here must stay in step with the keys used in WriteTo and ReadFrom.
		/// </summary>
		public DbSchema GetSchema()
		{
			DbSchema dbSchema = new DbSchema("licensing", "legacy_license");
			dbSchema.AddField("date_created", FieldType.Ticks);
			dbSchema.AddField("submitter", FieldType.Text);
			dbSchema.AddField("serial", FieldType.Text);
			dbSchema.AddField("serial_label", FieldType.Text);
			dbSchema.AddField("contains_rodent_scoring", FieldType.Bool);
			dbSchema.AddField("content", FieldType.Text);
			return dbSchema;
		}

		public void WriteTo(Record record)
		{
			// Ticks keep the full DateTime precision, but the DateTimeKind is not stored, so a
			// read-back date has Kind Unspecified.
			record["date_created"] = DateCreated.Ticks;
			record["submitter"] = Submitter;
			record["serial"] = Serial;
			record["serial_label"] = SerialLabel;
			record["contains_rodent_scoring"] = ContainsRodentScoring;
			record["content"] = Content;
		}

		public void ReadFrom(Record record)
		{
			DateCreated = new DateTime(Convert.ToInt64(record["date_created"]));
			// Values are read back with ToString, so text columns come back as strings whatever
			// their stored form.
			Submitter = record["submitter"].ToString();
			Serial = record["serial"].ToString();
			SerialLabel = record["serial_label"].ToString();
			ContainsRodentScoring = Convert.ToBoolean(record["contains_rodent_scoring"]);
			Content = record["content"].ToString();
		}

		/// <summary>
		/// Column-name constants. UserName names a column that GetSchema does not declare.
		/// </summary>
		public static class Schema
		{
			public const string DateCreated = "date_created";

			public const string UserName = "user_name";

			public const string Submitter = "submitter";

			public const string Serial = "serial";

			public const string SerialLabel = "serial_label";

			public const string ContainsRodentScoring = "contains_rodent_scoring";

			public const string Content = "content";
		}
	}
}
