/*
 * Gives format-specific recording readers a common base. Derived classes override the OnLoad
 * hooks, and this class runs them in a fixed order and builds the result. Constructing with a
 * storage calls BaseInit, which asks the subclass for recording info and otherwise makes a
 * placeholder named after the storage. LoadData fills containers the caller owns, as chosen by
 * LoadOptions. LoadRecording creates fresh containers, fills them through LoadData and wraps them
 * in a Recording together with the collected file list. _isLoaded makes repeated LoadData calls on
 * one instance do nothing, and _isInfoLoaded records whether the format supplied the info rather
 * than the placeholder.
 */
namespace BraneRix.DataEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using log4net;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;
    using Lorvitor.ScoringEngine;

    /// <summary>
    /// Subclasses supply Type, IsNativeFormat, IsFolderBased and Version, and override only the
    /// loaders their format needs; every default hook does nothing or returns null.
    /// </summary>
    public abstract class ScanResult : IScanResult
    {
        /// <summary>
        /// Set only by BaseInit and null until then, so Info, ScanType, Path, StoragePath and
        /// LoadRecording need BaseInit to have run first.
        /// </summary>
        protected RecordingInfo _recordingInfo;

        /// <summary>
        /// True when OnLoadRecordingInfo returned info or a later subject-info load succeeded;
        /// false while the placeholder built from the storage name is in use.
        /// </summary>
        protected bool _isInfoLoaded;

        private static ILog _logger = LogManager.GetLogger(typeof(ScanResult));

        /// <summary>
        /// Set after any LoadData pass that completes, including SubjectInfo-only and Files-only
        /// passes, so a later call with other options returns at once and loads nothing more.
        /// </summary>
        private bool _isLoaded;
        private ILoadLogger _loadLogger;
        /// <summary>
        /// Holds paths added through AddFile in insertion order, with no null, empty or exactly
        /// repeated entries; Files and DataFiles hand out array copies.
        /// </summary>
        private readonly List<string> _files;

        /// <summary>
        /// This is the type of Scan. Examples include SPS, FlowWizard, etc.
        /// </summary>
        protected abstract string Type { get; }

        public string ScoringOwner { get; set; } = "";

        public abstract bool IsNativeFormat { get; }

        /// <summary>
        /// If this property is true, it means that the data files for this recording are stored in a folder.  This
        /// is the case for the SPS and the OPS.  Most other formats don't use this as they embed all of their data within
        /// a single storage medium.
        /// </summary>
        public abstract bool IsFolderBased { get; }

        /// <summary>
        /// The version of the program at the time this result was saved.  You can get a bit of a 'history' of recordings by reading the version that was used for each file.
        /// </summary>
        public abstract Version Version { get; }

        /// <summary>
        /// Leaves _recordingInfo null; a subclass using this constructor must call BaseInit itself
        /// before the info-based members are read.
        /// </summary>
        protected ScanResult()
        {
            _files = new List<string>();
        }

        protected ScanResult(IRecordingStorage storage) : this()
        {
            BaseInit(storage);
        }

        /// <summary>
        /// Builds _recordingInfo from the subclass hook, or falls back to a placeholder whose
        /// subject FirstName and ID both equal storage.RecordingName, e.g. a storage named "Night1"
        /// gives a subject "Night1".
        /// </summary>
        protected void BaseInit(IRecordingStorage storage)
        {
            _recordingInfo = OnLoadRecordingInfo(storage);
            _isInfoLoaded = true;

            if (_recordingInfo == null)
            {
                var recording = new RecordingInfo(storage)
                {
                    Type = Type,
                    SubjectInfo =
                    {
                        FirstName = storage.RecordingName,
                        ID = storage.RecordingName
                    }
                };
                _recordingInfo = recording;
                // Reset here because the flag was set true before the null check; only the
                // fallback path ends with false.
                _isInfoLoaded = false;
            }

            // Runs after both branches, so the subclass's IsFolderBased always overrides whatever
            // the loaded info held.
            _recordingInfo.IsFolderBased = IsFolderBased;
        }

        /// <summary>
        /// The default completed null result makes LoadData keep the existing subject info
        /// unchanged.
        /// </summary>
        protected virtual Task<SubjectInfo> OnLoadSubjectInfo()
        {
            return Task.FromResult((SubjectInfo) null);
        }

        protected virtual RecordingInfo OnLoadRecordingInfo(IRecordingStorage storage)
        {
            return null;
        }

        public string ScanType => Info.Type;

        /// <summary>
        /// Type is written back on every read, so the info always reports this class's Type even if
        /// loaded info held another value; ScanType reads through here as well.
        /// </summary>
        public virtual IRecordingInfo Info
        {
            get
            {
                _recordingInfo.Type = Type;
                return _recordingInfo;
            }
        }

        /// <summary>
        /// Loads signals, markers, parameters, media and events; subject info is still loaded at
        /// the end of the full overload because neither SubjectInfo nor Files is set.
        /// </summary>
        public virtual async Task LoadData(ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels,
            IDeviceEvents deviceEvents, CancellationToken cancellationToken)
        {
            await LoadData(LoadOptions.Signals | LoadOptions.Markers | LoadOptions.Parameters | LoadOptions.Media | LoadOptions.Events,
                signals, scorings, mediaChannels, deviceEvents, cancellationToken);
        }

        protected void LogAction(string action)
        {
            // Does nothing when no LoadLogger has been assigned.
            _loadLogger?.LogAction(action);
        }

        /// <summary>
        /// The SubjectInfo flag is checked first and, if set, loads only subject info; the Files
        /// flag comes next and is just as exclusive. For example Signals|Files loads only files.
        /// Otherwise the set steps run in the order signals, parameters, markers, events, media,
        /// followed by subject info.
        /// </summary>
        public virtual async Task LoadData(LoadOptions options, ISignals signals, TemporaryScorings scorings, IMediaChannels mediaChannels, IDeviceEvents deviceEvents, CancellationToken cancellationToken)
        {
            if (_isLoaded)
                return;

            LogAction(string.Format(Strings.LoadingRecording, Type));

            if ((options & LoadOptions.SubjectInfo) == LoadOptions.SubjectInfo)
            {
                var info = await OnLoadSubjectInfo();
                if (info != null)
                {
                    _isInfoLoaded = true;
                    _recordingInfo.SubjectInfo = info;
                }

                _isLoaded = true;
                return;
            }

            if ((options & LoadOptions.Files) == LoadOptions.Files)
            {
                OnLoadFiles();
                _isLoaded = true;
                return;
            }

            if ((options & LoadOptions.Signals) == LoadOptions.Signals)
            {
                LogAction(Strings.LoadingWaveforms);
                // Duplicate signal types are disallowed only while the hook adds signals, and are
                // allowed again afterwards.
                signals.AllowDuplicateSignalTypes = false;
                // The containers are passed by ref, so a hook may replace them; the later steps of
                // this call use the replacement, but the caller's own reference is not changed.
                OnLoadSignals(ref scorings, ref signals);
                signals.AllowDuplicateSignalTypes = true;
            }

            if ((options & LoadOptions.Parameters) == LoadOptions.Parameters)
            {
                LogAction(Strings.LoadingParameters);
                signals.AllowDuplicateSignalTypes = false;
                OnLoadParameters(ref scorings, ref signals);
                signals.AllowDuplicateSignalTypes = true;
            }

            if ((options & LoadOptions.Markers) == LoadOptions.Markers)
            {
                LogAction(Strings.LoadingMarkers);
                // Markers run after the signal and parameter steps, so the hook receives the
                // signals those steps filled.
                await OnLoadMarkers(scorings, signals, cancellationToken);
            }

            if ((options & LoadOptions.Events) == LoadOptions.Events)
            {
                OnLoadDeviceEvents(ref deviceEvents);
            }

            if ((options & LoadOptions.Media) == LoadOptions.Media)
            {
                // Media loads on a thread-pool task. Any exception from OnLoadMedia is logged and
                // swallowed, so a media failure does not stop the subject-info step. A token
                // cancelled before the task starts makes the await throw.
                await Task.Run(() =>
                {
                    LogAction(Strings.LoadingMediaFiles);
                    try
                    {
                        OnLoadMedia(ref mediaChannels);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(
                            $"Error when loading media files", e);

                    }
                }, cancellationToken);
            }

            LogAction(Strings.LoadingPatientInfo);
            // A null result keeps the placeholder or the previously loaded subject info.
            var subjectInfo = await OnLoadSubjectInfo();
            if (subjectInfo != null)
            {
                _isInfoLoaded = true;
                _recordingInfo.SubjectInfo = subjectInfo;
            }

            // Reached only when no step threw, so after a failure _isLoaded stays false and the
            // load can be called again.
            _isLoaded = true;
        }

        public async Task<IRecording> LoadRecording(CancellationToken cancellationToken)
        {
            return await LoadRecording(LoadOptions.Signals | LoadOptions.Markers | LoadOptions.Parameters | LoadOptions.Media | LoadOptions.Events,
                cancellationToken);
        }

        /// <summary>
        /// The device events go to both the Scorings constructor and LoadData. The Recording
        /// receives the scorings through scoringsTemp.Source and the file list as a copy from
        /// Files.
        /// </summary>
        public virtual async Task<IRecording> LoadRecording(LoadOptions options, CancellationToken cancellationToken)
        {
            IDeviceEvents deviceEvents = new WritableDeviceEvents();
            ISignals signals = new Signals();
            IScorings scorings = new Scorings(deviceEvents, scoringOwner: "");
            TemporaryScorings scoringsTemp = new TemporaryScorings(scorings);
            var mediaChannels = new MediaChannels();

            await LoadData(options, signals, scoringsTemp, mediaChannels, deviceEvents, cancellationToken);

            // Because LoadData returns early once _isLoaded is set, a second LoadRecording on the
            // same instance wraps freshly created containers that nothing filled.
            return new global::BraneRix.DataEngine.Recording(_recordingInfo, signals, scoringsTemp.Source,
                mediaChannels, Files);
        }

        public string Path => _recordingInfo.Storage.Directory;

        public virtual string StoragePath => _recordingInfo.Storage.StoragePath;

        public virtual bool HasALocalDatabase => true;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked.  Locking a recording will prevent all modification
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsLocked { get; set; }

        protected virtual Task OnLoadMarkers(TemporaryScorings scorings, ISignals signals,
            CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        protected virtual void OnLoadSignals(ref TemporaryScorings scorings, ref ISignals signals)
        {
        }

        protected virtual void OnLoadParameters(ref TemporaryScorings scorings, ref ISignals signals)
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

        public ILoadLogger LoadLogger
        {
            get => _loadLogger;
            set => _loadLogger = value;
        }

        /// <summary>
        /// A null or empty array is ignored; each name then goes through AddFile's filtering.
        /// </summary>
        protected void AddFiles(string[] filenames)
        {
            if (filenames == null || filenames.Length == 0)
                return;

            foreach (var s in filenames)
            {
                AddFile(s);
            }
        }

        /// <summary>
        /// The duplicate check is an ordinal, case-sensitive comparison, so "A.ndf" and "a.ndf" are
        /// both kept.
        /// </summary>
        protected void AddFile(string filename)
        {
            if(string.IsNullOrEmpty(filename))
                return;
            if (_files.Contains(filename))
                return;
            _files.Add(filename);
        }

        protected void RemoveFile(string filename)
        {
            _files.Remove(filename);
        }

        public virtual string[] DataFiles
        {
            get
            {
                // The extension match is case-sensitive: "night.ndf" is included, "night.NDF" is
                // not.
                return _files.Where(x => System.IO.Path.GetExtension(x) == ".ndf").ToArray();
            }
        }

        public virtual string[] Files
        {
            get
            {
                return _files.ToArray();
            }
        }

        public bool IsInfoLoaded => _isInfoLoaded;
        public virtual Task<bool> IsDataReady => Task.FromResult(true);

        /// <summary>
        /// Indicates whether a recording is correct.  If polysmith is holding onto a file, it may not count the file size correctly, so it is not correct.
        /// </summary>
        public virtual Task<bool> IsDataCorrect => Task.FromResult(true);

        public virtual RecordingTemplate GetRecordingTemplate()
        {
            return null;
        }
    }
}
