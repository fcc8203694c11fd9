/*
 * Holds the metadata of one recording (times, tags, aliases, offsets, summary indices, and the
 * subject, device and technician objects) and moves it to and from an IData store. Most setters
 * compare, store, then call the parameterless SubjectInfo_PropertyChanged, which sets the dirty
 * flag read by NeedsSaving and raises InfoChanged. Edits made inside the owned SubjectInfo reach
 * the same path through its PropertyChanged event. Save clears that flag, writes a "Recording
 * Info" property set, then the child objects, then replaces all stored Alias and OffsetEntry
 * records. Load reads the same keys back into the fields directly, so it raises no InfoChanged of
 * its own. Clone builds a fresh instance and copies fields into it, with new lists and new child
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Text;

using BraneRix.ComponentModel;
using RecordingLocation = BraneRix.ComponentModel.RecordingLocation;
using Alias = BraneRix.ComponentModel.Alias;
using ISubjectInfo = BraneRix.ComponentModel.ISubjectInfo;
using IDeviceInfo = BraneRix.ComponentModel.IDeviceInfo;
using ITechnicianInfo = BraneRix.ComponentModel.ITechnicianInfo;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Class used to manage recording information and write its data
    /// </summary>
    public class RecordingInfo : IRecordingInfo
    {
        /// <summary>
        /// Defaults to true; Save stores it as Int32 1 or 0, and Load treats any nonzero stored
        /// value as true.
        /// </summary>
        Boolean _AdjustDaylightSavings = true;

        Boolean _HasAudio;
        Boolean _HasVideo;
        /// <summary>
        /// Null when the time is unknown; Save writes null as 0 ticks and Load turns 0 back into
        /// null, so tick 0 and null share one stored form.
        /// </summary>
        DateTime? _RecordingStart;
        DateTime? _RecordingStop;
        /// <summary>
        /// When set through RecordingTags this holds a normalized form: lower-case,
        /// semicolon-separated, with no empty or repeated entries; Load assigns the stored string
        /// directly.
        /// </summary>
        String _RecordingTags = String.Empty;
        String _Type = String.Empty;

        SubjectInfo _SubjectInfo;

        /// <summary>
        /// Plain counter with no change notification; Save stores it as Int32 and Load narrows the
        /// stored Int64 back to Int32.
        /// </summary>
        Int32 _openCount = 0;

        private DateTime? _LastReadDate;
        /// <summary>
        /// Dirty flag returned by NeedsSaving: set by every notifying setter and by subject
        /// changes, cleared at the start of Save.
        /// </summary>
        private Boolean _interpeted = false;
        /// <summary>
        /// Persisted under the "NotesExist" key in both Save and Load, so that key name must stay
        /// paired with this field.
        /// </summary>
        private Boolean _IncludeUprightPosition;
        private String _InterpretationNotes = string.Empty;
        /// <summary>
        /// Owned by this instance; the Aliases and Offsets getters hand out array copies, and the
        /// setters refill these same list objects rather than replacing them.
        /// </summary>
        private List<Alias> _Aliases = new List<Alias>();
        private List<OffsetEntry> _Offsets = new List<OffsetEntry>();
        private string _RecordingTimeZone = string.Empty;
        /// <summary>
        /// Backs IsFolderBased.
        /// </summary>
        private Boolean _NotesExist;
        private String _RecID = String.Empty;
        private RecordingStatus _RecordingStatus;
        private string _StudyType;
        private object _Tag;
        private Double _AHI;
        private double _AI;
        private double _HI;
        private double _ODI;
        private double _LMI;
        private double _PLMI;
        /// <summary>
        /// Starts as NaN rather than 0, and keeps that value if Load finds no "SignalQuality"
        /// entry.
        /// </summary>
        private double _SignalQuality = double.NaN;
        private RecordingLocation _Location;
        private DeviceInfo _DeviceInfo;
        private TechnicianInfo _TechnicianInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        public RecordingInfo()
        {
            _StudyType = string.Empty;
            _RecordingStatus = RecordingStatus.Unknown;
            // Subject, device, technician and location are created here, so a fresh instance has
            // non-null children for Load to fill.
            _SubjectInfo = new SubjectInfo();

            _DeviceInfo = new DeviceInfo();
            _TechnicianInfo = new TechnicianInfo();
            _Location = new RecordingLocation(string.Empty, string.Empty);
            // Edits made inside the subject object raise its PropertyChanged, which this handler
            // turns into InfoChanged while marking the info as needing a save.
            _SubjectInfo.PropertyChanged+=SubjectInfo_PropertyChanged;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="location">Location of recording</param>
        public RecordingInfo(RecordingLocation location)
            : this()
        {
            // Runs after the default constructor, so the empty location created there is replaced
            // by the given one.
            _Location = location;
        }

        /// <summary>
        /// Event raised whenever a property is changed
        /// </summary>
        public event EventHandler InfoChanged;

        /// <summary>
        /// Creates a clone of the recording info.
        /// </summary>
        /// <returns>Cloned recording info</returns>
        public IRecordingInfo Clone()
        {
            // Built with the default constructor, so the clone starts with its own subject, device
            // and technician objects before the copies below replace them.
            var nriRtnVal = new RecordingInfo();
            
            nriRtnVal._Type = this._Type;

            nriRtnVal._RecordingTags = this._RecordingTags;
            nriRtnVal._RecordingStart = this._RecordingStart;
            nriRtnVal._RecordingStop = this._RecordingStop;
            // A new RecordingLocation is built from the source's location rather than sharing the
            // reference.
            nriRtnVal._Location = new RecordingLocation(this._Location);
            nriRtnVal._RecID = this._RecID;

            // The alias and offset lists are copied, so a later Aliases or Offsets set on the
            // clone leaves the source's lists untouched.
            nriRtnVal._Aliases = new List<Alias>(this._Aliases);
            nriRtnVal._Offsets = new List<OffsetEntry>(this._Offsets);

            nriRtnVal._openCount = this._openCount;
            nriRtnVal._RecordingTimeZone = this._RecordingTimeZone;            
            nriRtnVal._AdjustDaylightSavings = this._AdjustDaylightSavings;

            nriRtnVal._HasAudio = this._HasAudio;
            nriRtnVal._HasVideo = this._HasVideo;

            nriRtnVal._StudyType = this._StudyType;

            nriRtnVal._IncludeUprightPosition = this._IncludeUprightPosition;
            nriRtnVal._InterpretationNotes = this._InterpretationNotes;

            nriRtnVal._AHI = this._AHI;
            nriRtnVal._AI = this._AI;
            nriRtnVal._HI = this._HI;
            nriRtnVal._ODI = this._ODI;
            nriRtnVal._LMI = this._LMI;
            nriRtnVal._PLMI = this._PLMI;
            nriRtnVal._SignalQuality = this._SignalQuality;

            if (this._SubjectInfo != null)
            {
                // Assigned through the property, so subject changes on the clone raise InfoChanged.
                nriRtnVal.SubjectInfo = this._SubjectInfo.Clone();
            }

            // Technician and device are copy-constructed and assigned to fields directly, so
            // unlike the subject they raise no event on the clone.
            if (this._TechnicianInfo != null)
            {
                nriRtnVal._TechnicianInfo = new TechnicianInfo(this._TechnicianInfo);
            }

            if (this._DeviceInfo != null)
            {
                nriRtnVal._DeviceInfo = new DeviceInfo((IDeviceInfo)this._DeviceInfo);
            }

            // When the subject setter above sees a different object it sets the dirty flag, so
            // such a clone returns with NeedsSaving already true.
            return nriRtnVal;
        }

        /// <summary>
        /// Gets or sets the start time of the recording.
        /// </summary>
        public DateTime? RecordingStart
        {
            get { return _RecordingStart; }
            set
            {
                // Only a real change updates the subject's DateOfRecording and notifies, so
                // assigning the same value twice raises InfoChanged once.
                if (_RecordingStart != value)
                {
                    _RecordingStart = value;

                    // Keeps the subject's recording date in step with the start time.
                    this.SubjectInfo.DateOfRecording = value;

                    SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the stop time of the recording.
        /// </summary>
        public DateTime? RecordingStop
        {
            get { return _RecordingStop; }
            set
            {
                // Early return on an unchanged value keeps InfoChanged quiet, for example when the
                // same stop time is written again.
                if (_RecordingStop == value)
                {
                    return;
                }

                _RecordingStop = value;
                SubjectInfo_PropertyChanged();
            }
        }

        /// <summary>
        /// Gets the durations, if it can be determined..
        /// </summary>
        public TimeSpan? RecordingDuration
        {
            get
            {
                // Read through the properties; if either end is null the duration is unknown.
                // Example: start 22:00 and stop 06:30 the next day give 8:30, while a stop before
                // the start gives a negative TimeSpan.
                if (RecordingStop == null || RecordingStart == null)
                {
                    return null;
                }
                return RecordingStop.Value - RecordingStart.Value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates the last time the recording was opened.
        /// </summary>
        public DateTime? LastReadDate
        {
            get { return this._LastReadDate; }
            set
            {
                // Same compare-then-notify pattern as the stop time.
                if (this._LastReadDate == value)
                {
                    return;
                }

                this._LastReadDate = value;

                SubjectInfo_PropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the database assigned Id for the recording.
        /// </summary>
        public string RecID
        {
            get { return this._RecID; }
            // Not notifying; Save fills this with a new GUID string when it is still null or
            // empty.
            set { this._RecID = value; }
        }

        /// <summary>
        /// Gets or sets the number of times the recording has been opened.
        /// </summary>
        public Int32 OpenCount
        {
            get
            {
                return this._openCount;
            }
            set
            {
                // Setting it raises no InfoChanged and leaves NeedsSaving unchanged.
                this._openCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of recording.
        /// </summary>
        public String Type
        {
            get { return _Type; }

            set
            {
                if (_Type == value)
                {
                    return;
                }

                _Type = value;

                this.SubjectInfo_PropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the tags for the recording.  Setting the tags format ensures proper formatting of the tags.
        /// </summary>
        public String RecordingTags
        {
            get { return _RecordingTags; }
            set
            {
                // Null and "" both normalize to String.Empty, and this branch notifies even when
                // the tags were already empty.
                if (value == null || value == "")
                {
                    _RecordingTags = string.Empty;
                    SubjectInfo_PropertyChanged();

                    return;
                }

                // Both ',' and ';' separate tags; empty pieces from doubled separators are skipped
                // below.
                string[] parts = value.Split(new[] { ',', ';' });

                List<String> unique_parts = new List<string>();

                foreach (string val in parts)
                {
                    // Duplicates are detected on the lower-case form, so "Sleep" and "sleep" count
                    // as one tag and the first occurrence keeps its position.
                    if (val.Length > 0
                        && !unique_parts.Contains(val.ToLower()))
                    {
                        unique_parts.Add(val.ToLower());
                    }
                }

                var SB = new StringBuilder();

                var first = true;

                foreach (var val in unique_parts)
                {
                    if (!first)
                    {
                        SB.Append(';');
                    }
                    first = false;
                    // Pieces are trimmed as they are joined. Example: "Sleep, Study;sleep" splits
                    // into "Sleep", " Study" and "sleep", keeps "sleep" and " study", and stores
                    // "sleep;study".
                    SB.Append(val.Trim());
                }

                var newVal = SB.ToString();

                // Notifies only when the normalized string differs, so setting "SLEEP;Study" over
                // a stored "sleep;study" raises nothing.
                if (_RecordingTags != newVal)
                {
                    _RecordingTags = newVal;
                    this.SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the recordings aliases.
        /// </summary>
        public Alias[] Aliases
        {
            // Returns a new array each time; changing it does not change the stored aliases.
            get { return _Aliases.ToArray(); }
            set
            {
                // The list is cleared in place rather than replaced.
                _Aliases.Clear();

                // A null value just leaves the list empty.
                if (value != null)
                {
                    foreach (Alias val in value)
                    {
                        Alias a = val;

                        // Only the first alias for each ChannelLabel is kept; later ones with the
                        // same label are dropped without notice.
                        Alias t = _Aliases.Find(alias => alias.ChannelLabel == a.ChannelLabel);

                        if (t == null)
                        {
                            _Aliases.Add(a);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the offsets in the recording info.
        /// </summary>
        public OffsetEntry[] Offsets
        {
            get
            {
                return _Offsets.ToArray();
            }
            set
            {
                // Unlike Aliases, offsets are added without removing duplicates; null leaves the
                // list empty, and neither setter raises InfoChanged.
                _Offsets.Clear();

                if (value != null)
                {
                    _Offsets.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Interface form; the setter casts to SubjectInfo and goes through the public setter, so
        /// the event wiring moves with it. A value of another ISubjectInfo type fails the cast with
        /// InvalidCastException.
        /// </summary>
        ISubjectInfo IRecordingInfo.SubjectInfo
        {
            get
            {
                return _SubjectInfo;
            }
            set
            {
                this.SubjectInfo = (SubjectInfo)value;
            }
        }

        /// <summary>
        /// Gets or sets the subject info for the recording.
        /// </summary>
        public SubjectInfo SubjectInfo
        {
            get { return _SubjectInfo; }
            set
            {
                // Reference change only. The handler is detached from the old subject before it is
                // attached to the new one, so the old object no longer marks this info dirty; null
                // is accepted and leaves no subscription.
                if (_SubjectInfo != value)
                {
                    if (_SubjectInfo != null)
                    {
                        _SubjectInfo.PropertyChanged -= SubjectInfo_PropertyChanged;
                    }

                    _SubjectInfo = value;

                    if (_SubjectInfo != null)
                    {
                        _SubjectInfo.PropertyChanged += SubjectInfo_PropertyChanged;
                    }
                    this.SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Hash of the recording location.
        /// </summary>
        public Int64 RecHash
        {
            // The location's Int32 hash widened to Int64; it follows whatever Location currently
            // holds.
            get { return this._Location.GetHashCode(); }
        }

        /// <summary>
        /// Event-handler form used for the subject's PropertyChanged; sender and args are ignored.
        /// </summary>
        void SubjectInfo_PropertyChanged(object Sender, EventArgs e)
        {
            _interpeted = true;

            if (InfoChanged != null)
            {
                InfoChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called by the notifying setters; it sets the dirty flag before raising InfoChanged, so
        /// handlers already see NeedsSaving as true.
        /// </summary>
        void SubjectInfo_PropertyChanged()
        {
            _interpeted = true;

            if (InfoChanged != null)
            {
                InfoChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the recording info is different from anything currently saved.
        /// </summary>
        public Boolean NeedsSaving { get { return _interpeted; } }

        /// <summary>
        /// Gets or sets a value that indicates whether the recording is folder based.
        /// </summary>
        public Boolean IsFolderBased
        {
            // Stored in _NotesExist with no change notification.
            get { return _NotesExist; }
            set { _NotesExist = value; }
        }

        IDeviceInfo IRecordingInfo.DeviceInfo
        {
            get
            {
                return _DeviceInfo;
            }
            set
            {
                // Assigned straight to the field, so setting through the interface raises no
                // InfoChanged, unlike the public DeviceInfo setter; the cast fails for any other
                // IDeviceInfo type.
                _DeviceInfo = (DeviceInfo)value;
            }
        }

        /// <summary>
        /// Gets or sets the device information for the recording
        /// </summary>
        public DeviceInfo DeviceInfo
        {
            get { return _DeviceInfo; }
            set
            {
                // Reference comparison; replacing the device object notifies.
                if (value != _DeviceInfo)
                {
                    _DeviceInfo = value;

                    SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the technician information for the recording.
        /// </summary>
        public TechnicianInfo TechnicianInfo
        {
            get { return _TechnicianInfo; }
            set
            {
                if (value != _TechnicianInfo)
                {
                    _TechnicianInfo = value;

                    SubjectInfo_PropertyChanged();
                }
            }
        }

        ITechnicianInfo IRecordingInfo.TechnicianInfo
        {
            get
            {
                return _TechnicianInfo;
            }
            set
            {
                // Uses 'as', so a value of another ITechnicianInfo type becomes null before it
                // reaches the public setter.
                TechnicianInfo = value as TechnicianInfo;
            }
        }

        /// <summary>
        /// Gets or sets the time zone the recording was done in.
        /// </summary>
        public String RecordingTimeZone
        {
            get { return _RecordingTimeZone; }
            // Notifies on every set, even when the value is unchanged.
            set { _RecordingTimeZone = value; SubjectInfo_PropertyChanged(); }
        }


        /// <summary>
        /// Gets or sets the recording location.
        /// </summary>
        public RecordingLocation Location
        {
            get { return this._Location; }
            // Not notifying; changing it also changes RecHash.
            set { this._Location = value; }
        }

        /// <summary>
        /// Saves the recording info to the computer.
        /// </summary>
        /// <param name="data">Data object used to save info.</param>
        public void Save(IData data)
        {
            // Cleared before the null check, so Save(null) still marks the info as saved without
            // writing anything.
            _interpeted = false;

            if (data == null)
            {
                return;
            }

            if (String.IsNullOrEmpty(_RecID))
            {
                // Assigned before the properties are built, so the new Id is both stored and kept
                // in _RecID.
                _RecID = Guid.NewGuid().ToString();
            }

            var Props = new Properties("Recording Info");

            // Nullable times go out as ticks with 0 for null; Load reverses this.
            Props.Add("RecordingStart", FieldType.DateTime, _RecordingStart.HasValue ? _RecordingStart.Value.Ticks : 0);
            Props.Add("RecordingStop", FieldType.DateTime, _RecordingStop.HasValue ? _RecordingStop.Value.Ticks : 0);
            Props.Add("RecID", FieldType.String, _RecID);
            Props.Add("Type", FieldType.String, _Type);
            Props.Add("RecordingTags", FieldType.String, _RecordingTags);
            Props.Add("LastReadDate", FieldType.DateTime, _LastReadDate.HasValue ? _LastReadDate.Value.Ticks : 0);
            Props.Add("OpenCount", FieldType.Int32, _openCount);
            Props.Add("RecordingTimeZone", FieldType.String, _RecordingTimeZone);
            // Booleans are written as Int32 1/0 here, but IncludeUprightPosition uses
            // FieldType.Boolean; Load reads each one back with its matching type.
            Props.Add("AdjustDaylightSavings", FieldType.Int32, _AdjustDaylightSavings ? 1 : 0);
            Props.Add("HasAudio", FieldType.Int32, _HasAudio ? 1 : 0);
            Props.Add("HasVideo", FieldType.Int32, _HasVideo ? 1 : 0);
            // Stored by enum name; Load parses it back case-insensitively.
            Props.Add("RecordingStatus", FieldType.String, _RecordingStatus.ToString());
            Props.Add("StudyType", FieldType.String, _StudyType);
            Props.Add("InterpretationNotes", FieldType.String, _InterpretationNotes);
            Props.Add("NotesExist", FieldType.Boolean, _IncludeUprightPosition);
            Props.Add("AHI", FieldType.Double, _AHI);
            Props.Add("AI", FieldType.Double, _AI);
            Props.Add("HI", FieldType.Double, _HI);
            Props.Add("ODI", FieldType.Double, _ODI);
            Props.Add("SignalQuality", FieldType.Double, _SignalQuality);
            Props.Add("LMI", FieldType.Double, _LMI);
            Props.Add("PLMI", FieldType.Double, _PLMI);

            // The main property set is written before the device, subject and technician, each of
            // which saves into the same data object.
            Props.Save(data);

            if (_DeviceInfo != null)
            {
                _DeviceInfo.Save(data);
            }

            if (_SubjectInfo != null)
            {
                _SubjectInfo.SaveProperties(data);
            }

            if (_TechnicianInfo != null)
            {
                _TechnicianInfo.Save(data);
            }
           
            // Stored aliases are deleted and rewritten so the store matches the in-memory list
            // exactly, including removals; offsets follow the same pattern below.
            data.DeleteAll<Alias>();

            foreach (var A in _Aliases)
            {
                data.Write(A);
            }

            data.DeleteAll<OffsetEntry>();
            foreach (var O in _Offsets)
            {
                data.Write(O);
            }
        }

        /// <summary>
        /// Loads recording information from file.
        /// </summary>
        /// <param name="data">Data object used to load info.</param>
        public void Load(IData data)
        {
            if (data == null)
            {
                return;
            }

            // Reads the same "Recording Info" set that Save writes; fields are assigned directly,
            // bypassing the notifying setters.
            var Props = Properties.Load(data, "Recording Info");

            // Each key is applied only if it is present with the expected field type; a missing
            // key leaves the current field value, such as the NaN default of SignalQuality.
            if (Props.ValueExists("RecordingStart", FieldType.DateTime))
            {
                Int64 T = (Int64)Props["RecordingStart"];

                _RecordingStart = null;

                // A stored 0 means no time; any other tick value becomes a DateTime with Kind
                // Unspecified.
                if (T != 0)
                {
                    _RecordingStart = new DateTime(T, DateTimeKind.Unspecified);
                }
            }

            if (Props.ValueExists("RecordingStop", FieldType.DateTime))
            {
                Int64 T = (Int64)Props["RecordingStop"];

                _RecordingStop = null;

                if (T != 0)
                {
                    _RecordingStop = new DateTime(T, DateTimeKind.Unspecified);
                }
            }

            if (Props.ValueExists("LastReadDate", FieldType.DateTime))
            {
                Int64 T = (Int64)Props["LastReadDate"];

                _LastReadDate = null;

                if (T != 0)
                {
                    _LastReadDate = new DateTime(T, DateTimeKind.Unspecified);
                }
            }

            if (Props.ValueExists("InterpretationNotes", FieldType.String))
            {
                _InterpretationNotes = (string)Props["InterpretationNotes"];
            }

            if (Props.ValueExists("RecordingTags", FieldType.String))
            {
                _RecordingTags = (String)Props["RecordingTags"];
            }

            if (Props.ValueExists("Type", FieldType.String))
            {
                _Type = (String)Props["Type"];
            }

            if (Props.ValueExists("RecID", FieldType.String))
            {
                _RecID = (String)Props["RecID"];
            }

            if (Props.ValueExists("OpenCount", FieldType.Int32))
            {
                // Read back as Int64 even though it was written as Int32, then narrowed to Int32.
                this._openCount = (Int32)((Int64)Props["OpenCount"]);
            }

            if (Props.ValueExists("RecordingTimeZone", FieldType.String))
            {
                this._RecordingTimeZone = (String)Props["RecordingTimeZone"];
            }

            if (Props.ValueExists("AdjustDaylightSavings", FieldType.Int32))
            {
                // Any nonzero stored value reads as true.
                this._AdjustDaylightSavings = (Int64)Props["AdjustDaylightSavings"] != 0;
            }

            if (Props.ValueExists("HasAudio", FieldType.Int32))
            {
                this._HasAudio = (Int64)Props["HasAudio"] != 0;
            }

            if (Props.ValueExists("HasVideo", FieldType.Int32))
            {
                this._HasVideo = (Int64)Props["HasVideo"] != 0;
            }

            if (Props.ValueExists("StudyType", FieldType.String))
            {
                this._StudyType = (String)Props["StudyType"];
            }

            if (Props.ValueExists("NotesExist", FieldType.Boolean))
            {
                this._IncludeUprightPosition = (Boolean)Props["NotesExist"];
            }

            if (Props.ValueExists("AHI", FieldType.Double))
            {
                this._AHI = (Double)Props["AHI"];
            }

            if (Props.ValueExists("AI", FieldType.Double))
            {
                this._AI = (Double)Props["AI"];
            }

            if (Props.ValueExists("HI", FieldType.Double))
            {
                this._HI = (Double)Props["HI"];
            }

            if (Props.ValueExists("ODI", FieldType.Double))
            {
                this._ODI = (Double)Props["ODI"];
            }

            if (Props.ValueExists("LMI", FieldType.Double))
            {
                this._LMI = (Double)Props["LMI"];
            }

            if (Props.ValueExists("PLMI", FieldType.Double))
            {
                this._PLMI = (Double)Props["PLMI"];
            }

            if (Props.ValueExists("SignalQuality", FieldType.Double))
            {
                this._SignalQuality = (Double)Props["SignalQuality"];
            }

            if (Props.ValueExists("RecordingStatus", FieldType.String))
            {
                try
                {
                    // Reset to Unknown before parsing; TryParse ignores case.
                    this._RecordingStatus = RecordingStatus.Unknown;

                    Enum.TryParse((String)Props["RecordingStatus"], true, out this._RecordingStatus);
                }
                catch
                {
                    this._RecordingStatus = RecordingStatus.Unknown;
                }
            }

            // Stored offsets and aliases are appended to the current lists with AddRange,
            // bypassing the de-duplicating Aliases setter.
            _Offsets.AddRange(data.All<OffsetEntry>().ConvertTo<OffsetEntry>());
            _Aliases.AddRange(data.All<Alias>().ConvertTo<Alias>());

            // The child objects created in the constructor load their own data from the same
            // store.
            this._DeviceInfo.Load(data);

            this._SubjectInfo.LoadProperties(data);

            this._TechnicianInfo.Load(data);
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the recording has audio track.
        /// </summary>
        public Boolean HasAudio
        {
            get
            {
                return this._HasAudio;
            }
            set
            {
                // Notifies only when the flag actually changes; the same holds for HasVideo,
                // AdjustDaylightSavings and Status.
                if (this._HasAudio != value)
                {
                    this._HasAudio = value;

                    this.SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the recording has video track.
        /// </summary>
        public Boolean HasVideo
        {
            get
            {
                return this._HasVideo;
            }
            set
            {
                if (this._HasVideo != value)
                {
                    this._HasVideo = value;

                    this.SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether to adjust for daylight savings times when opening the recording.
        /// </summary>
        public Boolean AdjustDaylightSavings
        {
            get
            {
                return this._AdjustDaylightSavings;
            }
            set
            {
                if (this._AdjustDaylightSavings != value)
                {
                    this._AdjustDaylightSavings = value;

                    this.SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the recording interpretation status.
        /// </summary>
        public RecordingStatus Status
        {
            get { return _RecordingStatus; }
            set
            {
                if (_RecordingStatus != value)
                {
                    _RecordingStatus = value;

                    this.SubjectInfo_PropertyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the interpretation notes for the study.
        /// </summary>
        public String InterpretationNotes
        {
            get { return this._InterpretationNotes; }
            set
            {
                // Notifies on every set, unlike the compare-first setters.
                this._InterpretationNotes = value;

                this.SubjectInfo_PropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets a value that indicate whether patients upright position should be included in the analysis.
        /// </summary>
        public Boolean IncludeUprightPosition
        {
            get { return this._IncludeUprightPosition; }
            // Notifies on every set; persisted under the "NotesExist" key.
            set { this._IncludeUprightPosition = value; this.SubjectInfo_PropertyChanged(); }
        }

        /// <summary>
        /// Tag attached to recording info.
        /// </summary>
        public object Tag
        {
            get
            {
                return this._Tag;
            }
            set
            {
                // Holds any caller object; it is not written by Save.
                this._Tag = value;
            }
        }

        /// <summary>
        /// Updates the recording info start and stop times based on the sessions contained within the recording.
        /// </summary>
        public void UpdateStartAndStopTimes()
        {
        }


        /// <summary>
        /// Recording Apnea Hypopnea Index
        /// </summary>
        public double AHI
        {
            get
            {
                return this._AHI;
            }
            set
            {
                // The index setters store values without notification, so changing them leaves
                // NeedsSaving unchanged until some notifying change occurs.
                _AHI = value;
            }
        }

        /// <summary>
        /// Recording Apnea Index
        /// </summary>
        public double AI
        {
            get
            {
                return this._AI;
            }
            set
            {
                _AI = value;
            }
        }

        /// <summary>
        /// Hypopnea Index
        /// </summary>
        public double HI
        {
            get
            {
                return this._HI;
            }
            set
            {
                _HI = value;
            }
        }

        /// <summary>
        /// Recording Oxygen Desaturation Index
        /// </summary>
        public double ODI
        {
            get
            {
                return this._ODI;
            }
            set
            {
                _ODI = value;
            }
        }

        /// <summary>
        /// Leg Movement Index
        /// </summary>
        public double LMI
        {
            get
            {
                return this._LMI;
            }
            set
            {
                _LMI = value;
            }
        }

        /// <summary>
        /// Periodic Leg Movement Index
        /// </summary>
        public double PLMI
        {
            get
            {
                return this._PLMI;
            }
            set
            {
                _PLMI = value;
            }
        }

        /// <summary>
        /// Recording average signal quality in percentage format.  Should be a numeric value between 0,100.
        /// </summary>
        public double SignalQuality
        {
            get
            {
                return this._SignalQuality;
            }
            set
            {
                // Stored as given, with no range check here.
                this._SignalQuality = value;
            }
        }

        /// <summary>
        /// Gets a string containing the study type.
        /// </summary>
        public String StudyType
        {
            get
            {
                return this._StudyType;
            }
            set
            {
                // Not notifying; Save writes it and Load restores it as a string.
                this._StudyType = value;
            }
        }
    }
}
