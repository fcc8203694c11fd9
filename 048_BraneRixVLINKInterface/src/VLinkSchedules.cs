/*
 * Keeps a list of VLink schedule entries in memory, one per study number, and stores it in a
 * SQLite file. VLinkScheduleEntry maps each entry to a row of the vlink_scheduling table, storing
 * dates as tick counts and subject data as XML. VLinkSchedules loads every row into its list, lets
 * callers find, add or remove entries by study number, and prunes entries not updated within sixty
 * days. Save deletes and rewrites the whole file from the list, so the list is the only copy that
 * counts. VLinkScheduledSubject wraps a subject and its two dates for callers that expect an
 * IScheduledSubject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.Data.Sqlite;
using log4net;
using BraneRix.DataEngine;

namespace BraneRix.VLINKInterface
{
	/// <summary>
	/// The dates are held as non-nullable values, so both nullable properties always return a
	/// value.
	/// </summary>
	internal class VLinkScheduledSubject : IScheduledSubject
	{
		public VLinkScheduledSubject(ISubjectInfo subject, DateTime modifiedDate, DateTime scheduleDate)
		{
			_subjectInfo = subject;
			_modifiedDate = modifiedDate;
			_scheduleDate = scheduleDate;
		}

		public ISubjectInfo Subject => _subjectInfo;

		public DateTime? ScheduleDate => _scheduleDate;

		public DateTime? ModifiedDate => _modifiedDate;

		private ISubjectInfo _subjectInfo;
		private DateTime _modifiedDate;
		private DateTime _scheduleDate;
	}

	public class VLinkScheduleEntry : IDbSerializable
	{
		public VLinkScheduleEntry()
		{
		}

		public string StudyNumber { get; set; }
		public string StudyType { get; set; }
		public DateTime ScheduleDate { get; set; }
		public DateTime LastUpdate { get; set; }
		public SubjectInfo SubjectInfo { get; set; }

		/// <summary>The Get Schema.</summary>
		public DbSchema GetSchema()
		{
			var schema = new DbSchema("data_exchange", "vlink_scheduling");
			schema.AddField("study_number", FieldType.String);
			schema.AddField("study_type", FieldType.String);
			schema.AddField("schedule_date", FieldType.DateTime);
			schema.AddField("last_update", FieldType.DateTime);
			schema.AddField("patient_information", FieldType.String);

			return schema;
		}

		public void WriteTo(Record record)
		{
			record["study_number"] = StudyNumber;
			record["study_type"] = StudyType;
			// Dates are stored as raw tick counts, and ReadFrom rebuilds them with
			// DateTimeKind.Unspecified, so any Local or Utc kind does not survive a save and
			// reload.
			record["schedule_date"] = ScheduleDate.Ticks;
			record["last_update"] = LastUpdate.Ticks;
			record["patient_information"] = SubjectInfo.ToXML();
		}

		public void ReadFrom(Record record)
		{
			StudyNumber = (string)record["study_number"];
			StudyType = (string)record["study_type"];
			ScheduleDate = new DateTime((long)record["schedule_date"], DateTimeKind.Unspecified);
			LastUpdate = new DateTime((long)record["last_update"], DateTimeKind.Unspecified);
			SubjectInfo = SubjectInfo.FromXML((string)record["patient_information"]);
		}
	}

	public class VLinkSchedules
	{
		public VLinkSchedules(string databasePath)
		{
			_databasePath = databasePath;
		}

		#region Methods

		public void Load()
		{
			// The list is cleared first, so a missing database file leaves it empty rather than
			// keeping stale entries.
			_entries.Clear();

			if (!File.Exists(_databasePath))
			{
				Logger.Debug($"Database file {_databasePath} does not exists. Returning");
				return;
			}

			using (var data = DefaultData.Create(_databasePath))
			{
				foreach (var vlinkRecord in data.All<VLinkScheduleEntry>())
				{
					try
					{
						// A row that fails to convert is logged and skipped, so one bad row does
						// not stop the rest from loading.
						_entries.Add(vlinkRecord.ConvertTo<VLinkScheduleEntry>());
					}
					catch (Exception e)
					{
						Logger.Error("Caught exception while converting a record to VlinkSchedule", e);

						Logger.Error($"Faulty record details: {CreateRecordLog(vlinkRecord)}");
					}
				}
			}
		}

		public void Save()
		{
			if (File.Exists(_databasePath))
			{
				// The file is removed and recreated, so rows written earlier are replaced by
				// exactly the entries now in the list.
				File.Delete(_databasePath);
			}

			using (var data = DefaultData.Create(_databasePath))
			{
				data.DeleteAll<VLinkScheduleEntry>();
				data.Write(_entries);
			}
		}

		public VLinkScheduleEntry FindEntry(string studynumber)
		{
			// Matching ignores case under the current culture, so "ab12" finds "AB12"; the first
			// match is returned, or null if none matches.
			return _entries.Find(e => string.Compare(studynumber, e.StudyNumber, StringComparison.CurrentCultureIgnoreCase) == 0);
		}

		/// <summary>
		/// Returns a new array each time, so changing it does not change the stored list.
		/// </summary>
		public VLinkScheduleEntry[] Entries => _entries.ToArray();

		public void AddEntry(VLinkScheduleEntry entry, bool overwrite)
		{
			// Entries added here stay unique by study number: without overwrite an existing entry
			// is kept and the new one is dropped, and with overwrite the old one is removed and
			// the new one is appended at the end.
			VLinkScheduleEntry existingEntry = FindEntry(entry.StudyNumber);

			if (existingEntry != null)
			{
				if (overwrite)
				{
					RemoveEntry(existingEntry);
				}
				else
				{
					return;
				}
			}

			_entries.Add(entry);
		}

		public bool RemoveEntry(VLinkScheduleEntry entry)
		{
			return _entries.Remove(entry);
		}

		public bool RemoveEntry(string studyNumber)
		{
			// An unknown study number gives null here, which matches nothing in the list, so the
			// result is false.
			return RemoveEntry(FindEntry(studyNumber));
		}

		public int RemoveStaleRecords()
		{
			DateTime now = DateTime.Now;
			var sixtyDayDiff = TimeSpan.FromDays(60);
			// The comparison is strictly greater than sixty days: an entry last updated 61 days
			// ago is removed, while one updated exactly 60 days ago stays. Returns how many
			// entries were removed.
			return _entries.RemoveAll(e => (now - e.LastUpdate) > sixtyDayDiff);
		}

		private static string CreateRecordLog(Record vlinkRecord)
		{
			// Reads each column on its own so the failed row can still be described; any cast or
			// lookup error becomes the returned message rather than a second exception inside
			// Load's catch block.
			try
			{
				string studyNumber = (string)vlinkRecord["study_number"];
				string studyType = (string)vlinkRecord["study_type"];
				DateTime scheduleDate = new DateTime((long)vlinkRecord["schedule_date"], DateTimeKind.Unspecified);
				DateTime lastUpdated = new DateTime((long)vlinkRecord["last_update"], DateTimeKind.Unspecified);
				string subjectInfo = (string)vlinkRecord["patient_information"];

				return $"studynumber: {studyNumber}, studytype {studyType}, scheduledate {scheduleDate}, lastupdated: {lastUpdated}, subjectinfo {subjectInfo}";
			}
			catch (Exception e)
			{
				return "Failed to create record log statement: " + e.Message;
			}
		}

		internal void Clear()
		{
			_entries.Clear();
		}

		#endregion Methods

		private static readonly ILog Logger = LogManager.GetLogger(typeof(VLinkSchedules));

		private readonly List<VLinkScheduleEntry> _entries = new List<VLinkScheduleEntry>();

		private readonly string _databasePath;
	}
}
