using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// A lock row of a recording: who holds it and since when. Written from its
	/// callers (RecordLockingHelper in RecordingType.cs, which filters on the "username" column).
	/// </summary>
	public class RecordingLock : IDbSerializable
	{
		public RecordingLock()
		{
		}

		public RecordingLock(string userName, DateTime timeStamp)
		{
			UserName = userName;
			TimeStamp = timeStamp;
		}

		public string UserName { get; set; }
		public DateTime TimeStamp { get; set; }

		DbSchema IDbSerializable.GetSchema()
		{
			var schema = new DbSchema("recording", "recording_lock");
			schema.AddField("username", FieldType.Text);
			schema.AddField("timestamp", FieldType.Ticks);
			return schema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			record["username"] = UserName;
			record["timestamp"] = TimeStamp.Ticks;
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			UserName = (string) record["username"];
			TimeStamp = new DateTime(record.Long("timestamp"));
		}
	}
}
