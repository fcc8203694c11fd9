using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Status;
using Lorvitor.SystemUtilities.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Text;
using Constants = Lorvitor.ComponentModel.Constants;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// This class supplies methods and properties for accessing, modifying, saving and loading the information relevant to
    /// a recording file.  This is not meant to be a wrapper for a file format, but rather a central storage location and settings.
    /// </summary>
    public class RecordingInfo : IRecordingInfo
    {
        /// <summary>
        /// These strings are the keys written by Save and read by Load. Renaming one means values
        /// stored under the old key are no longer found when existing data is loaded.
        /// </summary>
        public static class Schema
        {
            internal const string RecordingStart = "RecordingStart";
            internal const string RecordingStop = "RecordingStop";
            internal const string RecordingID = "RecordingID";
            internal const string Tags = "Tags";
            internal const string OpenCount = "OpenCount";
            internal const string LastReadDate = "LastReadDate";
            internal const string DownloadDate = "DownloadDate";
            internal const string RecordingType = "RecordingType";
            internal const string RecordingTags = "RecordingTags";
            internal const string SubjectInfo = "SubjectInfo";
            internal const string DeviceInfo = "DeviceInfo";
            internal const string TechnicianInfo = "TechnicianInfo";
            internal const string RecordingTimeZone = "RecordingTimeZone";
            internal const string PropertyName = "RecordingInfo";
            internal const string AdjustDaylightSavings = "AdjustDaylightSavings";
            internal const string HasAudio = "HasAudio";
            internal const string HasVideo = "HasVideo";
            internal const string Status = "Status";
            internal const string StudyType = "StudyType";
            internal const string Notes = "Notes";
            internal const string AHI = "AHI";
            internal const string AI = "AI";
            internal const string HI = "HI";
            internal const string ODI = "ODI";
            internal const string LMI = "LMI";
            internal const string PLMI = "PLMI";
            internal const string SignalQuality = "SignalQuality";
            internal const string RoomId = "RoomId";
            internal const string SoftwareType = "SoftwareType";
            internal const string SoftwareVersion = "SoftwareVersion";
            internal const string RecordingTypeGuid = "RecordingTypeGuid";
            internal const string RecordingTemplateXmlList = "RecordingTemplateXmlList";
            internal const string MediaProfileNames = "MediaProfileNames";
            internal const string SingleBodySource = "SingleBodySource";
            internal const string RecordingIntegrityCompromised = "RecordingIntegrityCompromised";
            internal const string IsOnline = "IsOnline";
        }

        // data members
        private DateTime? _recordingStart = null;
        private DateTime? _recordingStop = null;
        private ISubjectInfo _subjectInfo;
        private int _openCount;
        private DateTime? _lastReadDate = null;
        private DateTime? _downloadDate = null;
        private string _tags = string.Empty;
        private bool _hasAudio;
        private bool _hasVideo;
        private bool _needsSaving;
        private string _fileFormatType = string.Empty;
        private RecordingStatus _status;
        private string _recID = string.Empty;
        private string _studyType;
        private double _ahi;
        private double _ai;
        private double _hi;
        private double _odi;
        private double _lmi;
        private double _plmi;
        /// <summary>
        /// Signal quality starts as NaN rather than zero. That value is saved and loaded as is, so
        /// a recording that never had it set keeps NaN through a round trip.
        /// </summary>
        private double _signalQuality = double.NaN;
        private string _softwareType;
        private string _softwareVersion;
        private bool _isOnline;
        private IDeviceInfo _deviceInfo;
        private ITechnicianInfo _technicianInfo;
        private RecordingType _onlineRecordingType;
        private string _recordingTimezone = String.Empty;
        private bool _adjustDaylightSavings = true;
        private string _interpretationNotes = String.Empty;
        private List<SingleBodySourcePeriodInfo> _singleBodySourceInfo = new List<SingleBodySourcePeriodInfo>();
        private readonly List<DeviceInformation> _devices = new List<DeviceInformation>();

        /// <summary>
        /// The default constructor always leaves subject, device and technician details, storage
        /// and the template list non-null. Software type and version come from the application name
        /// and the executing assembly's version. Load overwrites these only as the stored keys
        /// dictate.
        /// </summary>
        public RecordingInfo()
        {
            _studyType = String.Empty;
            _status = RecordingStatus.Unknown; ;
            _subjectInfo = new SubjectInfo();
            _deviceInfo = new DeviceInfo();
            _technicianInfo = new TechnicianInfo();
            Storage = new RecordingStorage(String.Empty, String.Empty);
            RecordingTemplates = new List<RecordingTemplate>();
            // The subscription lets edits made inside the subject details raise InfoChanged and
            // mark this object as needing a save.
            _subjectInfo.PropertyChanged += _subjectInfo_PropertyChanged;

            // This is the software that creates this instance, not necessarily the software that
            // made the recording. Load replaces it with the stored value, or with null if none is
            // stored.
            _softwareType = Constants.Application.BareApplicationName;
            _softwareVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The storage given here replaces the empty default storage created by the chained
        /// constructor.
        /// </summary>
        public RecordingInfo(IRecordingStorage storage)
            : this()
        {
            Storage = storage;
        }

        /// <summary>
        /// Returns a new instance holding this recording's details. Subject, technician, device,
        /// device list and template entries are cloned or rebuilt, so edits to them on the copy do
        /// not reach the original.
        /// </summary>
        public IRecordingInfo Clone()
        {
            RecordingInfo newRecordingInfo = new RecordingInfo();

            newRecordingInfo._fileFormatType = _fileFormatType;
            newRecordingInfo._tags = _tags;
            newRecordingInfo._recordingStart = _recordingStart;
            newRecordingInfo._recordingStop = _recordingStop;
            // The cast requires Storage to be a RecordingStorage. Any other IRecordingStorage
            // implementation makes Clone throw InvalidCastException.
            newRecordingInfo.Storage = new RecordingStorage((RecordingStorage)Storage);
            newRecordingInfo._recID = _recID;
            newRecordingInfo._openCount = _openCount;
            newRecordingInfo._recordingTimezone = _recordingTimezone;
            newRecordingInfo._adjustDaylightSavings = _adjustDaylightSavings;
            newRecordingInfo._hasVideo = _hasVideo;
            newRecordingInfo._hasAudio = _hasAudio;
            newRecordingInfo._studyType = _studyType;
            newRecordingInfo._interpretationNotes = _interpretationNotes;
            newRecordingInfo._odi = _odi;
            newRecordingInfo._lmi = _lmi;
            newRecordingInfo._plmi = _plmi;
            newRecordingInfo._ahi = _ahi;
            newRecordingInfo._ai = _ai;
            newRecordingInfo._hi = _hi;
            newRecordingInfo._signalQuality = _signalQuality;
            // This goes through the RecordingType getter, so a type derived from a template is
            // stored on the copy as an explicit type. From then on it takes precedence over the
            // copy's templates.
            newRecordingInfo.RecordingType = RecordingType;
            newRecordingInfo.SingleBodySourceInfo = SingleBodySourceInfo;
            newRecordingInfo._softwareType = _softwareType;
            newRecordingInfo._softwareVersion = _softwareVersion;
            newRecordingInfo._isOnline = _isOnline;

            if (_subjectInfo != null)
                newRecordingInfo.SubjectInfo = _subjectInfo.Clone();
            if (_technicianInfo != null)
                newRecordingInfo._technicianInfo = new TechnicianInfo(_technicianInfo);
            if (_deviceInfo != null)
                newRecordingInfo._deviceInfo = new DeviceInfo(_deviceInfo);

            // AddDevice applies its duplicate rule here too, so the copy's device list is built
            // under the same name-or-serial check as the original.
            if (Devices != null)
                foreach (var device in Devices)
                    newRecordingInfo.AddDevice(new DeviceInformation(device));

            if (RecordingTemplates != null)
            {
                // Templates are cloned one by one into a fresh list, so adding, removing or
                // editing templates on the copy leaves the original's list untouched.
                newRecordingInfo.RecordingTemplates = new List<RecordingTemplate>();
                foreach (RecordingTemplate template in RecordingTemplates)
                    newRecordingInfo.RecordingTemplates.Add(template.Clone());
            }

            newRecordingInfo.MediaProfileNames = MediaProfileNames;
            newRecordingInfo.RecordingIntegrityCompromised = RecordingIntegrityCompromised;
            return newRecordingInfo;
        }
        /// <summary>
        /// A property that returns the first valid name for this RecordingInfo starting with the subject's display name
        /// and moving to the RecID field.
        /// </summary>
        public string DisplayName
        {
            // The fallback to RecID happens only when the subject or its display name is null. An
            // empty RecID yields null rather than an empty name.
            get { return this.SubjectInfo?.DisplayName ?? (RecID.HasContent() ? RecID : null); }
        }

        /// <summary>
        /// Gets or sets the start time of the recording
        /// </summary>
        public DateTime? RecordingStart
        {
            get { return _recordingStart; }
            set
            {
                // The event is raised only on a real change. Assigning the same value does not
                // mark the object as needing a save.
                if (_recordingStart != value)
                {
                    _recordingStart = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the ending time of the recording
        /// </summary>
        public DateTime? RecordingStop
        {
            get { return _recordingStop; }
            set
            {
                if (_recordingStop == value) 
                    return;

                _recordingStop = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the amount of time from the start of the recording to the end of the recording or vice versa in the event those properties are set to bassackwards
        /// values. If either end of the TimeSpan cannot be determined, this property will return null
        /// </summary>
        public TimeSpan? RecordingDuration
        {
            get
            {
                // With either end missing there is no duration. If stop precedes start, the result
                // is negative rather than swapped.
                if (!RecordingStop.HasValue || !RecordingStart.HasValue)
                    return null;

                return RecordingStop.Value - RecordingStart.Value;
            }
        }

        /// <summary>
        /// Gets or sets the last time this recording was accessed
        /// </summary>
        public DateTime? LastReadDate
        {
            get { return _lastReadDate; }
            set
            {
                if (_lastReadDate == value) 
                    return;
                
                _lastReadDate = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the date this recording was downloaded
        /// </summary>
        public DateTime? DownloadDate
        {
            get { return _downloadDate; }
            set
            {
                if (_downloadDate == value) 
                    return;
                
                _downloadDate = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the "Recording ID" of this recording.
        /// </summary>
        [Obsolete]
        public string RecID
        {
            // Neither accessor raises InfoChanged, so changing these does not set NeedsSaving.
            set { _recID = value; }
            get { return _recID; }
        }

        /// <summary>
        /// Gets or sets the number of times this recording has been accessed for viewing/revisiting purposes. This is incremented internally when opening a recording.
        /// </summary>
        public int OpenCount
        {
            set { _openCount = value; }
            get { return _openCount; }
        }

        /// <summary>
        /// Gets or sets the type of recording this is (e.g., "Firefly", "Electra", "LORVITOR", etc)
        /// </summary>
        public string Type
        {
            get { return _fileFormatType; }
            set
            {
                if (_fileFormatType == value) 
                    return;

                _fileFormatType = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or set the tags for the recording.
        /// </summary>
        public string RecordingTags
        {
            get { return _tags; }
            set
            {
                // Null or "N/A" clears the tags and always raises the change event, even when the
                // tags were already empty.
                if (value == null || value == "N/A")
                {
                    _tags = string.Empty;
                    NotifyPropertyChanged();
                    return;
                }

                // Tags may be separated by commas or semicolons and are rejoined with semicolons.
                // For example, "Apnea,REM;apnea" becomes "apnea;rem": the values are lowercased
                // and duplicates dropped, keeping first-seen order.
                string[] splitTags = value.Split(new char[] { ',', ';' });

                List<string> uniqueTags = new List<string>();
                // Empty pieces from doubled separators are skipped. Duplicates are compared before
                // trimming, so the trim only affects the text written out.
                foreach (string tag in splitTags)
                    if (tag.Length > 0 &&
                        !uniqueTags.Contains(tag.ToLower()))
                        uniqueTags.Add(tag.ToLower());

                StringBuilder result = new StringBuilder();
                bool first = true;
                foreach (string tag in uniqueTags)
                {
                    if (!first) result.Append(';');
                    first = false;

                    result.Append(tag.Trim());
                }

                var trimmed = result.ToString();
                // The event is raised only when the normalized text differs. Assigning a
                // differently spelled but equivalent list therefore marks nothing for saving.
                if (_tags != trimmed)
                {
                    _tags = trimmed;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="SubjectInfo"/> instance for this <see cref="RecordingInfo"/>
        /// </summary>
        public ISubjectInfo SubjectInfo
        {
            get { return _subjectInfo; }
            set
            {
                // The handler is detached from the old subject before the swap. Otherwise changes
                // on a subject no longer attached would still mark this recording as changed. Null
                // is accepted and simply leaves nothing subscribed.
                if (_subjectInfo != value)
                {
                    if(_subjectInfo != null)
                        _subjectInfo.PropertyChanged -= _subjectInfo_PropertyChanged;
                 
                    _subjectInfo = value;
                    
                    if (_subjectInfo != null)
                        _subjectInfo.PropertyChanged += _subjectInfo_PropertyChanged;

                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Any change inside the subject details counts as a change to this recording for saving
        /// purposes.
        /// </summary>
        void _subjectInfo_PropertyChanged(object sender, EventArgs e)
        {
            _needsSaving = true;
            InfoChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Every notifying setter goes through here, so NeedsSaving is set before listeners of
        /// InfoChanged run.
        /// </summary>
        private void NotifyPropertyChanged()
        {
            _needsSaving = true;
            InfoChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler InfoChanged;

        public bool NeedsSaving { get { return _needsSaving; } }

        /// <summary>
        /// Gets or sets a boolean value signifying if the recording is stored in a folder-structure format. This is deprecated
        /// </summary>
        public bool IsFolderBased { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="PortalAccountLibrary.DeviceInfo"/> for this recording
        /// </summary>
        public IDeviceInfo DeviceInfo
        {
            get { return _deviceInfo; }
            set
            {
                if (value != _deviceInfo)
                {
                    _deviceInfo = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="PortalAccountLibrary.TechnicianInfo"/> for this recording
        /// </summary>
        public ITechnicianInfo TechnicianInfo
        {
            get { return _technicianInfo; }
            set
            {
                if (value != _technicianInfo)
                {
                    _technicianInfo = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the IANA timezone designator for this recording
        /// </summary>
        public string RecordingTimeZone
        {
            get { return _recordingTimezone; }
            set
            {
                // There is no equality check here. Every assignment, even of the same zone, raises
                // InfoChanged and sets NeedsSaving.
                _recordingTimezone = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="IRecordingStorage"/> on the local machine for this recording
        /// </summary>
        public IRecordingStorage Storage { get; set; }

        /// <summary>
        /// Saves this <see cref="RecordingInfo"/> class into an <see cref="IData"/> instance
        /// </summary>
        /// <param name="data"></param>
        public void Save(IData data)
        {
            // The flag is cleared before the null check, so calling Save with null data still
            // reports the object as saved.
            _needsSaving = false;
            if (data == null) 
                return;

            // A recording saved without an ID is given a new GUID here. Saving therefore changes
            // RecID on the first call and keeps it on later calls.
            if (string.IsNullOrEmpty(_recID))
                _recID = Guid.NewGuid().ToString();

            Properties properties = new Properties(Schema.PropertyName);

            // A missing date is stored as zero ticks, and Load maps zero back to null. As a
            // result, a date equal to DateTime.MinValue also comes back as null.
            properties.Add(Schema.RecordingStart, FieldType.DateTime, _recordingStart == null ? (long)0 : _recordingStart.Value.Ticks);
            properties.Add(Schema.RecordingStop, FieldType.DateTime, _recordingStop == null ? (long)0 : _recordingStop.Value.Ticks);
            properties.Add(Schema.RecordingID, FieldType.String, _recID);
            properties.Add(Schema.RecordingType, FieldType.String, _fileFormatType);
            properties.Add(Schema.Tags, FieldType.String, _tags);
            properties.Add(Schema.LastReadDate, FieldType.DateTime, _lastReadDate == null ? (long)0 : _lastReadDate.Value.Ticks);
            properties.Add(Schema.DownloadDate, FieldType.DateTime, _downloadDate == null ? (long)0 : _downloadDate.Value.Ticks);
            properties.Add(Schema.OpenCount, FieldType.Int32, _openCount);
            properties.Add(Schema.RecordingTimeZone, FieldType.String, _recordingTimezone);
            // Booleans in this group are stored as Int32 values of 1 or 0, and Load treats any
            // nonzero value as true. The later flags use the Boolean field type instead.
            properties.Add(Schema.AdjustDaylightSavings, FieldType.Int32, _adjustDaylightSavings ? 1 : 0);
            properties.Add(Schema.HasAudio, FieldType.Int32, _hasAudio ? 1 : 0);
            properties.Add(Schema.HasVideo, FieldType.Int32, _hasVideo ? 1 : 0);
            // The status is stored by its enum name. Renaming an enum member stops older stored
            // names from parsing back.
            properties.Add(Schema.Status, FieldType.String, _status.ToString());
            properties.Add(Schema.StudyType, FieldType.String, _studyType);
            properties.Add(Schema.Notes, FieldType.String, _interpretationNotes);
            properties.Add(Schema.AHI, FieldType.Double, _ahi);
            properties.Add(Schema.AI, FieldType.Double, _ai);
            properties.Add(Schema.HI, FieldType.Double, _hi);
            properties.Add(Schema.ODI, FieldType.Double, _odi);
            properties.Add(Schema.SignalQuality, FieldType.Double, _signalQuality);
            properties.Add(Schema.LMI, FieldType.Double, _lmi);
            properties.Add(Schema.PLMI, FieldType.Double, _plmi);
            properties.Add(Schema.RoomId, FieldType.String, RoomId.ToString());
            properties.Add(Schema.RecordingIntegrityCompromised, FieldType.Boolean, RecordingIntegrityCompromised);
            properties.Add(Schema.IsOnline, FieldType.Boolean, _isOnline);
            // When the software type or version is null the key is omitted. Load then reads the
            // absent key back as null.
            if(_softwareType != null)
                properties.Add(Schema.SoftwareType,  FieldType.String, _softwareType);
            if (_softwareVersion != null)
                properties.Add(Schema.SoftwareVersion, FieldType.String, _softwareVersion);
            
            // Each template becomes an XML string, and the list of strings is written as one JSON
            // array. Load reverses the same two layers in order.
            if (RecordingTemplates != null)
            {
                List<string> serializedTemplates = new List<string>();
                foreach (var template in RecordingTemplates)
                    serializedTemplates.Add(template.ToXML());

                var serialized = JsonConvert.SerializeObject(serializedTemplates);
                properties.Add(Schema.RecordingTemplateXmlList, FieldType.String, serialized);
            }

            if (MediaProfileNames != null)
            {
                var serialized = JsonConvert.SerializeObject(MediaProfileNames);
                properties.Add(Schema.MediaProfileNames, FieldType.String, serialized);
            }

            properties.Save(data);
        }

        /// <summary>
        /// Loads this <see cref="RecordingInfo"/> from an <see cref="IData"/> instance.
        /// </summary>
        /// <param name="data"></param>
        public void Load(IData data)
        {
            if (data == null) 
                return;

            // Load is additive. Fields whose keys are absent keep their current values, except
            // software type, software version and the online flag, which are reset.
            Properties properties = Properties.Load(data, Schema.PropertyName);

            if (properties.ValueExists(Schema.RecordingStart, FieldType.DateTime))
            {
                // An Int32 or DateTime field is read back as a long, so it is cast from long and
                // narrowed where needed.
                long ticks = (long)properties[Schema.RecordingStart];
                _recordingStart = null;

                if (ticks != 0)
                    _recordingStart = new DateTime(ticks,DateTimeKind.Unspecified);
            }

            if (properties.ValueExists(Schema.RecordingStop, FieldType.DateTime))
            {
                long ticks = (long)properties[Schema.RecordingStop];
                _recordingStop = null;

                if (ticks != 0)
                    _recordingStop = new DateTime(ticks, DateTimeKind.Unspecified);
            }

            if (properties.ValueExists(Schema.LastReadDate, FieldType.DateTime))
            {
                long ticks = (long)properties[Schema.LastReadDate];
                _lastReadDate = null;

                if (ticks != 0)
                    _lastReadDate = new DateTime(ticks, DateTimeKind.Unspecified);
            }

            if (properties.ValueExists(Schema.DownloadDate, FieldType.DateTime))
            {
                long ticks = (long)properties[Schema.DownloadDate];
                _downloadDate = null;

                if (ticks != 0)
                    _downloadDate = new DateTime(ticks, DateTimeKind.Unspecified);
            }

            if (properties.ValueExists(Schema.Notes, FieldType.String))
                _interpretationNotes = (string)properties[Schema.Notes];

            if (properties.ValueExists(Schema.Tags, FieldType.String))
                _tags = (string)properties[Schema.Tags];

            if (properties.ValueExists(Schema.RecordingType, FieldType.String))
                _fileFormatType = (string)properties[Schema.RecordingType];

            if (properties.ValueExists(Schema.RecordingID, FieldType.String))
                _recID = (string)properties[Schema.RecordingID];

            if (properties.ValueExists(Schema.OpenCount, FieldType.Int32))
                _openCount = (int)(long)properties[Schema.OpenCount];

            if (properties.ValueExists(Schema.RecordingTimeZone, FieldType.String))
                _recordingTimezone = (string)properties[Schema.RecordingTimeZone];

            if (properties.ValueExists(Schema.AdjustDaylightSavings, FieldType.Int32))
                _adjustDaylightSavings = (long)properties[Schema.AdjustDaylightSavings] != 0;

            if (properties.ValueExists(Schema.HasAudio, FieldType.Int32))
                _hasAudio = (long)properties[Schema.HasAudio] != 0;

            if (properties.ValueExists(Schema.HasVideo, FieldType.Int32))
                _hasVideo = (long)properties[Schema.HasVideo] != 0;

            if (properties.ValueExists(Schema.StudyType, FieldType.String))
                _studyType = (string)properties[Schema.StudyType];

            if (properties.ValueExists(Schema.AHI, FieldType.Double))
                _ahi = (double)properties[Schema.AHI];

            if (properties.ValueExists(Schema.AI, FieldType.Double))
                _ai = (double)properties[Schema.AI];

            if (properties.ValueExists(Schema.HI, FieldType.Double))
                _hi = (double)properties[Schema.HI];

            if (properties.ValueExists(Schema.ODI, FieldType.Double))
                _odi = (double)properties[Schema.ODI];

            if (properties.ValueExists(Schema.LMI, FieldType.Double))
                _lmi = (double)properties[Schema.LMI];

            if (properties.ValueExists(Schema.PLMI, FieldType.Double))
                _plmi = (double)properties[Schema.PLMI];

            if (properties.ValueExists(Schema.SignalQuality, FieldType.Double))
                _signalQuality = (double)properties[Schema.SignalQuality];
            
            if (properties.ValueExists(Schema.Status, FieldType.String))
            {
                try
                {
                    // The status is reset before parsing so a value that does not parse leaves no
                    // earlier status behind. Parsing ignores case.
                    _status = RecordingStatus.Unknown;
                    Enum.TryParse((string)properties[Schema.Status], true, out _status);
                }
                catch
                {
                    _status = RecordingStatus.Unknown;
                }
            }

            if (properties.ValueExists(Schema.RoomId, FieldType.String))
                RoomId = new Guid(properties[Schema.RoomId].ToString());

            // Unlike the constructor defaults, a missing key leaves these as null, which Save will
            // then skip writing.
            _softwareType = properties.ValueExists(Schema.SoftwareType, FieldType.String) ? properties[Schema.SoftwareType].ToString() : null;
            _softwareVersion = properties.ValueExists(Schema.SoftwareVersion, FieldType.String) ? properties[Schema.SoftwareVersion].ToString() : null;
            // A missing online flag reads as false.
            _isOnline = properties.ValueExists(Schema.IsOnline, FieldType.Boolean) && (bool)properties[Schema.IsOnline];

            // The template list is replaced only when the key is present. Otherwise any templates
            // already on the instance are kept.
            if (properties.ValueExists(Schema.RecordingTemplateXmlList, FieldType.String))
            {
                RecordingTemplates = new List<RecordingTemplate>();
                var deserializedList = JsonConvert.DeserializeObject<List<string>>((string)properties[Schema.RecordingTemplateXmlList]);
                foreach (var xml in deserializedList)
                    RecordingTemplates.Add(RecordingTemplate.FromXml(xml));
            }

            if (properties.ValueExists(Schema.MediaProfileNames, FieldType.String))
                MediaProfileNames = JsonConvert.DeserializeObject<List<string>>((string)properties[Schema.MediaProfileNames]);

            if (properties.ValueExists(Schema.RecordingIntegrityCompromised, FieldType.Boolean))
                RecordingIntegrityCompromised = (bool)properties[Schema.RecordingIntegrityCompromised];
        }

        /// <summary>
        /// Gets or sets a boolean value indicating if the recording has audio
        /// </summary>
        public bool HasAudio
        {
            get { return _hasAudio; }
            set
            {
                if (_hasAudio != value)
                {
                    _hasAudio = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating if the recording has video
        /// </summary>
        public bool HasVideo
        {
            get { return _hasVideo; }
            set
            {
                if (_hasVideo != value)
                {
                    _hasVideo = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a boolean value indicating if the GMT time for the recording will have the system's DST adjustment applied when this recording is viewed.
        /// </summary>
        public bool AdjustDaylightSavings
        {
            get { return _adjustDaylightSavings; }
            set
            {
                if (_adjustDaylightSavings != value)
                {
                    _adjustDaylightSavings = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the status of the recording.
        /// </summary>
        public RecordingStatus Status
        {
            get { return _status; }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the technician notes associated with the recording
        /// </summary>
        public string InterpretationNotes
        {
            get { return _interpretationNotes; }
            set
            {
                _interpretationNotes = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the Net Room ID for the recording.
        /// </summary>
        public Guid RoomId { get; set; }

        /// <summary>
        /// Gets or sets the recording type for this recording.  This is not a file format descriptor.
        /// </summary>
        public RecordingType RecordingType
        {
            get
            {
                // An explicitly set type always wins. Otherwise the first template carrying a
                // serialized recording type supplies it, parsed anew on every read.
                if (_onlineRecordingType != null)
                    return _onlineRecordingType;

                if (RecordingTemplates != null)
                    foreach (var template in RecordingTemplates)
                        if (template.Properties.ValueExists("SerializedRecordingType"))
                            return Lorvitor.ComponentModel.RecordingType.Deserialize((string)template.Properties["SerializedRecordingType"]);

                return null;
            }
            set
            {
                // Setting null restores the template-derived lookup.
                _onlineRecordingType = value;
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="RecordingTemplate"/>s for this recording.
        /// </summary>
        public List<RecordingTemplate> RecordingTemplates { get; set; }

        /// <summary>
        /// Gets an <see cref="IEnumerable{T}"/> collection of <see cref="DeviceInformation"/> classes that represent the devices used to make or associated with this recording
        /// </summary>
        public IEnumerable<DeviceInformation> Devices { get { return _devices; } }

        /// <summary>
        /// Adds a <see cref="DeviceInformation"/> class to this <see cref="RecordingInfo"/>.  Duplicates are silently ignored. This list is synchronized from external sources and should only be modified by those clients.
        /// </summary>
        /// <param name="deviceInformation"></param>
        public void AddDevice(DeviceInformation deviceInformation)
        {
            // A device counts as a duplicate if either its name or its serial matches an existing
            // entry. Two different devices sharing one of these means only the first is kept.
            if(_devices.Any(d => d.Name == deviceInformation.Name || d.Serial == deviceInformation.Serial ))
                return;

            _devices.Add(deviceInformation);
        }

        /// <summary>
        /// Gets or sets the media profile names that are being used in this recording.
        /// </summary>
        public List<string> MediaProfileNames { get; set; }

        /// <summary>
        /// Gets or sets a client-specific tag object associated with this recording
        /// </summary>
        public Object Tag { get; set; }

        /// <summary>
        /// Convenience method to avoid setting start/stop bassackwards
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="stopTime"></param>
        public void SetStartAndStopTimes(DateTime startTime, DateTime stopTime)
        {
            // this should trap new DateTime(0) and DateTime.MaxValue and silently ignore it
            if (startTime > stopTime)
                return;

            // Each bound is applied on its own. A start or stop at MinValue or MaxValue is skipped
            // while the other may still be set.
            if (startTime > DateTime.MinValue && startTime < DateTime.MaxValue)
                RecordingStart = startTime;

            if (stopTime > DateTime.MinValue && stopTime < DateTime.MaxValue)
                RecordingStop = stopTime;
        }

        /// <summary>
        /// Gets or sets the Apnea-Hypopnea Index for the recording. This is deprecated and is now computed with <see cref="ScoringEngine.AHICalculator"/>
        /// </summary>
        public double AHI
        {
            // These index setters raise no event and do not set NeedsSaving, so changing only an
            // index leaves NeedsSaving as it was.
            get { return _ahi; }
            set { _ahi = value; }
        }

        /// <summary>
        /// Gets or sets the Apnea Index for the recording. This is deprecated and is now computed with <see cref="ScoringEngine.AHICalculator"/>
        /// </summary>
        public double AI
        {
            get { return _ai; }
            set { _ai = value; }
        }

        /// <summary>
        /// Gets or sets the Hypopnea Index for the recording. This is deprecated and is now computed with <see cref="ScoringEngine.AHICalculator"/>
        /// </summary>
        public double HI
        {
            get { return _hi; }
            set { _hi = value; }
        }

        /// <summary>
        /// Gets or sets the Oxygen Desaturation Index for the recording. This is deprecated and is now computed with <see cref="ScoringEngine.AHICalculator"/>
        /// </summary>
        public double ODI
        {
            get { return _odi; }
            set { _odi = value; }
        }

        /// <summary>
        /// Gets or sets the Leg Movement Index for the recording.  This is deprecated and is now computed by <see cref="ScoringEngine.LMICalculator"/>
        /// </summary>
        public double LMI
        {
            get { return _lmi; }
            set { _lmi = value; }
        }

        /// <summary>
        /// Gets or sets the Periodic Leg Movement Index for the recording. This is deprecated and is now computed by <see cref="ScoringEngine.PLMICalculator"/>
        /// </summary>
        public double PLMI
        {
            get { return _plmi; }
            set { _plmi = value; }
        }
        public double SignalQuality
        {
            get { return _signalQuality; }
            set { _signalQuality = value; }
        }

        
        public string StudyType
        {
            get { return _studyType; }
            set { _studyType = value; }
        }

        /// <summary>
        /// Gets whether a <see cref="RecordingType"/> is available on this <see cref="RecordingInfo"/> instance
        /// </summary>
        public bool UsingRecordingType { get { return RecordingType != null; } }

        /// <summary>
        /// Gets the SubjectAge for this recording by querying the subject's age at the recording start
        /// </summary>
        public int? SubjectAge { get { return SubjectInfo?.GetAgeAt(RecordingStart); } }

        /// <summary>
        /// Returns true if the recording stored in the <see cref="Storage"/> property is in the LORVITOR format
        /// </summary>
        public bool IsLorvitorFileFormat
        {
            // The format check ignores case, so "lorvitor" and "Lorvitor" also count.
            get { return "LORVITOR".Equals(Type, StringComparison.InvariantCultureIgnoreCase); }
        }


        /// <summary>
        /// The setter always raises InfoChanged, even when the same list is assigned again.
        /// </summary>
        public List<SingleBodySourcePeriodInfo> SingleBodySourceInfo
        {
            get { return _singleBodySourceInfo; }
            set
            {
                _singleBodySourceInfo = value;
                NotifyPropertyChanged();
            }
        }

        public bool RecordingIntegrityCompromised { get; set; }

        public string SoftwareVersion { get => _softwareVersion; set => _softwareVersion = value; }

        public bool IsOnline { get => _isOnline; set => _isOnline = value; }
    }
}
