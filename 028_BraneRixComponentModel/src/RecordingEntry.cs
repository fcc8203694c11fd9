using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.Globalization;
using log4net;
using log4net.Config;


namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Represents a recording entry in the database of all recordings.
    /// </summary>
    public class RecordingEntry : Dictionary<string,object>, IComparable<RecordingEntry>, IDbSerializable
    {
        /// <summary>
        /// Creates a new entry.
        /// </summary>
        public RecordingEntry()
        {
            // Default to true.
            _Available = true;
        }

        /// <summary>
        /// The database schema of the recording entries.
        /// </summary>
        public static DbSchema Schema = _CreateSchema();

        /// <summary>
        /// The database schema used to search the recording entries.
        /// </summary>
        public static DbSchema SearchSchema = _CreateSearchSchema();

        /// <summary>
        /// The subject GUID is written to the SubjectGuid column, which the schema marks as
        /// non-null and primary.
        /// </summary>
        private string _SubjectGuid;

        private string _SubjectID;
        private GenderType _Gender;
        private string _Subject;


        private string _Path;

        private object _Tag;

        private DateTime? _RecordingDate;
        private TimeSpan? _Duration;

        private string _Tags;
        private int _OpenCount;
        private DateTime? _StudyAddedDate;
        private string _FileFormat;
        private string _Name;
        private string _Guid;
        private long _Hash;
        private SpeciesType _Species;
        private MediaType _MediaType;
        private int _Index;


        private bool _IsFolderBased;
        private bool _Available;

        // The following filed must match exactly the database schema for RecordingEntry.
        private double _apneaIndex;
        private double _arousalIndex;
        double _hypoIndex;
        private double _desatIndex;
        private double _legMovementIndex;
        private double _pLegMovementIndex;
        private double _BMI;

        private double? _SignalQuality;
        private double? _AbdomenQuality;
        private double? _ThoraxQuality;
        private double? _AirflowQuality;
        private double? _Spo2Quality;

        private RecordingStatus _recordingStatus;
        private string _DeviceSerial;
        private string _OximeterID;

        /// <summary>
        /// Updates its values by those in the specified recording info
        /// </summary>
        /// <param name="info">The recording info from which to update</param>
        public void Update(IRecordingInfo info)
        {
            _SubjectGuid = info.SubjectInfo.SubjectGuid;
            _SubjectID = info.SubjectInfo.ID;
            _Subject = info.SubjectInfo.FullName;
            _Path = info.Location.Directory;
            _Gender = info.SubjectInfo.Gender;
            _RecordingDate = info.RecordingStart;
            _Duration = info.RecordingDuration;
            _Tags = info.RecordingTags;
            _OpenCount = info.OpenCount;
            _StudyAddedDate = info.LastReadDate;
            _FileFormat = info.Type;
            _Name = info.Location.RecordingName;
            _Hash = info.RecHash;
            _Guid = info.RecID;
            _Species = info.SubjectInfo.Species;
            _DeviceSerial = info.DeviceInfo.Serial;
            _IsFolderBased = info.IsFolderBased;

            _recordingStatus = info.Status;
            _apneaIndex = info.AHI;
            _arousalIndex = info.AI;
            _pLegMovementIndex = info.PLMI;
            _hypoIndex = info.HI;
            _desatIndex = info.ODI;
            _legMovementIndex = info.LMI;

            // NaN is skipped, so an earlier signal quality survives an update that has none; this
            // field is never reset to null here.
            if (!Double.IsNaN(info.SignalQuality))
                _SignalQuality = info.SignalQuality;

            _BMI = info.SubjectInfo.BMI;

            _OximeterID = info.DeviceInfo.OximeterSerial;
            // Media type is derived from the audio and video flags rather than copied, so it is
            // always recomputed on update.
            CheckVideo(info.HasAudio, info.HasVideo);

            
        }

        /// <summary>
        /// Returns a new entry from the specified recording info.
        /// </summary>
        /// <param name="info">The recording info</param>
        /// <returns>A new entry</returns>
        public static RecordingEntry FromInfo(IRecordingInfo info)
        {
            // A fresh entry starts with availability true, and Update does not touch that flag.
            RecordingEntry entry = new RecordingEntry();
            entry.Update(info);
            return entry;
        }

        /// <summary>
        /// Gets or sets an arbitrary object associated with this entry.
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        /// <summary>
        /// Gets or sets the path of this recording
        /// </summary>
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        public string RecordingName => _Name;

        #region FIELDS


        /// <summary>
        /// Get the list of tags of this recording
        /// </summary>
        public string Tags => _Tags??string.Empty;

        /// <summary>
        /// The recording status
        /// </summary>
        public RecordingStatus RecordingStatus
        {
            get => _recordingStatus;
            set => _recordingStatus = value;
        }

        /// <summary>
        /// Get the device serial number
        /// </summary>
        public string DeviceSerial => _DeviceSerial;

        public string FileFormat => _FileFormat;

        public int OpenCount => _OpenCount;

        public string OximeterID => _OximeterID;
        #endregion

        /// <summary>
        /// Gets or sets the recording date.
        /// </summary>
        public DateTime? RecordingDate
        {
            get { return _RecordingDate; }
            set
            {
                _RecordingDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the duration of the recording
        /// </summary>
        public TimeSpan? RecordingDuration
        {
            get { return _Duration; }
            set
            {
                _Duration = value;
            }
        }

        /// <summary>
        /// Returns if this recording is folder based
        /// </summary>
        public bool IsFolderBased
        {
            get { return _IsFolderBased; }
        }

        /// <summary>
        /// Gets or sets the recording stop time.
        /// </summary>
        public DateTime? RecordingStop
        {
            get
            {
                // Both the start and the duration are needed; a missing one gives no stop time
                // rather than a guess.
                if (this.RecordingDate == null || this.RecordingDuration == null)
                {
                    return null;
                }

                return this.RecordingDate.Value + this.RecordingDuration.Value;
            }
            set
            {
                // Only the duration changes, so the start must be set first. If either side is
                // null the duration becomes null.
                _Duration = value - RecordingDate;
            }
        }

        /// <summary>
        /// Gets/sets the last read date of the recording
        /// </summary>
        public DateTime? LastUpdated
        {
            get { return _StudyAddedDate; }
            set { _StudyAddedDate = value; }
        }

        /// <summary> 
        /// Gets/sets the subject ID
        /// </summary>
        public string SubjectID
        {
            get { return _SubjectID ?? string.Empty; }
            set { _SubjectID = value; }
        }

        /// <summary>
        /// Gets the gender of the subject
        /// </summary>
        public GenderType Gender
        {
            get { return _Gender; }
        }

        /// <summary>
        /// Gets or sets the subject name
        /// </summary>
        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }

        /// <summary>
        /// Returns the Guid of the subject
        /// </summary>
        public string SubjectGuid
        {
            get { return _SubjectGuid; }
        }

        /// <summary>
        /// Returns the Guid of this recording. It's a unique representation of the recording itself.
        /// </summary>
        public string Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        /// <summary>
        /// Returns the hash code of the recording name
        /// </summary>
        public long RecHash
        {
            get { return _Hash; }
        }

        /// <summary>
        /// Gets the subject's species.
        /// </summary>
        public SpeciesType Species
        {
            get { return _Species; }
        }

        /// <summary>
        /// Check if two entries are equal by comparing the recording GUID.
        /// </summary>
        /// <param name="obj">The object to compare with</param>
        /// <returns>A boolean value signifying the equality</returns>
        public override bool Equals(object obj)
        {
            if (obj is RecordingEntry)
            {
                RecordingEntry entry = (RecordingEntry)obj;
                // Equality is delegated to CompareTo, which matches on Guid, then path, then name,
                // so two entries with the same Guid but different paths are not equal.
                return entry.CompareTo(this) == 0;
            }
            // For any other type this falls back to reference equality from the base class.
            return base.Equals(obj);
        }

        /// <summary>
        /// Support comparison to other Recording entries.
        /// </summary>
        /// <param name="other">The entry to compare to this one.</param>
        /// <returns>The -1, 0, 1 rule, like string.Compare of C</returns>
        public int CompareTo(RecordingEntry other)
        {
            // A null other sorts before this entry.
            if (other == null)
                return -1;

            // Guid must not be null here, or this call throws.
            int compareValue = Guid.CompareTo(other.Guid);
            if (compareValue == 0)
            {
                // Path and name comparisons ignore case under the current culture, so results can
                // differ between machines with different culture settings.
                compareValue = string.Compare(_Path, other.Path, StringComparison.CurrentCultureIgnoreCase);
                if (compareValue == 0)
                    compareValue = string.Compare(_Name, other.RecordingName, StringComparison.CurrentCultureIgnoreCase);
            }
            return compareValue;
        }

        /// <summary> 
        /// Returns a hashcode based on Hash
        /// </summary>
        /// <returns>Returns an int hash code.</returns>
        public override int GetHashCode()
        {
            // Only the low 32 bits of the long hash are kept; for example a hash of 4294967297
            // casts to 1.
            return (int)_Hash;
        }

        /// <summary>
        /// Check if this entry is newer than a reference view.
        /// </summary>
        /// <param name="refreshTime">The date of referece entry.</param>
        /// <returns>True if this entry is newer, or false if it isn't.</returns>
        public bool IsNew(DateTime refreshTime)
        {
            // A null added date compares as false, so entries without a date are never reported as
            // new.
            return (_StudyAddedDate > refreshTime);
        }

        /// <summary>
        /// Gets or sets the media type
        /// </summary>
        public MediaType Media
        {
            get { return _MediaType; }
            set { _MediaType = value; }
        }

        /// <summary>
        /// Returns the results index (record #) from the previous selection.
        /// </summary>
        public int Index
        {
            get { return _Index; }
        }

        /// <summary>
        /// Return the availability for this entry file
        /// </summary>
        public bool IsAvailable
        {
            get { return _Available; }
            set { _Available = value; }
        }

        /// <summary>
        /// Retuns the Apnea/Hypopnea Index.
        /// </summary>
        public double AHI => _apneaIndex;

        /// <summary>
        /// Returns the Arousal Index.
        /// </summary>
        public double AI => _arousalIndex;

        /// <summary>
        /// returns the Hypopnea Index.
        /// </summary>
        public double HI => _hypoIndex;

        /// <summary>
        /// returns the Oxygen Desat Index.
        /// </summary>
        public double ODI => _desatIndex;

        /// <summary>
        /// returns the Leg Movement Index.
        /// </summary>
        public double LMI => _legMovementIndex;

        /// <summary>
        /// Returns the periodic leg movement index.
        /// </summary>
        public double PLMI => _pLegMovementIndex;

        /// <summary>
        /// Returns the Body Mass Index.
        /// </summary>
        public double BMI => _BMI;

        /// <summary>
        /// Gets or sets the signal quality of the Recording file.
        /// </summary>
        public double? SignalQuality
        {
            get { return _SignalQuality; }
            set { _SignalQuality = value; }
        }

        /// <summary>
        /// Gets the abdomen signal quality of the Recording file.
        /// </summary>
        public double? AbdomenQuality => _AbdomenQuality;

        /// <summary>
        /// Gets the thorax signal quality of the Recording file.
        /// </summary>
        public double? ThoraxQuality => _ThoraxQuality;

        /// <summary>
        /// Gets the airflow signal quality of the Recording file.
        /// </summary>
        public double? AirflowQuality => _AirflowQuality;

        /// <summary>
        /// Gets the SpO2 signal quality of the Recording file.
        /// </summary>
        public double? SPo2Quality => _Spo2Quality;


        /// <summary>
        /// Returns the database schema for the RecordingEntry class (interface implementation).
        /// </summary>
        /// <returns>The database schema.</returns>
        public DbSchema GetSchema()
        {
            return Schema;
        }


        /// <summary>
        /// The table key is Guid; SubjectGuid is also flagged primary and is the only non-null
        /// primary field.
        /// </summary>
        private static DbSchema _CreateSchema()
        {
            DbSchema entrySchema = new DbSchema("Recording", "Guid");

            // Create the recording schema. The Guid (associated to the files) is used as primary column.
            entrySchema.AddField(Columns.Guid, FieldType.Text, true, true);

            // The path to the recording file relative to the device folder.
            entrySchema.AddField(Columns.Path, FieldType.Text, true, true);

            // Subject Guid (from the device DB has the authority for a subject GUID, must match this).
            entrySchema.AddField(Columns.SubjectGuid, FieldType.Text, false, 
                true);

            // The subject ID.
            entrySchema.AddField(Columns.SubjectID, FieldType.Text);

            // The subject Name (first + last).
            entrySchema.AddField(Columns.SubjectName, FieldType.Text, false, true);

            // The subject gender.
            entrySchema.AddField(Columns.Gender, FieldType.Text);

            // Species
            entrySchema.AddField(Columns.Species, FieldType.Text);

            // The recording start date (using the file properties).
            entrySchema.AddField(Columns.Date, FieldType.Ticks);

            // The recording duration in seconds.
            entrySchema.AddField(Columns.Duration, FieldType.Double);

            // The recording tags.
            entrySchema.AddField(Columns.Tags, FieldType.Text);

            // The number of times the file was opened.
            entrySchema.AddField(Columns.OpenCount, FieldType.Long);

            // The file last read date and time.
            entrySchema.AddField(Columns.LastOpened, FieldType.Ticks);

            // This is the file format.
            entrySchema.AddField(Columns.FileFormat, FieldType.Text);

            // The file name (WITHOUT the path). This is actually redundant as the path + name will make the URL.
            entrySchema.AddField(Columns.Name, FieldType.Text, true);

            // A value that represent the recording file name and possibly path in future. This is a duplicate of 
            // the Name field (not path).
            entrySchema.AddField(Columns.Hash, FieldType.Long);

            // Media is stored as the enum name text, which ReadFrom parses back with Enum.Parse.
            entrySchema.AddField(Columns.Media, FieldType.Text);

            // The recording analysis status
            entrySchema.AddField(Columns.Status, FieldType.Text);

            // The device serial number
            entrySchema.AddField(Columns.DeviceSerial, FieldType.Text);

            // A flag that indicate if files are stored in a studies folder.
            entrySchema.AddField(Columns.IsFolderBased, FieldType.Bool);

            // A flag that indicates if the recording file is available.
            entrySchema.AddField(Columns.IsAvailable, FieldType.Bool);

            // Calculated fields (outputs).
            entrySchema.AddField(Columns.AHI, FieldType.Double);
            entrySchema.AddField(Columns.AI, FieldType.Double);
            entrySchema.AddField(Columns.HI, FieldType.Double);
            entrySchema.AddField(Columns.ODI, FieldType.Double);
            entrySchema.AddField(Columns.BMI, FieldType.Double);
            // The abdomen, thorax, airflow and SpO2 quality columns have no entry in this schema,
            // though WriteTo and ReadFrom use them.
            entrySchema.AddField(Columns.SignalQuality, FieldType.Double);

            // The date the file was added into the local storage.
            entrySchema.AddField(Columns.AddedOn, FieldType.Ticks);

            // OximeterID, LMI and PLMI sit at the end of the schema; ReadFrom guards them with
            // ContainsColumn so records without these columns still load.
            entrySchema.AddField(Columns.OximeterID, FieldType.Text);
            entrySchema.AddField(Columns.LMI, FieldType.Double);
            entrySchema.AddField(Columns.PLMI, FieldType.Double);

            return entrySchema;
        }

        /// <summary>
        /// Creates the schema used to search the recording entries.
        /// </summary>
        private static DbSchema _CreateSearchSchema()
        {
            // This search table is keyed on SubjectGuid rather than the recording Guid.
            DbSchema entrySchema = new DbSchema("SearchEntry", "SubjectGuid");

            // The subject ID.
            entrySchema.AddField(Columns.SubjectID, FieldType.Text);

            // The subject Name (first + last).
            entrySchema.AddField(Columns.SubjectName, FieldType.Text);

            // The subject gender.
            entrySchema.AddField(Columns.Gender, FieldType.Text);

            // Species
            entrySchema.AddField(Columns.Species, FieldType.Text);

            // The recording tags.
            entrySchema.AddField(Columns.Tags, FieldType.Text);

            // The recording analysis status
            entrySchema.AddField(Columns.Status, FieldType.Text);

            // OximeterID
            entrySchema.AddField(Columns.OximeterID, FieldType.Text);

            // Calculated fields (outputs).
            entrySchema.AddField(Columns.AHI, FieldType.Double);
            entrySchema.AddField(Columns.AI, FieldType.Double);
            entrySchema.AddField(Columns.HI, FieldType.Double);
            entrySchema.AddField(Columns.ODI, FieldType.Double);
            entrySchema.AddField(Columns.BMI, FieldType.Double);
            entrySchema.AddField(Columns.SignalQuality, FieldType.Double);

            // DeviceSerial
            entrySchema.AddField(Columns.DeviceSerial, FieldType.Text);

            entrySchema.AddField(Columns.LMI, FieldType.Double);
            entrySchema.AddField(Columns.PLMI, FieldType.Double);
            
            return entrySchema;
        }

        /// <summary>
        /// Spread the information in the recording entry to an empty record for the
        /// associated database schema.
        /// </summary>
        /// <param name="record">The destination record.</param>
        public void WriteTo(Record record)
        {
            // The subject GUID is used as Primary key for time synchronization reason (all Primary keys will be later converted to GUID).
            record[Columns.SubjectGuid] = _SubjectGuid;
            // SubjectID and the subject name are written as they stand, null included.
            record[Columns.SubjectID] = _SubjectID;
            record[Columns.SubjectName] = _Subject;

            record[Columns.Path] = _Path;
            record[Columns.Gender] = _Gender.ToString();
            // Zero ticks marks a missing date; ReadFrom turns zero back into null, so a real date
            // of zero ticks cannot round-trip.
            record[Columns.Date] = 0;
            if (!string.IsNullOrEmpty(_OximeterID))
                record[Columns.OximeterID] = _OximeterID.ToString();

            if (_RecordingDate != null)
                record[Columns.Date] = _RecordingDate.Value.Ticks;

            // A zero duration stands for a missing one; ReadFrom maps zero back to null. Duration
            // is stored in seconds, for example 8 hours as 28800.0.
            record[Columns.Duration] = 0.0;
            if (_Duration != null)
                record[Columns.Duration] = (double)_Duration.Value.TotalSeconds;

            
            record[Columns.Tags] = _Tags;
            record[Columns.DeviceSerial] = _DeviceSerial;
            record[Columns.DeviceSerial] = _DeviceSerial;
            // The status is stored as the enum value; ReadFrom reads it back through its text
            // form.
            record[Columns.Status] = _recordingStatus; // Enum
            record[Columns.OpenCount] = _OpenCount;
            // Zero again means no date, as with the recording date.
            record[Columns.LastOpened] = 0;
            if (_StudyAddedDate != null)
                record[Columns.LastOpened] = _StudyAddedDate.Value.Ticks;

            record[Columns.FileFormat] = _FileFormat;
            record[Columns.Name] = _Name;
            record[Columns.Guid] = _Guid;
            record[Columns.Hash] = _Hash;
            record[Columns.Species] = _Species.ToString();
            record[Columns.Media] = _MediaType.ToString();
            record[Columns.IsFolderBased] = _IsFolderBased;

            // Availability is written even when false, so a reload reflects the last known state.
            record[Columns.IsAvailable] = _Available;

            // Write out the calculated fields below, always. We should assure the export is used to re-import this data back to the DB 
            // (so we have'nt really change what's exported, only expanded the dataset to be imported).
            record[Columns.AHI] = _apneaIndex;
            record[Columns.AI] = _arousalIndex;
            record[Columns.HI] = _hypoIndex;
            record[Columns.ODI] = _desatIndex;
            record[Columns.PLMI] = _pLegMovementIndex;
            record[Columns.LMI] = _legMovementIndex;
            record[Columns.BMI] = _BMI;

            // Null qualities are left out of the record rather than written as null.
            if (_SignalQuality != null)
                record[Columns.SignalQuality] = _SignalQuality;

            if (_AbdomenQuality != null)
                record[Columns.AbdomenQuality] = _AbdomenQuality;

            if (_ThoraxQuality != null)
                record[Columns.ThoraxQuality] = _ThoraxQuality;

            if (_AirflowQuality != null)
                record[Columns.AirflowQuality] = _AirflowQuality;
            if (_Spo2Quality != null)
                record[Columns.Spo2Quality] = _Spo2Quality;
        }

        /// <summary>
        /// Read the data from the specified record to this entity.
        /// </summary>
        /// <param name="record">The record that has just been read from the database.</param>
        public void ReadFrom(Record record)
        {
            try
            {
                // Each field in this block is read in turn, and any exception stops the rest of
                // the block silently. Fields after the failing one keep their previous values.
                if (record.ContainsColumn("Index"))
                    _Index = Convert.ToInt32(record["Index"]);
                _SubjectID = record[Columns.SubjectID]?.ToString();
                _Subject = record[Columns.SubjectName]?.ToString();
                _Path = record[Columns.Path]?.ToString();
                _SubjectGuid = (string)(record[Columns.SubjectGuid]); // This is required to not be NULL
                _Gender = (GenderType)Enum.Parse(typeof(GenderType), record[Columns.Gender].ToString());
            }
            catch
            { }

            // Zero ticks are read back as null, matching WriteTo.
            if (record.Long(Columns.Date) == 0)
                _RecordingDate = null;
            else
                _RecordingDate = new DateTime(record.Long(Columns.Date));

            // A roundup
            object dur = record[Columns.Duration];
            // The stored duration may come back as a float or a double; any other type, including
            // null, is treated as zero.
            double duration = 0.0;
            if (dur is float)
                duration = (float)dur;
            else if (dur is double)
                duration = (double)dur;
            // A zero duration comes back as null, matching WriteTo.
            if (duration == 0)
                _Duration = null;
            else
                _Duration = TimeSpan.FromSeconds(duration);

           
            // Status, file format, name, Guid, species and media must not be null here, or
            // ToString and Enum.Parse throw.
            _Tags = record[Columns.Tags]?.ToString();

            if (record[Columns.DeviceSerial] != null)
            {
                _DeviceSerial = record[Columns.DeviceSerial].ToString();
            }

            _OpenCount = Convert.ToInt32(record[Columns.OpenCount]);

            string statusString = record[Columns.Status].ToString();
            // The status text is converted through Utilities.TextToStatus rather than Enum.Parse.
            _recordingStatus = Utilities.TextToStatus(statusString);

            if (record.Long(Columns.LastOpened) == 0)
                _StudyAddedDate = null;
            else
                _StudyAddedDate = new DateTime(record.Long(Columns.LastOpened));

            _FileFormat = record[Columns.FileFormat].ToString();
            _Name = record[Columns.Name].ToString();
            _Guid = record[Columns.Guid].ToString();
            _Hash = record.Long(Columns.Hash);
            _Species = (SpeciesType)Enum.Parse(typeof(SpeciesType), record[Columns.Species].ToString());
            _MediaType = (MediaType)Enum.Parse(typeof(MediaType), record[Columns.Media].ToString());

            _IsFolderBased = record.Boolean(Columns.IsFolderBased);

            _Available = record.Boolean(Columns.IsAvailable);

            // Every optional column is checked with ContainsColumn so records from narrower
            // schemas still load.
            if (record.ContainsColumn(Columns.OximeterID))
            {
                object oxID = record[Columns.OximeterID];
                if (oxID != null)
                    _OximeterID = oxID.ToString();
            }

            if (record.ContainsColumn(Columns.AHI))
            {
                // These direct casts need the stored value to be a boxed double, or they throw.
                _apneaIndex = (double)record[Columns.AHI];
            }

            if (record.ContainsColumn(Columns.AI))
            {
                _arousalIndex = (double)record[Columns.AI];
            }

            if (record.ContainsColumn(Columns.HI))
            {
                _hypoIndex = (double)record[Columns.HI];
            }

            if (record.ContainsColumn(Columns.ODI))
            {
                _desatIndex = (double)record[Columns.ODI];
            }

            if (record.ContainsColumn(Columns.LMI))
            {
                _legMovementIndex = (double)record[Columns.LMI];
            }

            if (record.ContainsColumn(Columns.PLMI))
            {
                _pLegMovementIndex = (double)record[Columns.PLMI];
            }

            if (record.ContainsColumn(Columns.BMI) && record[Columns.BMI] != null)
            {
                // seems a DBBase could lead to a direct-to-string conversion for 'double'
                _BMI = Convert.ToDouble( record[Columns.BMI], CultureInfo.InvariantCulture );  
            }

            // Each quality value is reset first so a stale value cannot survive the read.
            _SignalQuality = null;
            if (record.ContainsColumn(Columns.SignalQuality) && record[Columns.SignalQuality] != null)
            {
                _SignalQuality = Convert.ToDouble(record[Columns.SignalQuality], CultureInfo.InvariantCulture);
            }
            _AbdomenQuality = null;
            if (record.ContainsColumn(Columns.AbdomenQuality) && record[Columns.AbdomenQuality] != null)
            {
                _AbdomenQuality = Convert.ToDouble(record[Columns.AbdomenQuality], CultureInfo.InvariantCulture);
            }

            _ThoraxQuality = null;
            if (record.ContainsColumn(Columns.ThoraxQuality) && record[Columns.ThoraxQuality] != null)
            {
                _ThoraxQuality = Convert.ToDouble(record[Columns.ThoraxQuality], CultureInfo.InvariantCulture);
            }

            _AirflowQuality = null;
            if (record.ContainsColumn(Columns.AirflowQuality) && record[Columns.AirflowQuality] != null)
            {
                _AirflowQuality = Convert.ToDouble(record[Columns.AirflowQuality], CultureInfo.InvariantCulture);
            }

            _Spo2Quality = null;
            if (record.ContainsColumn(Columns.Spo2Quality) && record[Columns.Spo2Quality] != null)
            {
                _Spo2Quality = Convert.ToDouble(record[Columns.Spo2Quality], CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Sets the media type from the flags indicating if this recording has audio and/or video.
        /// </summary>
        private void CheckVideo(bool hasAudio, bool hasVideo)
        {
            // None is the default and is kept when neither flag is set.
            _MediaType = MediaType.None;
            if (hasAudio || hasVideo)
            {
                if(hasAudio && hasVideo)
                {
                    _MediaType = MediaType.AudioVideo;
                }
                else
                {
                    if(hasAudio)
                    {
                        _MediaType = MediaType.Audio;
                    }
                    else if(hasVideo)
                    {
                        _MediaType = MediaType.Video;
                    }
                }
            }
        }

        /// <summary>
        /// Unique column identifiers for the recording entry to be written to a database.
        /// </summary>
        public static class Columns
        {
            /// <summary>
            /// The recording GUID. Recording Primary key.
            /// </summary>
            public const string Guid = "Guid";

            /// <summary>
            /// The subject's file/folder path
            /// </summary>
            public const string Path = "Path";

            /// <summary>
            /// The associated subject
            /// </summary>
            public const string SubjectGuid = "SubjectGuid";

            /// <summary>
            /// The associated subject ID
            /// </summary>
            public const string SubjectID = "SubjectID";

            /// <summary>
            /// The associated subject name
            /// </summary>
            public const string SubjectName = "SubjectName";

            /// <summary>
            /// Gender
            /// </summary>
            public const string Gender = "Gender";

            /// <summary>
            /// Species type
            /// </summary>
            public const string Species = "Species";

            /// <summary>
            /// The recordings start time
            /// </summary>
            public const string Date = "RecordingDate";

            /// <summary>
            /// The recording duration
            /// </summary>
            public const string Duration = "Duration";

            /// <summary>
            /// The recording's tag list (semi-colon separated list)
            /// </summary>
            public const string Tags = "Tags";

            /// <summary>
            /// Open count gets incremented each time the file is opened.
            /// </summary>
            public const string OpenCount = "OpenCount";

            /// <summary>
            /// The last read date of the recording file. The actual value is stored as DateTime.Ticks
            /// </summary>
            public const string LastOpened = "LastOpenend";

            /// <summary>
            /// The date the recording was added to the database.
            /// </summary>
            public const string AddedOn = "AddedOn";

            /// <summary>
            /// The file format or extension of the recording file (.pmg mostly)
            /// </summary>
            public const string FileFormat = "FileFormat";

            /// <summary>
            /// The name of the recording file (this has no path, and is redundantly stored with the Path field)
            /// </summary>
            public const string Name = "Name";

            /// <summary>
            /// The hash is used to speedup some searches.
            /// </summary>
            public const string Hash = "Hash";

            /// <summary>
            /// Media Type
            /// </summary>
            public const string Media = "Media";

            /// <summary>
            /// The recording analysis status. Not a file 'property'.
            /// </summary>
            public const string Status = "Status";

            /// <summary>
            /// A flag to indicate if the recording file is actually folder based.
            /// </summary>
            public const string IsFolderBased = "IsFolderBased";

            /// <summary>
            /// A flag that indicates if the recording file is available.
            /// </summary>
            public const string IsAvailable = "IsAvailable";

            /// <summary>
            /// The device serial number
            /// </summary>
            public const string DeviceSerial = "DeviceSerial";

            /// <summary>
            /// Apnea Hypopnea Index
            /// </summary>
            public const string AHI = "AHI";

            /// <summary>
            /// Hypopnea Index.
            /// </summary>
            public const string HI = "HI";

            /// <summary>
            /// Arousal Index
            /// </summary>
            public const string AI = "AI";

            /// <summary>
            /// Osygen Desat Index
            /// </summary>
            public const string ODI = "ODI";

            /// <summary>
            /// Leg Movement Index
            /// </summary>
            public const string LMI = "LMI";

            /// <summary>
            /// Periodic Leg Movement Index
            /// </summary>
            public const string PLMI = "PLMI";

            /// <summary>
            /// Body Mass Index
            /// </summary>
            public const string BMI = "BMI";

            /// <summary>
            /// Signal Quality
            /// </summary>
            public const string SignalQuality = "SignalQuality";

            /// <summary>
            /// Abdomen Quality
            /// </summary>
            public const string AbdomenQuality = "AbdomenQuality";

            /// <summary>
            /// The serial number of the oximeter
            /// </summary>
            public const string OximeterID = "OximeterID";


            /// <summary>
            /// Thorax Quality
            /// </summary>
            public const string ThoraxQuality = "ThoraxQuality";
            public const string AirflowQuality = "AirflowQuality";
            public const string Spo2Quality = "Spo2Quality";

        }
        /// <summary>
        /// Type of media associated to the recording
        /// </summary>
        public enum MediaType : int
        {
            /// <summary>
            /// No media
            /// </summary>
            None = 0,
            /// <summary>
            /// Audio only
            /// </summary>
            Audio = 1,
            /// <summary>
            /// Video only
            /// </summary>
            Video = 2,
            /// <summary>
            /// Audio and video
            /// </summary>
            AudioVideo = 3
        }
    }
}
