/*
 * Decides whether two recording databases belong to the same recording, and whether a recording
 * database's stored IDs disagree with the IDs expected for it. The path overloads turn storage
 * paths into SQLite database file names, open them with DefaultData.Create and hand the IData to
 * the IData overloads. Those overloads read values from the information and subject property
 * groups and dispose the IData they are given, so callers must not use it afterwards.
 */
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.Data.Sqlite;
using BraneRix.DataEngine;
using BraneRix.DataEngine.Helpers;
using System;
using System.IO;

namespace Lorvitor.DataManagement
{
	public static class DatabaseCorruptionUtilities
	{
		private static readonly ILog _log;

		static DatabaseCorruptionUtilities()
		{
			_log = LogManager.GetLogger(typeof(DatabaseCorruptionUtilities));
		}

		/// <summary>
		/// Returns false instead of throwing when either directory or either database file is
		/// missing. It also returns false when anything inside throws, and the exception is logged.
		/// </summary>
		public static bool IsSameRecording(string source, string destination)
		{
			try
			{
				if (Directory.Exists(Path.GetDirectoryName(source))
					&& Directory.Exists(Path.GetDirectoryName(destination)))
				{
					var dbPath1 = Sqlite.DbFileNameFromStoragePath(source);
					var dbPath2 = Sqlite.DbFileNameFromStoragePath(destination);

					if (File.Exists(dbPath1) && File.Exists(dbPath2))
					{
						var src = DefaultData.Create(dbPath1);
						var dst = DefaultData.Create(dbPath2);

						return IsSameRecording(src, dst);
					}
				}
			}
			catch (Exception ex)
			{
				_log.Error("Failed to verify recording", ex);
			}

			return false;
		}

		/// <summary>
		/// Checks if it's the same recording or not
		/// Compares: recording guid
		/// </summary>
		public static bool IsSameRecording(IData source, IData destination)
		{
			try
			{
				// LoadGuid disposes both arguments and returns an empty string on any read
				// failure, so a failed read ends in the empty-guid branch below.
				string recGuid1 = LoadGuid(source);
				string recGuid2 = LoadGuid(destination);

				if (string.IsNullOrEmpty(recGuid1) || string.IsNullOrEmpty(recGuid2))
				{
					_log.Error("Unable to decipher RecordingGuid");
					return false;
				}
				// The comparison ignores case, so GUID strings differing only in letter case count
				// as the same recording.
				if (!recGuid1.Equals(recGuid2, StringComparison.InvariantCultureIgnoreCase))
				{
					_log.Error("RecordingId of '" + recGuid1 + "' is inconsistent with the target's RecordingId of '" + recGuid2 + "'");
					return false;
				}

				return true;
			}
			catch (Exception ex)
			{
				_log.Error("Failed to verify recording", ex);
			}

			return false;
		}

		public static bool IsDatabaseCorrupt(IRecordingStorage location, string recordingId, string subjectGuid)
		{
			// A missing workspace file or a missing expected ID reports not corrupt (false), so
			// such recordings are skipped rather than flagged.
			if (!File.Exists(location.WorkspacePath) || string.IsNullOrEmpty(recordingId) || string.IsNullOrEmpty(subjectGuid))
			{
				_log.Info("Skipping file since not all ID's are not defined");
				return false;
			}

			var dbPath = Sqlite.DbFileNameFromStoragePath(location.WorkspacePath);
			var data = DefaultData.Create(dbPath);
			return IsDatabaseCorrupt(data, recordingId, subjectGuid);
		}

		public static bool IsDatabaseCorrupt(IData data, string recordingId, string subjectGuid)
		{
			var recId = string.Empty;
			var subGuid = string.Empty;

			// Null data is treated as corrupt (true). Non-null data is disposed once the two IDs
			// are read. Exceptions from loading properties are not caught here and reach the
			// caller.
			if (data != null)
			{
				using (data)
				{
					var dp = DataProperties.Load(data, DataHelpers.InformationPropertyGroup);
					if (dp != null && dp.ValueExists(DataHelpers.ActualRecordingGuid))
						recId = dp[DataHelpers.ActualRecordingGuid].ToString();

					dp = DataProperties.Load(data, DataHelpers.SubjectPropertyGroup);
					if (dp != null && dp.ValueExists(DataHelpers.SubjectUniqueId))
						subGuid = dp[DataHelpers.SubjectUniqueId].ToString();
				}
			}
			else
			{
				_log.Info("Possible KeyNotFoundException 'Dictionary.TryGetValue'. TryGetItem(\"RecordingGuid\")");
				return true;
			}

			// If the database lacks either stored ID, nothing can be compared and the result is
			// false. Otherwise the database is corrupt when either ID differs, ignoring case. For
			// example, expected "R1" and "S1" against stored "r1" and "S2" gives true, because
			// only the recording ID matches.
			if (string.IsNullOrEmpty(recId) || string.IsNullOrEmpty(subGuid))
			{
				return false;
			}
			else
			{
				var recordingCheck = recordingId.Equals(recId, StringComparison.InvariantCultureIgnoreCase);
				var subjectCheck = subjectGuid.Equals(subGuid, StringComparison.InvariantCultureIgnoreCase);
				return !(recordingCheck && subjectCheck);
			}
		}

		/// <summary>
		/// Extracts the recording guid from the database and disposes the data.
		/// </summary>
		/// <returns>recording guid, or an empty string</returns>
		private static string LoadGuid(IData data)
		{
			var str = string.Empty;

			try
			{
				if (data != null)
				{
					using (data)
					{
						var dp = DataProperties.Load(data, DataHelpers.InformationPropertyGroup);
						if (dp != null && dp.ValueExists(DataHelpers.ActualRecordingGuid))
							str = dp[DataHelpers.ActualRecordingGuid].ToString();
					}
				}
			}
			catch (Exception ex)
			{
				_log.Error("Actually Load Guid Exception", ex);
			}

			return str;
		}
	}
}
