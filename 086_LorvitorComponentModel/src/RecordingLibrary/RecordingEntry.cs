/*
 * Describes one recording in the recording library and moves it between in-memory form and
 * database records. FromInfo copies subject, device, timing and index values from an
 * IRecordingInfo; WriteTo stores them under the Columns names, using ticks for dates and seconds
 * for durations with 0 for unset, and ReadFrom reverses that mapping. Entries compare and are
 * equal by Guid, then Path, then RecordingName. Static helpers translate UI property names and
 * values into column names and storable values for the same table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Status;

namespace Lorvitor.ComponentModel.RecordingLibrary
{
	public class RecordingEntry : Dictionary<string, object>, IComparable<RecordingEntry>, IDbSerializable
	{
		/// <summary>
		/// Public route to the private constructor that copies from recording info.
		/// </summary>
		public static RecordingEntry FromInfo(IRecordingInfo info)
		{
			return new RecordingEntry(info);
		}

		#region Properties

		/// <summary>
		/// Starts as an empty string; ReadFrom also substitutes empty text for a null Tags column.
		/// </summary>
		public string Tags { get; set; } = string.Empty;

		public string SubjectID { get; set; } = string.Empty;

		/// <summary>
		/// Starts true for new entries; ReadFrom replaces it with the stored IsAvailable column.
		/// </summary>
		public bool IsAvailable { get; set; } = true;

		#endregion

		#region Constructor

		/// <summary>
		/// Leaves properties at their defaults for ReadFrom to fill from a record.
		/// </summary>
		public RecordingEntry()
		{

		}

		private RecordingEntry(IRecordingInfo info)
		{
			// Properties below are read through info.SubjectInfo, info.Storage and
			// info.DeviceInfo, so each of those is dereferenced and must be non-null.
			SubjectGuid = info.SubjectInfo.SubjectGuid;
			SubjectID = info.SubjectInfo.ID;
			Subject = info.SubjectInfo.FullName;
			SubjectFirstName = info.SubjectInfo.FirstName;
			// A middle name is joined to the first name with a space, so Ann and Marie give Ann
			// Marie; blank middle names are ignored.
			if (!string.IsNullOrWhiteSpace(info.SubjectInfo.MiddleName))
			{
				SubjectFirstName += " " + info.SubjectInfo.MiddleName;
			}
			SubjectLastName = info.SubjectInfo.LastName;
			Path = info.Storage.Directory;

			Gender = info.SubjectInfo.Gender;
			RecordingDate = info.RecordingStart;
			RecordingDuration = info.RecordingDuration;
			Tags = info.RecordingTags;
			OpenCount = info.OpenCount;
			LastUpdated = info.LastReadDate;
			DownloadDate = info.DownloadDate;
			FileFormat = info.Type;
			RecordingName = info.Storage.RecordingName;
			Guid = info.RecID;
			DeviceSerial = info.DeviceInfo.Serial;
			RecordingStatus = info.Status;
			AHI = info.AHI;
			AI = info.AI;
			HI = info.HI;
			ODI = info.ODI;
			LMI = info.LMI;
			PLMI = info.PLMI;
			// NaN means no quality value; SignalQuality then stays null and WriteTo leaves its
			// column unset.
			if (!double.IsNaN(info.SignalQuality))
			{
				SignalQuality = info.SignalQuality;
			}
			BMI = 	info.SubjectInfo.BMI;
			OximeterID = info.DeviceInfo.OximeterSerial;
			// Converts the two info flags into one MediaType value.
			SetMedia(info.HasAudio, info.HasVideo);
		}

		#endregion

		#region IRecording Overrides

		public string Path { get; set; }

		/// <summary>
		/// Path as shown to users: the long network prefix becomes a plain double backslash and the
		/// long local prefix is removed. A null Path gives null.
		/// </summary>
		public string DisplayPath
		{
			get
			{
				return Path?.Replace(Constants.LongPathAlternatives.LongNetworkPathPrefix, "\\\\")
					.Replace(Constants.LongPathAlternatives.LongLocalPathPrefix, "");
			}
		}

		public string RecordingName { get; private set; }

		public RecordingStatus RecordingStatus { get; set; }

		public string DeviceSerial { get; private set; }

		public string FileFormat { get; private set; }

		public int OpenCount { get; private set; }

		public string OximeterID { get; private set; }

		public DateTime? LastUpdated { get; set; }

		public DateTime? DownloadDate { get; set; }

		public DateTime? UploadDate { get; set; }

		public DateTime? RecordingDate { get; set; }

		/// <summary>
		/// Duration of the recording,
		/// null if unset.
		/// </summary>
		public TimeSpan? RecordingDuration { get; set; }

		/// <summary>
		/// End of the recording,
		/// null if unset.
		/// </summary>
		public DateTime? RecordingStop
		{
			get
			{
				if (RecordingDate == null || RecordingDuration == null)
				{
					return null;
				}
				return RecordingDate + RecordingDuration;
			}
			set
			{
				// Stores the stop as a duration from RecordingDate, so set RecordingDate first;
				// with either side null the duration becomes null. Example: start 22:00 and stop
				// 06:00 the next day give 8 hours.
				RecordingDuration = value != null && RecordingDate != null ? value - RecordingDate : null;
			}
		}

		public GenderType Gender { get; set; }

		public string Subject { get; set; }

		public string SubjectFirstName { get; set; }

		public string SubjectLastName { get; set; }

		public string SubjectGuid { get; set; }

		public string Guid { get; set; }

		/// <summary>
		/// Compares nullable values, so an entry with no LastUpdated is never new, and an equal
		/// time is not new either.
		/// </summary>
		public bool IsNew(DateTime refreshTime)
		{
			return LastUpdated > refreshTime;
		}

		public MediaType Media { get; set; }

		#endregion

		public double AHI { get; private set; }

		public double AI { get; private set; }

		public double HI { get; private set; }

		public double ODI { get; private set; }

		public double LMI { get; private set; }

		public double PLMI { get; private set; }

		public double BMI { get; private set; }

		public double? SignalQuality { get; set; }

		public Guid RecordingGroupId { get; set; }

		public string LockedBy { get; set; }

		public DateTime? LockedDate { get; set; }


		public List<IPatientField> PatientFields { get; set; }


		#region IEquatable Overridees

		/// <summary>
		/// Entries are equal when CompareTo returns 0; any other object falls back to the base
		/// equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is RecordingEntry recordingEntry)
			{
				return (recordingEntry.CompareTo(this) == 0);
			}
			return base.Equals(obj);
		}

		public int CompareTo(RecordingEntry other)
		{
			// A null other makes this entry sort first.
			if (other == null)
			{
				return -1;
			}
			// Guid is compared with the culture-sensitive, case-sensitive string CompareTo; Path
			// and RecordingName break ties ignoring case.
			int diff = Guid.CompareTo(other.Guid);
			if (diff == 0)
			{
				diff = String.Compare(Path, other.Path, StringComparison.CurrentCultureIgnoreCase);
				if (diff == 0)
				{
					diff = String.Compare(RecordingName, other.RecordingName, StringComparison.CurrentCultureIgnoreCase);
				}
			}
			return diff;
		}
		#endregion

		#region IDbSerializable

		/// <summary>
		/// Both schemas are built once when the type initializes and are shared by every instance.
		/// </summary>
		public static DbSchema Schema = CreateSchema();

		public static DbSchema SearchSchema = CreateSearchSchema();

		public DbSchema GetSchema()
		{
			return Schema;
		}

		#region Static Methods

		/// <summary>
		/// Lists each stored column with its type; WriteTo and ReadFrom use the same Columns names,
		/// so a column added here needs matching lines in both.
		/// </summary>
		private static DbSchema CreateSchema()
		{
			DbSchema schema = new DbSchema("db", "study2");
			schema.AddField(Columns.Guid, FieldType.Text, true, true);
			schema.AddField(Columns.Path, FieldType.Text, true, true);
			schema.AddField(Columns.SubjectGuid, FieldType.Text, false, true);
			schema.AddField(Columns.SubjectID, FieldType.Text);
			schema.AddField(Columns.SubjectName, FieldType.Text, false, true);
			schema.AddField(Columns.SubjectFirstName, FieldType.Text, false, true);
			schema.AddField(Columns.SubjectLastName, FieldType.Text, false, true);
			schema.AddField(Columns.Gender, FieldType.Text);
			schema.AddField(Columns.Species, FieldType.Text);
			// Dates use FieldType.Ticks, holding DateTime.Ticks with 0 for no date; Duration holds
			// total seconds.
			schema.AddField(Columns.Date, FieldType.Ticks);
			schema.AddField(Columns.Duration, FieldType.Double);
			schema.AddField(Columns.Tags, FieldType.Text);
			schema.AddField(Columns.OpenCount, FieldType.Long);
			schema.AddField(Columns.LastOpened, FieldType.Ticks);
			schema.AddField(Columns.DownloadDate, FieldType.Ticks);
			schema.AddField(Columns.FileFormat, FieldType.Text);
			schema.AddField(Columns.Name, FieldType.Text, true);
			schema.AddField(Columns.Media, FieldType.Text);
			schema.AddField(Columns.Status, FieldType.Text);
			schema.AddField(Columns.DeviceSerial, FieldType.Text);
			schema.AddField(Columns.IsFolderBased, FieldType.Bool);
			schema.AddField(Columns.IsAvailable, FieldType.Bool);
			schema.AddField(Columns.AHI, FieldType.Double);
			schema.AddField(Columns.AI, FieldType.Double);
			schema.AddField(Columns.HI, FieldType.Double);
			schema.AddField(Columns.ODI, FieldType.Double);
			schema.AddField(Columns.BMI, FieldType.Double);
			schema.AddField(Columns.SignalQuality, FieldType.Double);
			schema.AddField(Columns.OximeterID, FieldType.Text);
			schema.AddField(Columns.LMI, FieldType.Double);
			schema.AddField(Columns.PLMI, FieldType.Double);
			return schema;
		}

		/// <summary>
		/// The searchable columns.
		/// </summary>
		private static DbSchema CreateSearchSchema()
		{
			// Repeats the study2 table with a subset of columns: subject text, gender, species,
			// tags, status, device and oximeter IDs, and the numeric indices; GUIDs, path, dates,
			// duration, counts, file format, name, media and flags are left out.
			DbSchema schema = new DbSchema("recording","study2");
			schema.AddField(Columns.SubjectID, FieldType.Text);
			schema.AddField(Columns.SubjectName, FieldType.Text);
			schema.AddField(Columns.SubjectFirstName, FieldType.Text);
			schema.AddField(Columns.SubjectLastName, FieldType.Text);
			schema.AddField(Columns.Gender, FieldType.Text);
			schema.AddField(Columns.Species, FieldType.Text);
			schema.AddField(Columns.Tags, FieldType.Text);
			schema.AddField(Columns.Status, FieldType.Text);
			schema.AddField(Columns.OximeterID, FieldType.Text);
			schema.AddField(Columns.AHI, FieldType.Double);
			schema.AddField(Columns.AI, FieldType.Double);
			schema.AddField(Columns.HI, FieldType.Double);
			schema.AddField(Columns.ODI, FieldType.Double);
			schema.AddField(Columns.BMI, FieldType.Double);
			schema.AddField(Columns.SignalQuality, FieldType.Double);
			schema.AddField(Columns.DeviceSerial, FieldType.Text);
			schema.AddField(Columns.LMI, FieldType.Double);
			schema.AddField(Columns.PLMI, FieldType.Double);
			return schema;
		}

		#endregion

		/// <summary>
		/// Date, Duration, LastOpened and DownloadDate store 0 when their value is null, and
		/// ReadFrom turns that 0 back into null.
		/// </summary>
		public void WriteTo(Record record)
		{
			record[Columns.SubjectGuid] = SubjectGuid;
			record[Columns.SubjectID] = SubjectID;
			record[Columns.SubjectName] = Subject;
			record[Columns.SubjectFirstName] = SubjectFirstName;
			record[Columns.SubjectLastName] = SubjectLastName;
			record[Columns.Path] = Path;
			record[Columns.Gender] = Gender.ToString();
			record[Columns.Date] = 0;
			// OximeterID is written only when non-empty, leaving the column untouched otherwise.
			if (!String.IsNullOrEmpty(OximeterID))
			{
				record[Columns.OximeterID] = OximeterID;
			}
			if (RecordingDate != null)
			{
				record[Columns.Date] = RecordingDate.Value.Ticks;
			}
			record[Columns.Duration] = 0.0;
			if (RecordingDuration != null)
			{
				// Example: 7 h 30 min is stored as 27000.0 seconds.
				record[Columns.Duration] = RecordingDuration.Value.TotalSeconds;
			}
			record[Columns.Tags] = Tags;
			record[Columns.DeviceSerial] = DeviceSerial;
			// Status is stored as the enum value itself; ReadFrom reads it back from its text with
			// Utilities.TextToStatus.
			record[Columns.Status] = RecordingStatus;
			record[Columns.OpenCount] = OpenCount;
			record[Columns.LastOpened] = LastUpdated != null ? LastUpdated.Value.Ticks : 0L;
			record[Columns.DownloadDate] = DownloadDate != null ? DownloadDate.Value.Ticks : 0L;
			record[Columns.FileFormat] = FileFormat;
			record[Columns.Name] = RecordingName;
			record[Columns.Guid] = Guid;
			// Stored as the enum name, for example AudioVideo, which ReadFrom parses back with
			// Enum.Parse.
			record[Columns.Media] = Media.ToString();
			record[Columns.IsAvailable] = IsAvailable;
			record[Columns.AHI] = AHI;
			record[Columns.AI] = AI;
			record[Columns.HI] = HI;
			record[Columns.ODI] = ODI;
			record[Columns.LMI] = LMI;
			record[Columns.PLMI] = PLMI;
			record[Columns.BMI] = BMI;
			// A null quality leaves the column unset rather than writing null.
			if (SignalQuality != null)
			{
				record[Columns.SignalQuality] = SignalQuality;
			}
		}

		public void ReadFrom(Record record)
		{
			// An exception at any step skips the rest of this block, leaving the remaining subject
			// fields and Gender as they were.
			try
			{
				SubjectID = record[Columns.SubjectID].ToString();
				Subject = record[Columns.SubjectName].ToString();
				SubjectFirstName = record[Columns.SubjectFirstName]?.ToString() ?? string.Empty;
				SubjectLastName = record[Columns.SubjectLastName]?.ToString() ?? string.Empty;
				Path = record[Columns.Path].ToString();
				SubjectGuid = (String)record[Columns.SubjectGuid];
				Gender = (GenderType)Enum.Parse(typeof(GenderType), record[Columns.Gender].ToString());
			}
			catch
			{
				// this is ok, since there are some operations that make the subject have empty values
			}

			// Record.Long of 0 is read as no date, matching the 0 that WriteTo stores for a null
			// date.
			if (record.Long(Columns.Date) == 0)
			{
				RecordingDate = null;
			}
			else
			{
				RecordingDate = new DateTime(record.Long(Columns.Date));
			}

			object recordDurationObj = record[Columns.Duration];

			double recordDurationSec = 0;
			// Duration may come back as float or double; any other type, including null, counts as
			// 0 seconds.
			if (recordDurationObj is float)
			{
				recordDurationSec = (float)recordDurationObj;
			}
			else if (recordDurationObj is double)
			{
				recordDurationSec = (double)recordDurationObj;
			}
			// Zero seconds becomes null, so a stored 0 and a missing duration read alike; 27000.0
			// gives 7:30:00.
			RecordingDuration = recordDurationSec != 0 ? (TimeSpan?)TimeSpan.FromSeconds(recordDurationSec) : null;
			Tags = record[Columns.Tags]?.ToString() ?? string.Empty;
			// A null DeviceSerial column leaves the current value unchanged.
			if (record[Columns.DeviceSerial] != null)
			{
				DeviceSerial = record[Columns.DeviceSerial].ToString();
			}
			OpenCount = Convert.ToInt32(record[Columns.OpenCount]);
			var statusString = record[Columns.Status].ToString();
			RecordingStatus = Utilities.TextToStatus(statusString);
			// LastOpened follows the same 0-means-null rule as the date; DownloadDate also checks
			// that the column exists, so records without it read as null.
			LastUpdated = record.Long(Columns.LastOpened) != 0 ? (DateTime?)new DateTime(record.Long(Columns.LastOpened)) : null;
			DownloadDate = record.ContainsColumn(Columns.DownloadDate) && record.Long(Columns.DownloadDate) != 0
				? (DateTime?) new DateTime(record.Long(Columns.DownloadDate))
				: null;

			FileFormat = record[Columns.FileFormat].ToString();
			RecordingName = record[Columns.Name].ToString();
			Guid = record[Columns.Guid].ToString();
			Media = (MediaType)Enum.Parse(typeof(MediaType), record[Columns.Media].ToString());
			IsAvailable = record.Boolean(Columns.IsAvailable);
			// Optional columns are read only when the record has them; otherwise the property
			// keeps its current value.
			if (record.ContainsColumn(Columns.OximeterID) && record[Columns.OximeterID] != null)
			{
				OximeterID = record[Columns.OximeterID].ToString();
			}

			if (record.ContainsColumn(Columns.AHI))
			{
				// The direct cast needs the stored value to be a boxed double; another numeric
				// type throws InvalidCastException.
				AHI = (double)record[Columns.AHI];
			}
			if (record.ContainsColumn(Columns.AI))
			{
				AI = (double)record[Columns.AI];
			}
			if (record.ContainsColumn(Columns.HI))
			{
				HI = (double)record[Columns.HI];
			}
			if (record.ContainsColumn(Columns.ODI))
			{
				ODI = (double)record[Columns.ODI];
			}
			if (record.ContainsColumn(Columns.LMI))
			{
				LMI = (double)record[Columns.LMI];
			}
			if (record.ContainsColumn(Columns.PLMI))
			{
				PLMI = (double)record[Columns.PLMI];
			}
			if (record.ContainsColumn(Columns.BMI) && record[Columns.BMI] != null)
			{
				// BMI goes through Convert with invariant culture, so any convertible number or
				// invariant numeric text is accepted.
				BMI = Convert.ToDouble(record[Columns.BMI], CultureInfo.InvariantCulture);
			}

			// Reset first, so a missing or null column leaves no quality from an earlier read.
			SignalQuality = null;
			if (record.ContainsColumn(Columns.SignalQuality) && record[Columns.SignalQuality] != null)
			{
				SignalQuality = Convert.ToDouble(record[Columns.SignalQuality], CultureInfo.InvariantCulture);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Combines the flags: audio and video give AudioVideo (1 | 2 = 3), one alone gives Audio
		/// or Video, and neither gives None.
		/// </summary>
		private void SetMedia(bool hasAudio, bool hasVideo)
		{
			Media = MediaType.None;
			if (hasAudio && hasVideo)
			{
				Media = MediaType.AudioVideo;
			}
			else if (hasAudio)
			{
				Media = MediaType.Audio;
			}
			else if (hasVideo)
			{
				Media = MediaType.Video;
			}
		}

		/// <summary>
		/// Combines only Guid and Path with a multiply-and-add scheme; a null string hashes as 0
		/// through EqualityComparer.
		/// </summary>
		public override int GetHashCode()
		{
			var hashCode = -1082652062;
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Guid);
			hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Path);
			return hashCode;
		}

		#endregion

		#region Database

		/// <summary>
		/// Database column names. Some constants hold text that differs from their names: Date is
		/// RecordingDate, LastOpened is LastOpenend and DownloadDate is AddedOn;
		/// GetDbColumnNameFromPropertyName maps property names onto them.
		/// </summary>
		public static class Columns
		{
			public const string Guid = "Guid";
			public const string Path = "Path";
			public const string SubjectGuid = "SubjectGuid";
			public const string SubjectID = "SubjectID";
			public const string SubjectName = "SubjectName";
			public const string SubjectFirstName = "SubjectFirstName";
			public const string SubjectLastName = "SubjectLastName";
			public const string Gender = "Gender";
			public const string Species = "Species";
			public const string Date = "RecordingDate";
			public const string Duration = "Duration";
			public const string Tags = "Tags";
			public const string OpenCount = "OpenCount";
			public const string LastOpened = "LastOpenend";
			public const string DownloadDate = "AddedOn";
			public const string FileFormat = "FileFormat";
			public const string Name = "Name";
			public const string Media = "Media";
			public const string Status = "Status";
			public const string IsFolderBased = "IsFolderBased";
			public const string IsAvailable = "IsAvailable";
			public const string DeviceSerial = "DeviceSerial";
			public const string AHI = "AHI";
			public const string HI = "HI";
			public const string AI = "AI";
			public const string ODI = "ODI";
			public const string LMI = "LMI";
			public const string PLMI = "PLMI";
			public const string BMI = "BMI";
			public const string SignalQuality = "SignalQuality";
			public const string AbdomenQuality = "AbdomenQuality";
			public const string OximeterID = "OximeterID";
			public const string ThoraxQuality = "SignalQuality";
			public const string AirflowQuality = "AirflowQuality";
			public const string Spo2Quality = "Spo2Quality";
			public const string DeviceId = "DeviceId";
			public const string Properties = "Properties";
			//device columns
			public const string Category = "Category";
			public const string FirmwareVersion = "FirmwareVersion";
			public const string Version = "Version";
			public const string ConnectionType = "ConnectionType";
			public const string RoomGuid = "RoomGuid";
			public const string DeviceGuid = "DeviceGuid";
			public const string ChildDeviceGuids = "ChildDeviceGuids";
			public const string OrphanDevice = "OrphanDevice";
			public const string DeviceAndTemplateIds = "DeviceAndTemplateIds";
			public const string WorkspaceLayoutId = "WorkspaceLayoutId";
			public const string AnalysisName = "AnalysisName";
			public const string ReportName = "ReportName";
			public const string RecordingTypeEnum = "RecordingTypeEnum";
			public const string Description = "Description";
			public const string HashedPassword = "HashedPassword";
			public const string SignalDelay = "SignalDelay";
			public const string LockedBy = "LockedBy";
			public const string LockedDate = "LockedDate";
			public const string UploadDate = "UploadDate";
			public const string Value = "Value";
		}

		#endregion

		#region Enums
		/// <summary>
		/// Flag values, so AudioVideo is 3 and equals Audio | Video.
		/// </summary>
		[Flags]
		public enum MediaType
		{
			None = 0,
			Audio = 1 << 0,
			Video = 1 << 1,
			AudioVideo = Audio | Video,
		}
		#endregion

		/// <summary>
		/// Maps a UI property name to its column; names not listed pass through unchanged, which
		/// matches only where the column is named like the property, such as Tags or AHI. Example:
		/// DownloadDate gives AddedOn.
		/// </summary>
		public static string GetDbColumnNameFromPropertyName(string propertyName)
		{
			string columnName;

			switch (propertyName)
			{
				case nameof(RecordingEntry.LastUpdated):
					columnName = RecordingEntry.Columns.LastOpened;
					break;
				case nameof(Subject):
					columnName = RecordingEntry.Columns.SubjectName;
					break;
				case nameof(RecordingEntry.RecordingDate):
					columnName = RecordingEntry.Columns.Date;
					break;
				case nameof(RecordingEntry.RecordingDuration):
					columnName = RecordingEntry.Columns.Duration;
					break;
				case nameof(RecordingEntry.RecordingStatus):
					columnName = RecordingEntry.Columns.Status;
					break;
				case nameof(RecordingEntry.RecordingName):
					columnName = RecordingEntry.Columns.Name;
					break;
				case nameof(RecordingEntry.DownloadDate):
					columnName = RecordingEntry.Columns.DownloadDate;
					break;
				default:
					columnName = propertyName;
					break;
			}

			return columnName;
		}

		/// <summary>
		/// Converts a value coming from the ui into a value that can be stored in the db.
		/// </summary>
		public static object GetDbSafeValue(object fromUiValue)
		{
			// DateTime becomes ticks and TimeSpan total seconds, the same encodings WriteTo uses,
			// so 90 minutes gives 5400.0; doubles pass through.
			if (fromUiValue is DateTime asUiDateTime)
				return asUiDateTime.Ticks;
			else if (fromUiValue is TimeSpan asUiTimeSpan)
				return asUiTimeSpan.TotalSeconds;
			else if (fromUiValue is double asUiDouble)
				return asUiDouble;

			// Null becomes DBNull.Value; everything else, such as enums or integers, is stored as
			// its ToString text.
			if (fromUiValue == null)
				return DBNull.Value;
			return fromUiValue.ToString();
		}
	}
}
