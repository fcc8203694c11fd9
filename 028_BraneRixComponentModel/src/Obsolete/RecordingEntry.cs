/*
 * Holds one recording's summary: subject, location, timing, tags, labels, status, groups and media
 * flags. It is filled in three ways: the long constructor, Update (which copies from an
 * IRecordingInfo), and the IDbSerializable members GetSchema, WriteTo and ReadFrom, which map the
 * fields to named record columns and back. WriteTo and ReadFrom must stay symmetric: missing dates
 * become zero ticks, the status rides inside the Labels column after an "@@" separator, and groups
 * are packed into one semicolon-terminated string. Ordering and Equals rest on CompareTo (RecGuid,
 * then Path, then RecordingName), while GetHashCode uses RecHash.
 */
using System;

namespace BraneRix.ComponentModel.Obsolete
{
	[Serializable]
	public class RecordingEntry : IComparable<RecordingEntry>, IDbSerializable
	{
		private string _id;
		private string _subject;
		private string _path;
		private GenderType _genderType;
		/// <summary>
		/// Both are nullable, so a missing start or duration stays null; RecordingStop is derived
		/// from the two rather than stored.
		/// </summary>
		private DateTime? _recordingDate;
		private TimeSpan? _recordingDuration;
		private string _tags;
		private string _labels;
		private int _openCount;
		private DateTime? _lastOpened;
		private string _recordingType;
		private string _recordingName;
		private string _notes;
		private string _recGuid;
		private string[] _recordingGroups;
		private long _recHash;
		private SpeciesType _species;
		private bool _hasAudio;
		private bool _hasVideo;
		/// <summary>
		/// Set only by ReadFrom, from the record's index column; zero otherwise.
		/// </summary>
		private int _index;
		/// <summary>
		/// Persisted inside the Labels column after an "@@" separator, not in a column of its own.
		/// </summary>
		private string _status;

		#region Construct/Destruct

		public RecordingEntry()
		{
		}

		/// <summary>
		/// recID is stored as RecGuid; no index is taken here, so Index stays zero.
		/// </summary>
		public RecordingEntry(string id, string subject, string path, string tags, GenderType gender, DateTime? recordingDate,
			TimeSpan? recordingDuration, string labels, int openCount, DateTime? lastOpened, string recordingType,
			string recordingName, string recID, long recHash, string notes, string[] recordingGroups,
			SpeciesType species, bool hasVideo, bool hasAudio, string recordingStatus)
		{
			_id = id;
			_subject = subject;
			_path = path;
			_genderType = gender;
			_recordingDate = recordingDate;
			_recordingDuration = recordingDuration;
			_tags = tags;
			_labels = labels;
			_openCount = openCount;
			_lastOpened = lastOpened;
			_recordingType = recordingType;
			_recordingName = recordingName;
			_recHash = recHash;
			_recGuid = recID;
			_notes = notes;
			_recordingGroups = recordingGroups;
			_species = species;
			_hasVideo = hasVideo;
			_hasAudio = hasAudio;
			_status = recordingStatus;
		}

		#endregion

		#region Attributes

		public string Path
		{
			get { return _path; }
		}

		public string RecordingName
		{
			get { return _recordingName; }
		}

		/// <summary>
		/// Tags, Notes, LabelTypes and ID turn null into an empty string, while the other string
		/// properties may return null.
		/// </summary>
		public string Tags
		{
			get
			{
				if (_tags == null) return string.Empty;
				return _tags;
			}
		}

		public string RecordingStatus
		{
			get { return _status; }
		}

		public string Notes
		{
			get
			{
				if (_notes == null) return string.Empty;
				return _notes;
			}
		}

		public string LabelTypes
		{
			get
			{
				if (_labels == null) return string.Empty;
				return _labels;
			}
		}

		public string RecordingType
		{
			get { return _recordingType; }
		}

		public int OpenCount
		{
			get { return _openCount; }
		}

		public DateTime? LastOpened
		{
			get { return _lastOpened; }
		}

		public DateTime? RecordingDate
		{
			get { return _recordingDate; }
		}

		public TimeSpan? RecordingDuration
		{
			get { return _recordingDuration; }
		}

		public DateTime? RecordingStop
		{
			get
			{
				// Null unless both parts are known; for example a start of 10:00 and a duration of
				// 1:30 give 11:30.
				if (!_recordingDate.HasValue ||
					!_recordingDuration.HasValue)
					return null;

				return _recordingDate.Value + _recordingDuration.Value;
			}
		}

		public string ID
		{
			get
			{
				if (_id == null) return string.Empty;
				return _id;
			}
		}

		public GenderType Gender
		{
			get { return _genderType; }
		}

		public string Subject
		{
			get { return _subject; }
		}

		public string RecGuid
		{
			get { return _recGuid; }
		}

		public long RecHash
		{
			get { return _recHash; }
		}

		public string[] RecordingGroups
		{
			get { return _recordingGroups; }
			set { _recordingGroups = value; }
		}

		public SpeciesType Species
		{
			get { return _species; }
		}

		public bool AddRecordingGroup(string recordingGroupID)
		{
			// Matches with ordinal string equality. An existing id leaves the array unchanged and
			// returns false; otherwise a new array one element longer replaces the old one.
			foreach (var groupId in _recordingGroups)
			{
				if (groupId == recordingGroupID)
					return false;
			}

			var temp = new System.Collections.Generic.List<string>(_recordingGroups) {recordingGroupID};
			_recordingGroups = temp.ToArray();

			return true;
		}

		public void RemoveRecordingGroup(string recordingGroupID)
		{
			var temp = new System.Collections.Generic.List<string>(_recordingGroups);
			// List.Remove drops only the first equal entry and does nothing when the id is absent;
			// the array is replaced either way.
			temp.Remove(recordingGroupID);
			_recordingGroups = temp.ToArray();
		}

		#endregion

		#region Overidden Methods

		public override bool Equals(object obj)
		{
			// Two entries are equal when CompareTo returns zero; any other object falls back to
			// object.Equals, which is reference equality.
			if (obj is RecordingEntry)
			{
				RecordingEntry other = (RecordingEntry) obj;
				return (other.CompareTo(this) == 0);
			}

			return base.Equals(obj);
		}

		#endregion

		#region IComparable<RecordingEntry> Implementation

		public int CompareTo(RecordingEntry other)
		{
			// A null other sorts after this entry.
			if (other == null) return -1;

			// RecGuid is compared with the culture-sensitive, case-sensitive string.CompareTo,
			// while Path and then RecordingName break ties ignoring case.
			int result = _recGuid.CompareTo(other.RecGuid);

			if (result == 0)
			{
				result = string.Compare(_path, other.Path, StringComparison.CurrentCultureIgnoreCase);

				if (result == 0)
					result = string.Compare(_recordingName, other.RecordingName, StringComparison.CurrentCultureIgnoreCase);
			}
			return result;
		}

		#endregion

		#region Methods

		public override int GetHashCode()
		{
			// The cast keeps the low 32 bits of RecHash in the default unchecked context.
			return (int) _recHash;
		}

		/// <summary>
		/// Update from info provider.
		/// </summary>
		/// <param name="info"></param>
		public void Update(IRecordingInfo info)
		{
			// Copies every field from info except the labels, recording groups and index, which
			// keep their current values.
			_id = info.SubjectInfo.ID;
			_subject = info.SubjectInfo.FullName;
			_path = info.Location.Directory;
			_genderType = info.SubjectInfo.Gender;
			_species = info.SubjectInfo.Species;
			_recordingDate = info.RecordingStart;
			// Lifted nullable subtraction: a null start or stop yields a null duration, while a
			// start of 10:00 and a stop of 10:45 give 45 minutes.
			_recordingDuration = info.RecordingStop - _recordingDate;
			_tags = info.RecordingTags;
			_openCount = info.OpenCount;
			_lastOpened = info.LastReadDate;
			_recordingType = info.Type;
			_recordingName = info.Location.RecordingName;
			_recGuid = info.RecID;
			_recHash = info.RecHash;
			_notes = info.SubjectInfo.Notes;
			_hasAudio = info.HasAudio;
			_hasVideo = info.HasVideo;
			_status = Utilities.StatusToText(info.Status, false);
		}

		#endregion

		#region IDbSerializable Implementation

		#region IIndexedObject Implementation

		/// <summary>
		/// Excluded from binary serialization, so a deserialized entry reads IsNew as false.
		/// </summary>
		[NonSerialized]
		private bool isNew = false;

		public bool IsNew
		{
			get { return isNew; }
			set { isNew = value; }
		}

		#endregion

		public bool HasAudio
		{
			get { return _hasAudio; }
			set { _hasAudio = value; }
		}

		public bool HasVideo
		{
			get { return _hasVideo; }
			set { _hasVideo = value; }
		}

		public int Index
		{
			get { return _index; }
		}

		#region IDbSerializable Members

		public DbSchema GetSchema()
		{
			// The third AddField argument is true only for Path, RecordingName and RecID. Dates
			// are stored as ticks, the duration as seconds, the Labels column also carries the
			// status, and HasAudio and HasVideo are Text columns holding "yes" or "no".
			var dbType = new DbSchema("RecordingEntries", "SubjectAndRecordingSummary");

			dbType.AddField("ID", FieldType.Text, false);
			dbType.AddField("Subject", FieldType.Text, false);
			dbType.AddField("Path", FieldType.Text, true);
			dbType.AddField("Gender", FieldType.Text, false);
			dbType.AddField("RecordingDate", FieldType.Ticks, false);
			dbType.AddField("RecordingDuration", FieldType.Double, false);
			dbType.AddField("Tags", FieldType.Text, false);
			dbType.AddField("Labels", FieldType.Text, false);
			dbType.AddField("OpenCount", FieldType.Long, false);
			dbType.AddField("LastOpened", FieldType.Ticks, false);
			dbType.AddField("Type", FieldType.Text, false); // type of recording.
			dbType.AddField("RecordingName", FieldType.Text, true);
			dbType.AddField("Notes", FieldType.Text, false);
			dbType.AddField("RecID", FieldType.Text, true);
			dbType.AddField("Groups", FieldType.Text, false);
			dbType.AddField("RecordingHash", FieldType.Long, false);
			dbType.AddField("Species", FieldType.Text, false);
			dbType.AddField("HasAudio", FieldType.Text, false);
			dbType.AddField("HasVideo", FieldType.Text, false);
			return dbType;
		}

		public void WriteTo(Record record)
		{
			record["ID"] = _id;
			record["Subject"] = _subject;
			record["Path"] = _path;
			record["Gender"] = _genderType.ToString();

			// A missing date is written as 0 ticks, which ReadFrom turns back into null.
			if (_recordingDate.HasValue)
				record["RecordingDate"] = _recordingDate.Value.Ticks;
			else
				record["RecordingDate"] = 0;

			if (_recordingDuration.HasValue)
				record["RecordingDuration"] = _recordingDuration.Value.TotalSeconds;
			else
				record["RecordingDuration"] = 0.0;

			record["Tags"] = _tags;
			// Labels "A,B" with status "Done" are written as "A,B@@Done"; a null label or status
			// contributes nothing to the concatenation.
			record["Labels"] = _labels + @"@@" + _status;
			record["OpenCount"] = _openCount;

			if (_lastOpened.HasValue)
				record["LastOpened"] = _lastOpened.Value.Ticks;
			else
				record["LastOpened"] = 0;

			record["Type"] = _recordingType;
			record["RecordingName"] = _recordingName;
			record["Notes"] = _notes;
			record["RecID"] = _recGuid;

			// Groups are joined with a trailing separator: ["g1", "g2"] becomes "g1;g2;", and an
			// empty array gives an empty string.
			var groups = string.Empty;
			foreach (var group in _recordingGroups)
			{
				groups += group;
				groups += ";";
			}

			record["Groups"] = groups;
			record["RecordingHash"] = _recHash;
			record["Species"] = _species.ToString();

			record["HasAudio"] = _hasAudio ? "yes" : "no";
			record["HasVideo"] = _hasVideo ? "yes" : "no";
		}

		/// <summary>
		/// Update state from Record.
		/// </summary>
		/// <param name="record"></param>
		public void ReadFrom(Record record)
		{
			// The index column is read from the record although GetSchema does not declare it.
			_index = Convert.ToInt32(record["index"]);
			_id = record["ID"].ToString();
			_subject = record["Subject"].ToString();
			_path = record["Path"].ToString();
			// Enum.Parse expects a member name or number, as written by WriteTo, and throws on
			// anything else.
			_genderType = (GenderType) Enum.Parse(typeof(GenderType), record["Gender"].ToString());

			// Zero ticks maps back to null, mirroring WriteTo; a stored DateTime.MinValue
			// therefore also reads as null.
			if (record.Long("RecordingDate") == 0)
				_recordingDate = null;
			else
				_recordingDate = new DateTime(record.Long("RecordingDate"));

			var seconds = (float) record["RecordingDuration"];

			// A zero duration is read as null, matching how WriteTo writes a missing one.
			if (seconds == 0)
				_recordingDuration = null;
			else
				_recordingDuration = TimeSpan.FromSeconds((float) record["RecordingDuration"]);

			_tags = record["Tags"].ToString();
			_labels = record["Labels"].ToString();
			_openCount = Convert.ToInt32(record["OpenCount"]);

			// The text after the first "@@" becomes the status and the rest becomes the labels, so
			// "A,B@@Done" gives "A,B" and "Done"; without the separator the status keeps its
			// previous value.
			if (_labels.Contains(@"@@"))
			{
				int lpos = _labels.IndexOf(@"@@");

				if (lpos != -1)
				{
					_status = _labels.Substring(lpos + 2);
					_labels = _labels.Substring(0, lpos);
				}
			}

			if (record.Long("LastOpened") == 0)
				_lastOpened = null;
			else
				_lastOpened = new DateTime(record.Long("LastOpened"));

			_recordingType = record["Type"].ToString();
			_recordingName = record["RecordingName"].ToString();
			_notes = record["Notes"].ToString();
			_recGuid = record["RecID"].ToString();

			var tempGroups = record["Groups"].ToString();
			// RemoveEmptyEntries drops the trailing empty piece, so "g1;g2;" reads back as two
			// groups.
			var temp = tempGroups.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);

			_recordingGroups = temp;
			_recHash = record.Long("RecordingHash");
			_species = (SpeciesType) Enum.Parse(typeof(SpeciesType), record["Species"].ToString());

			// Any text other than exactly "yes" reads as false.
			_hasAudio = record["HasAudio"].ToString() == "yes";
			_hasVideo = record["HasVideo"].ToString() == "yes";
		}

		#endregion

		#endregion
	}
}
