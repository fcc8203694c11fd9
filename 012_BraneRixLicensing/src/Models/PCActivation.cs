/*
 * Records that a pending id was activated under a licence id, in the licensing/pc_activation
 * table. Building one stamps the current local time. ReadFrom replaces that time with the stored
 * ticks.
 */
using System;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;

namespace BraneRix.Licensing.Models
{
	public class PCActivation : IDbSerializable
	{
		private string _pendingId;

		private string _licenseId;

		private DateTime _activationDate;

		public PCActivation()
		{
			// Local time. Outside ReadFrom this is the only place DateActivated is set, because
			// its setter is private.
			DateActivated = DateTime.Now;
		}

		public string PendingID
		{
			get
			{
				return _pendingId;
			}
			set
			{
				_pendingId = value;
			}
		}

		public string LicenseID
		{
			get
			{
				return _licenseId;
			}
			set
			{
				_licenseId = value;
			}
		}

		public DateTime DateActivated
		{
			get
			{
				return _activationDate;
			}
			private set
			{
				_activationDate = value;
			}
		}

		public DbSchema GetSchema()
		{
			DbSchema dbSchema = new DbSchema("licensing", "pc_activation");
			dbSchema.AddField("pending_id", FieldType.Text);
			dbSchema.AddField("license_id", FieldType.Text);
			dbSchema.AddField("date_activated", FieldType.Ticks);
			return dbSchema;
		}

		public void WriteTo(Record record)
		{
			record["pending_id"] = PendingID;
			record["license_id"] = LicenseID;
			record["date_activated"] = DateActivated.Ticks;
		}

		public void ReadFrom(Record record)
		{
			PendingID = record["pending_id"].ToString();
			LicenseID = record["license_id"].ToString();
			// Rebuilds the activation time from the stored tick count through the record's Long
			// accessor.
			DateActivated = new DateTime(record.Long("date_activated"));
		}

		/// <summary>
		/// DbGroup and DbName repeat the table location strings used in GetSchema.
		/// </summary>
		public static class Schema
		{
			public const string DbGroup = "licensing";

			public const string DbName = "pc_activation";

			public const string PendingID = "pending_id";

			public const string LicenseID = "license_id";

			public const string DateActivated = "date_activated";
		}
	}
}
