/*
 * Holds the upload state of one recording and persists it to table "entries" in schema "upload".
 * GetSchema, WriteTo and ReadFrom use the same nine column names, which must stay in step.
 * Timestamps are stored as ticks and the state as its enum name. The visibility and expiry checks
 * measure age from CreatedTimestamp, with a 24-hour limit.
 */
using System;

namespace Lorvitor.ComponentModel {
	public class UploadEntry : IDbSerializable {
		public string RecordingId;
		public string RecordingPath;
		public string DeviceSerialNumber;
		public RecordingState RecordingState;
		public DateTime CreatedTimestamp;
		public DateTime CompletedTimestamp;
		public bool Deleted;
		public bool IsInLab;
		public bool RemovedByUser;

		public UploadEntry() {}
		public UploadEntry(
			string recordingId,
			string recordingPath,
			string deviceSerialNumber,
			RecordingState state,
			DateTime createdTimestamp,
			DateTime completedTimestamp,
			bool isInLab = false,
			bool deleted = false,
			bool removedByUser = false
		) {
			RecordingId = recordingId;
			RecordingPath = recordingPath;
			DeviceSerialNumber = deviceSerialNumber;
			RecordingState = state;
			CreatedTimestamp = createdTimestamp;
			CompletedTimestamp = completedTimestamp;
			Deleted = deleted;
			IsInLab = isInLab;
			RemovedByUser = removedByUser;
		}

		/// <summary>
		/// An in-progress recording is hidden. Any other state is shown unless the user removed it,
		/// except that a completed upload is hidden once expired: an UploadComplete entry created
		/// 30 hours ago is hidden.
		/// </summary>
		public bool ShouldBeVisibleInUi() {
			return RecordingState switch {
				RecordingState.RecordingInProgress => false,
				_ => (!HasExpired() || RecordingState != RecordingState.UploadComplete) && !RemovedByUser
			};
		}

		/// <summary>
		/// Matches in-lab recordings that are still in progress more than 24 hours after creation
		/// and are not deleted.
		/// </summary>
		public bool IsExpiredInLabRecordingWithoutUploadAttempt() {
			return IsInLab && HasExpired()
				&& RecordingState == RecordingState.RecordingInProgress && !Deleted;
		}

		public bool HasExpired() {
			// The comparison is against UtcNow, so CreatedTimestamp must be UTC. ReadFrom rebuilds
			// it from ticks without a Kind, and DateTime subtraction ignores Kind.
			return DateTime.UtcNow - CreatedTimestamp > TimeSpan.FromHours(24);
		}
		
		public DbSchema GetSchema() {
			var schema = new DbSchema("upload", "entries");
			// Only the identifier column passes true as the third argument.
			schema.AddField("recording_identifier", FieldType.Text, true);
			schema.AddField("path", FieldType.Text);
			schema.AddField("serial", FieldType.Text);
			schema.AddField("recording_state", FieldType.Text);
			schema.AddField("date_created", FieldType.Ticks);
			schema.AddField("date_completed", FieldType.Ticks);
			schema.AddField("in_lab", FieldType.Bool);
			schema.AddField("is_deleted", FieldType.Bool);
			schema.AddField("removed_by_user", FieldType.Bool);

			return schema;
		}

		public void WriteTo(Record record) {
			record["recording_identifier"] = RecordingId;
			record["path"] = RecordingPath;
			record["serial"] = DeviceSerialNumber;
			// The name written here is read back by Enum.Parse in ReadFrom.
			record["recording_state"] = RecordingState.ToString();
			record["date_created"] = CreatedTimestamp.Ticks;
			record["date_completed"] = CompletedTimestamp.Ticks;
			record["in_lab"] = IsInLab;
			record["is_deleted"] = Deleted;
			record["removed_by_user"] = RemovedByUser;
		}

		public void ReadFrom(Record record) {
			RecordingId = (string) record["recording_identifier"];
			RecordingPath = (string) record["path"];
			DeviceSerialNumber = (string) record["serial"];
			// The parse ignores case and throws if the stored text matches no RecordingState name.
			RecordingState = (RecordingState) Enum.Parse(typeof(RecordingState), (string) record["recording_state"], true);
			CreatedTimestamp = new DateTime(record.Long("date_created"));
			CompletedTimestamp = new DateTime(record.Long("date_completed"));
			IsInLab = record.Boolean("in_lab");
			Deleted = record.Boolean("is_deleted");
			RemovedByUser = record.Boolean("removed_by_user");
		}
	}
}
