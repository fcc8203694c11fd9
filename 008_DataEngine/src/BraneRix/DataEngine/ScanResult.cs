/*
 * Describes one recording found at a location and loads its contents on demand. The constructor
 * builds its RecordingInfo through two virtual hooks and falls back to defaults taken from the
 * location's recording name. LoadData runs a subclass's OnLoad hooks in a fixed order chosen by
 * LoadOptions flags, and the _isLoaded flag means only the first call does any work. LoadRecording
 * creates empty containers, fills them through LoadData and wraps them, with the collected file
 * list, in a Recording. CreateRecording instead builds signals through a writable format and fills
 * only markers and device events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using System.IO;

namespace BraneRix.DataEngine
{
    public abstract class ScanResult : IScanResult
    {
        /// <summary>
        /// Shared with subclasses; Info, Path and RecordingName all read this one object.
        /// </summary>
        protected RecordingInfo _recordingInfo;
        /// <summary>
        /// True when either hook supplied data; false only when both hooks returned null and
        /// defaults were used.
        /// </summary>
        protected bool _isInfoLoaded;
        private bool _isLoaded = false;
        /// <summary>
        /// Files collected through AddFile, kept in insertion order without duplicates or empty
        /// names.
        /// </summary>
        private readonly List<string> _files;
        private ILogger _logger;
        private ILoadLogger _loadLogger;
        private string _owner = string.Empty;

        protected abstract string Type
        {
            get;
        }

        public abstract bool IsNativeFormat
        {
            get;
        }

        public abstract bool IsFolderBased
        {
            get;
        }

        public abstract System.Version Version
        {
            get;
        }

        /// <summary>
        /// The hooks called here are virtual, so overrides run before the subclass constructor body
        /// and can rely only on state set by field initializers.
        /// </summary>
        public ScanResult(RecordingLocation location)
        {
            _files = new List<string>();

            // Read the general template
            _recordingInfo = OnLoadRecordingInfo(location);
            _isInfoLoaded = true;
            // A null result from the hook means no stored info, so defaults are built from the
            // location, with its recording name used as both the subject's first name and its ID.
            if (_recordingInfo == null)
            {
                _recordingInfo = new RecordingInfo(location);
                _recordingInfo.Type = Type;

                // Default the recording and subject to the name
                _recordingInfo.SubjectInfo.FirstName = location.RecordingName;
                _recordingInfo.SubjectInfo.ID = location.RecordingName;
                _isInfoLoaded = false;
            }

            // Set the isFolder based to determine the source path
            _recordingInfo.IsFolderBased = IsFolderBased;

            // Read the subject
            SubjectInfo subjectInfo = OnLoadSubjectInfo();
            // A subject from the hook replaces the default or loaded subject, and it counts as
            // loaded info even when the recording info was defaulted.
            if (subjectInfo != null)
            {
                _isInfoLoaded = true;
                _recordingInfo.SubjectInfo = subjectInfo;
            }
        }

        public string ScoringOwner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
            }
        }

        protected virtual SubjectInfo OnLoadSubjectInfo()
        {
            return null;
        }

        protected virtual RecordingInfo OnLoadRecordingInfo(RecordingLocation location)
        {
            return null;
        }

        #region IScanResult Members
        /// <summary>
        /// The format
        /// </summary>
        public string ScanType
        {
            get
            {
                return Info.Type;
            }
        }

        /// <summary>
        /// Type is written back on every read, so the subclass's Type replaces whatever type the
        /// loaded info carried; ScanType reads it through here.
        /// </summary>
        public virtual IRecordingInfo Info
        {
            get
            {
                _recordingInfo.Type = Type;
                return _recordingInfo;
            }
        }

        public virtual void LoadData(ref ISignals signals, ref ScoringsTemp scorings, ref IMediaChannels mediaChannels, ref IDeviceEvents deviceEvents)
        {
            LoadData(LoadOptions.All, ref signals, ref scorings, ref mediaChannels, ref deviceEvents);
        }

        /// <summary>
        /// Logging is optional; without a LoadLogger, progress messages are dropped.
        /// </summary>
        protected void LogAction(string action)
        {
            if (_loadLogger != null)
            {
                _loadLogger.LogAction(action);
            }
        }

        /// <summary>
        /// Each flag is tested as a full mask, so a composite option matches only when all of its
        /// bits are set. Because of the guard, a later call with different options does nothing:
        /// loading Markers first and then Waveforms leaves the waveforms unloaded.
        /// </summary>
        public virtual void LoadData(LoadOptions options, ref ISignals signals, ref ScoringsTemp scorings, ref IMediaChannels mediaChannels, ref IDeviceEvents deviceEvents)
        {
            if (_isLoaded)
            {
                // Don't load it more than once
                return;
            }

            LogAction(string.Format(Strings.LoadingRecording, Type));

            // Is it full load?
            if ((options & LoadOptions.Files) == LoadOptions.Files)
            {
                OnLoadFiles();
                _isLoaded = true;
                // When it's full load, other values are ignored
                return;
            }

            // Load Signals Data
            if ((options & LoadOptions.Waveforms) == LoadOptions.Waveforms)
            {
                LogAction(Strings.LoadingWaveforms);
                // Duplicate signal types are refused only while the hook adds signals, and they
                // are allowed again for later additions.
                signals.AllowDuplicateSignalTypes = false;
                OnLoadSignals(ref scorings, ref signals);
                signals.AllowDuplicateSignalTypes = true;
                CreateGenericChannels(signals);
            }

            // Load Params Data
            if ((options & LoadOptions.Parameters) == LoadOptions.Parameters)
            {
                LogAction(Strings.LoadingParameters);
                signals.AllowDuplicateSignalTypes = false;
                OnLoadParameters(ref scorings, ref signals);
                signals.AllowDuplicateSignalTypes = true;
            }

            // Load Markers
            if ((options & LoadOptions.Markers) == LoadOptions.Markers)
            {
                LogAction(Strings.LoadingMarkers);
                OnLoadMarkers(ref scorings, ref signals);
            }

            // Device events load without a progress message.
            if ((options & LoadOptions.Events) == LoadOptions.Events)
            {
                OnLoadDeviceEvents(ref deviceEvents);
            }

            if ((options & LoadOptions.Media) == LoadOptions.Media)
            {
                // Any exception from media loading is caught and ignored, so the load still
                // finishes and _isLoaded is set.
                try
                {
                    LogAction(Strings.LoadingMediaFiles);
                    OnLoadMedia(ref mediaChannels);
                }
                catch
                {
                }
            }

            _isLoaded = true;
        }

        public IRecording LoadRecording()
        {
            return LoadRecording(LoadOptions.All);
        }

        /// <summary>
        /// The same WritableDeviceEvents instance goes to the scorings and to LoadData, so unless a
        /// hook replaces the reference, the scorings see the events that OnLoadDeviceEvents adds.
        /// The Recording receives scorings.Source and a copy of the file list taken after loading.
        /// </summary>
        public IRecording LoadRecording(LoadOptions options)
        {
            // Load the needed IRecording components
            IDeviceEvents events = new WritableDeviceEvents();
            ISignals signals = new Signals();
            ScoringsTemp scorings = new ScoringsTemp(new BraneRix.ScoringEngine.Scorings(events, _logger, string.Empty));
            IMediaChannels mediaChannels = new MediaChannels(_logger);

            LoadData(options, ref signals, ref scorings, ref mediaChannels, ref events);

            IRecording recording = new Recording(_recordingInfo, signals, scorings.Source, mediaChannels, Files);

            return recording;
        }

        /// <summary>
        /// Reads the location of the info object, which CreateRecording can replace.
        /// </summary>
        public string Path
        {
            get
            {
                return _recordingInfo.Location.Directory;
            }
        }

        public string RecordingName
        {
            get
            {
                return _recordingInfo.Location.RecordingName;
            }
        }

        #endregion

        #region Virtual read functions

        protected virtual void OnLoadMarkers(ref ScoringsTemp scorings, ref ISignals signals)
        {
        }

        protected virtual void OnLoadSignals(ref ScoringsTemp scorings, ref ISignals signals)
        {
        }

        protected virtual void OnLoadParameters(ref ScoringsTemp scorings, ref ISignals signals)
        {
        }

        protected virtual void OnLoadMedia(ref IMediaChannels mediaChannels)
        {
        }

        protected virtual void OnLoadDeviceEvents(ref IDeviceEvents deviceEvents)
        {
        }

        protected virtual void OnLoadFiles()
        {
        }
        #endregion

        /// <summary>
        /// Collects the type of each signal in order; a null collection gives an empty array.
        /// </summary>
        private static SignalType[] CreateGenericChannels(ISignals signals)
        {
            List<SignalType> channels = new List<SignalType>();
            if (signals != null)
            {
                foreach (ISignal signal in signals)
                {
                    channels.Add(signal.Type);
                }
            }
            return channels.ToArray();
        }

        public ILoadLogger LoadLogger
        {
            get
            {
                return _loadLogger;
            }
            set
            {
                _loadLogger = value;
            }
        }

        #region ICanCreateRecording Members

        #region Files

        /// <summary>
        /// Adds multiple files to the file list
        /// </summary>
        /// <param name="filenames"></param>
        protected void AddFiles(string[] filenames)
        {
            // A null or empty array adds nothing; each name then passes through AddFile's
            // filtering.
            if (filenames != null && filenames.Length > 0)
            {
                foreach (string filename in filenames)
                {
                    AddFile(filename);
                }
            }
        }

        /// <summary>
        /// Adds a single file to the file list
        /// </summary>
        /// <param name="filename"></param>
        protected void AddFile(string filename)
        {
            // Null or empty names are skipped, and so are exact duplicates under default
            // case-sensitive string equality, so the list keeps first-seen order.
            if (!string.IsNullOrEmpty(filename) && !_files.Contains(filename))
            {
                _files.Add(filename);
            }
        }

        /// <summary>
        /// Removes the first equal entry; a name that is absent leaves the list unchanged.
        /// </summary>
        protected void RemoveFile(string filename)
        {
            _files.Remove(filename);
        }

        public virtual string[] DataFiles
        {
            get
            {
                // Path.GetExtension returns the extension with its leading dot, and the comparison
                // is case-sensitive, so the same extension in upper case is not matched.
                return _files.Where(b => System.IO.Path.GetExtension(b) == ".abc").ToArray();
            }
        }

        public virtual string[] Files
        {
            get
            {
                // Returns a copy, so callers cannot change the internal list.
                return _files.ToArray();
            }
        }

        #endregion Files
        public ILogger Logger
        {
            get
            {
                return _logger;
            }
            set
            {
                _logger = value;
            }
        }

        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }
        }

        public bool IsInfoLoaded
        {
            get
            {
                return _isInfoLoaded;
            }
        }

        /// <summary>
        /// The base version returns null; CreateRecording passes this result to the writable format
        /// as its template.
        /// </summary>
        public virtual RecordingTemplate GetRecordingTemplate()
        {
            return null;
        }

        /// <summary>
        /// With the base Info, the cast yields this object's own info, so the new Location also
        /// changes Path for this scan result. Signals come from the format rather than from
        /// OnLoadSignals. Only markers and device events are loaded, media stays empty and no file
        /// list is passed, and a format that creates no signals makes the method return null.
        /// </summary>
        public virtual IRecording CreateRecording(string destinationPath, IWriteableFileFormat writableFormat)
        {
            RecordingTemplate template = GetRecordingTemplate();
            ISignals signals = writableFormat.CreateSignals(destinationPath, template, true, false);

            if (signals.Count > 0)
            {
                IDeviceEvents events = new WritableDeviceEvents();
                RecordingInfo info = (RecordingInfo)this.Info;
                info.Location = new RecordingLocation(destinationPath, info.Location.RecordingName);
                ScoringsTemp scorings = new ScoringsTemp(new BraneRix.ScoringEngine.Scorings(events, _logger, string.Empty));
                IMediaChannels mediaChannels = new MediaChannels(_logger);

                OnLoadMarkers(ref scorings, ref signals);
                OnLoadDeviceEvents(ref events);

                return new Recording(info, signals, scorings.Source, mediaChannels, null);
            }
            return null;
        }
        #endregion
    }
}
