using log4net;
using System;
using System.IO;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    /// <summary>
    /// Loads the recording object given an scan result and a workspace.
    /// </summary>
    public sealed class LoadManager
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LoadManager));

        bool _definedPeriodFromSignals;

        IScanResult _scanResult;
        IRecording _result;

        readonly IWorkspace _workspace;
        readonly bool _persistDerivedSignals;

        /// <summary>
        /// Creates a new instance of the LoadManager.
        /// </summary>
        /// <param name="scanResult">The scan result to load the data from.</param>
        /// <param name="workspace">The workspace to load into.</param>
        /// <param name="persistDerivedSignals">Determines whether the load manager persists all derived signals that won't be able to be played by signal src.</param>
        public LoadManager(IScanResult scanResult, IWorkspace workspace, bool persistDerivedSignals)
        {
            _scanResult = scanResult;
            _workspace = workspace;
            _persistDerivedSignals = persistDerivedSignals;
        }

        /// <summary>
        /// The resulting recording after calling Load().
        /// </summary>
        public IRecording Recording { get { return _result;} }

        /// <summary>
        /// Loads the given scanResult.
        /// </summary>
        public void Load()
        {
            if (null == _scanResult) return;

            // Validate is not called here, so a null recording only shows up when Validate runs or
            // when Recording is read.
            _result = _scanResult.LoadRecording();

            DoLoad();
        }

        /// <summary>
        /// Determines whether the recording bounds are defined by the load from the signals ignoring markers,
        /// or if the markers are considered in this determination.
        /// </summary>
        public bool RecordingPeriodIsDefinedBySignalsOnly
        {
            get { return _definedPeriodFromSignals; }
            set { _definedPeriodFromSignals = value; }
        }

		/// <summary>
		/// Validates that the recording is read to be played back. This includes 
		/// the following checks: recording is valid, at least one signal is defined, 
		/// recording time is defined.
		/// </summary>
        public void Validate()
        {
            if (null == _result) {
                log.Error(Strings.LoadFailedRecordingNotDefined);
                throw new NullReferenceException();
            }

            if (_result.Signals.Count == 0) {
                log.Error(Strings.LoadFailedNoSignalsDefined);
                throw new InvalidOperationException();
            }

            if (_result.StartTime == DateTime.MaxValue) {
                log.Error(Strings.LoadFailedNoStartTimeDefined);
                throw new InvalidOperationException();
            }
        }

		/// <summary>
		/// Calls to populate the recording fields with their properties.
		/// </summary>
        private void DoLoad()
        {
            if (null == _result) return;
            
            try
            {
                // A recording with no stored zone is treated as recorded in the local zone, and
                // the daylight-savings flag is taken from the first signal when it supports that;
                // any failure here is swallowed.
                if (string.IsNullOrEmpty(_result.Info.RecordingTimeZone))
                {
                    _result.Info.RecordingTimeZone = TimeZoneInformation.CurrentTimeZone.Name;

                    if (_result.Signals.Count > 0 && _result.Signals[0] is ITimeZoneDependancy)
                        _result.Info.AdjustDaylightSavings = ((ITimeZoneDependancy)_result.Signals[0]).AdjustDaylightSavings;
                }

            } catch { }


            // This has to be set before the time-zone adjustment and offsets, because those use
            // the signals' start time.
            _result.Signals.DefineRecordingPeriodFromSignals = _definedPeriodFromSignals;

            // Apply the time zone differences for the recording and its signals / media parts
            AdjustInformationBasedOnTimeZone();

            SignalUtility.ApplyOffsets(_result);
            // The cached start time is cleared after the offsets are applied, so later reads take
            // the shifted times.
            _result.Signals.ResetStartTimeCache();

            _result.Signals.AutomaticallyCreateRereferenceSignals = true;
            SetupFactories();
            UpdateRecordingProperties();
            UpdateOpenCount();
        }

		/// <summary>
		/// Makes the signal manager factory and assigns it to the recording.
		/// </summary>
        private void SetupFactories()
        {
            if (null != _workspace)
            {
                _result.Signals.Factory = new SignalManager();

                // Sets up the ability to create new Source signals for filter signals that can't be played
                // natively by sigsrc.
                if (_persistDerivedSignals && _result.Signals.Count > 0)
                    _result.Signals.Factory.SetWritableFileFormat(GetPlugin(_result.Signals[0]), _result.Location.Directory);

                _result.Signals.Factory.SetDerivedSignalPlugins(_workspace.Application.Plugins.FindByType(PluginType.DerivedSignal));
            }
        }

		/// <summary>
		/// Finds the file format that the signal came from. If signal is not a source
		/// signal, it attempts to get the source plugin.
		/// 
		/// Example: filterSignal -> wavesfilt -> wavesrec (the format of interest)
		/// </summary>
		/// <param name="signal">The signal of source file format.</param>
		/// <returns>
		/// The file format of the signal.
		/// </returns>
        private IWriteableFileFormat GetPlugin(ISignal signal)
        {
            ISignal actualSignal = signal;
            // As the code stands, GetSource is called only when the signal is already a source
            // signal.
            if (signal is ISourceSignal) 
				actualSignal = signal.GetSource();
			
            return _workspace.Application.Plugins.FindByType(PluginType.SignalType).OfType<IWriteableFileFormat>()
                .FirstOrDefault(p=>p.IsSupported(actualSignal));
        }

		/// <summary>
		/// Updates the recording properties in order to persist them to an FPIF.
		/// </summary>
        private void UpdateRecordingProperties()
        {
            RecordingInfo recordingInfo = (_result.Info as RecordingInfo);
            if (null == recordingInfo) return;

            recordingInfo.IsFolderBased = _scanResult.IsFolderBased;
            DateTime start = _result.Signals.StartTime;

            // MinValue and MaxValue mark an undefined time and are never stored in the info.
            if (start > DateTime.MinValue && start < DateTime.MaxValue)
                recordingInfo.RecordingStart = _result.Signals.StartTime;

            DateTime stop = _result.Signals.StopTime;

            if (stop > DateTime.MinValue && stop < DateTime.MaxValue)
                recordingInfo.RecordingStop = _result.Signals.StopTime;
        }

		/// <summary>
		/// Updates the open count and last read date of the recording.
		/// </summary>
        private void UpdateOpenCount()
        {
            _result.Info.OpenCount += 1;
            _result.Info.LastReadDate = DateTime.Now;
        }

		/// <summary>
		/// Sets the time zone offset on the signals and media parts so that they can adjust accordingly.
		/// </summary>
        private void AdjustInformationBasedOnTimeZone()
        {
            try
            {
                TimeSpan offset = GetTimeBasedOffset();

                // A zero offset leaves every signal and media part untouched.
                if (offset.Ticks == 0)
                    return;

                foreach (var signal in _result.Signals)
                    AdjustInformationBasedOnTimeZone(signal, offset);

                foreach (var part in _result.MediaChannels.SelectMany(p => p.Parts))
                    AdjustInformationBasedOnTimeZone(part, offset);

            }
            catch { }
        }

		/// <summary>
		/// Sets the time zone for each signal so that they can adjust the time accordingly.
		/// </summary>
		/// <param name="obj">The signal to be set with time zone properties.</param>
		/// <param name="offset">The time offset.</param>
        private static void AdjustInformationBasedOnTimeZone(object obj, TimeSpan offset)
        {
            if (null == obj || !(obj is ITimeZoneDependancy))
                return;

            ITimeZoneDependancy dep = (obj as ITimeZoneDependancy);
            
            // Objects that do not depend on the time zone keep their current offset.
            if (dep.TimeZoneDependant)
				dep.TimeZoneOffset = offset;
        }

		/// <summary>
		/// Determines the offset to be used based on the time zone information.
		/// </summary>
		/// <returns>
		/// The amount of hours/minutes to shift.
		/// </returns>
        private TimeSpan GetTimeBasedOffset()
        {
            TimeSpan offset = TimeSpan.Zero;

            // Local offset from UTC at the recording start, with daylight saving applied for that
            // date.
            TimeSpan localOffset = TimeZoneInformation.CurrentTimeZone.FromUniversalTime(_result.Signals.StartTime) - _result.Signals.StartTime;

            TimeZoneInformation recordingTimeZone = TimeZoneInformation.GetTimeZoneFromName(_result.Info.RecordingTimeZone);
            if (recordingTimeZone == null)
                return offset;


            TimeSpan recordingOffset = TimeSpan.Zero;
            // Without daylight adjustment, only the zone's fixed standard bias is used.
            if (_result.Info.AdjustDaylightSavings)
            {
                recordingOffset = recordingTimeZone.FromUniversalTime(_result.Signals.StartTime) - _result.Signals.StartTime;
            }
            else
            {
                recordingOffset = TimeSpan.FromMinutes(recordingTimeZone.StandardBias);
            }

            // Offsets beyond a day in either direction are discarded and zero is returned;
            // otherwise, for example, a recording zone at +1 h viewed from local −5 h gives +6 h.
            if (recordingOffset.TotalHours >= -24 && recordingOffset.TotalHours <= 24)
                offset = recordingOffset - localOffset;


            return offset;
        }
    }
}
