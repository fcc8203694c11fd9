using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.DataEngine;
using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;

namespace Lorvitor.DataManagement
{
	/// <summary>
	/// Recording and signal manager
	/// </summary>
	public sealed class LoadManager : ILoadManager
	{
		readonly IScanResult _scanResult;
		readonly IWorkspaceProperties _workspaceProperties;
		readonly IWriteableFileFormat _defaultFileFormat;
		readonly IPlugins _applicationPlugins;
		readonly bool _persistDerivedSignals;
		readonly int? _derivedSignalWaitPeriodMs;
		private static ILog _log = LogManager.GetLogger(typeof(LoadManager));

		public LoadManager(IScanResult scanResult, IWorkspaceProperties workspaceProperties, IWriteableFileFormat defaultFileFormat, IPlugins applicationPlugins, bool persistDerivedSignals, int? derivedSignalWaitPeriodMs = null)
		{
			_scanResult = scanResult;
			_workspaceProperties = workspaceProperties;
			_defaultFileFormat = defaultFileFormat;
			_applicationPlugins = applicationPlugins;
			_persistDerivedSignals = persistDerivedSignals;
			_derivedSignalWaitPeriodMs = derivedSignalWaitPeriodMs;
		}

		public IRecording Recording { get; private set; }

		void SetRecording(IRecording recording)
		{
			Recording = recording;
		}

        /// <summary>
        /// Does nothing when no scan result was given, leaving Recording unchanged. The loaded
        /// recording is stored before the parameterless SetRecording runs, because every
        /// preparation step reads Recording.
        /// </summary>
        public async Task Load(CancellationToken token)
		{
            if (_scanResult != null)
            {
                SetRecording(await _scanResult.LoadRecording(token));
				SetRecording();
            }
		}

		/// <summary>
		/// Validates the recording loaded and throws exceptions if not sucessful
		/// </summary>
		public void Validate()
		{
			// Checks run in order: missing recording, then no signals, then an unset start time.
			// Each logs before throwing, so the first failing check is the one reported.
			if (Recording == null)
			{
				_log.Error(StringLookup.Get(-1875508437));
				throw new NullReferenceException();
			}

			if (Recording.Signals.Count == 0)
			{
				_log.Error(StringLookup.Get(-1875508539));
				throw new InvalidOperationException();
			}

            // DateTime.MaxValue is treated as a start time that was never resolved from the
            // signals.
            if (Recording.StartTime == DateTime.MaxValue)
            {
                _log.Error(StringLookup.Get(-1875508487));
                throw new InvalidOperationException();
            }
		}

		/// <summary>
		/// Be able to distinguish between signals that all start at the recording time
		///   vs signals that have been staggered on some period from the recording time.
		///   If signals are staggered from the recording period, we want to enforce that 
		///   all signal start times are aligned to the recording period.
		/// </summary>
		public bool RecordingPeriodIsDefinedBySignalsOnly { get; set; }

        /// <summary>
        /// Order matters here. The recording-period flag and the start-time cache reset come before
        /// any step that reads start times. Camera filtering runs before the factory is built and
        /// before start and stop times are copied into the info, so those times reflect only the
        /// signals that remain.
        /// </summary>
        void SetRecording()
		{
            if (Recording == null)
                return;

            // If during the loading process, the signal gets a little greedy and asks for the start time
            //   of the recording, then the signal will have incorrectly defined the start time for itself.
            //   By doing this, we are preventing until we load and validate the signal
            Recording.Signals.DefineRecordingPeriodFromSignals = RecordingPeriodIsDefinedBySignalsOnly;

            // Clears any start time cached while loading, so later reads recompute it under the
            // flag set above.
            Recording.Signals.ResetStartTimeCache();
            Recording.Signals.AutomaticallyCreateRereferenceSignals = true;
            CheckForCloudModeEarmark();
            AssignPluginsToSignalFactory();
            SetRecordingInfo();
            UpdateInfoOnLoad();
		}

		/// <summary>
		/// In the view-only cloud mode (Review), non-video signals are always removed. Otherwise they are removed only
		/// when the workspace flag exists and is true. The flag is cleared and saved after use, so
		/// it affects only one load. Filtering is never applied twice in the same call.
		/// </summary>
		void CheckForCloudModeEarmark()
		{
			var forceSingleSignalMode = false;

            if (Constants.Settings.CloudMode == Mode.CloudMode.Review)
            {
				FilterOutNonCameraSignals();

				forceSingleSignalMode = true;
            }

            // With no workspace properties or no stored flag, only the cloud-mode filtering
            // applies.
            if (_workspaceProperties == null || !_workspaceProperties.ValueExists(StringLookup.Get(-1875508585)))
                return;

            if (!_workspaceProperties.GetBoolValue(StringLookup.Get(-1875508585), false))
                return;

            if (!forceSingleSignalMode)
				FilterOutNonCameraSignals();

            // Reset the workspace property
            _workspaceProperties.SetBoolValue(StringLookup.Get(-1875508585), false);
            _workspaceProperties.Save();
        }

		void AssignPluginsToSignalFactory()
        {
            if (_applicationPlugins == null) 
                return;

            // Create Factory - needed for derived signals
            Recording.Signals.Factory = new SignalManager();

            // Save the derived signals to a folder
            // Find the IWriteableFileFormat the current recording supports
            if (_persistDerivedSignals && Recording.Signals.Count > 0)
            {
                // The format is chosen from the first signal only, so Count > 0 guards the index.
                // A null format may be passed here when the default format does not support that
                // signal.
                Recording.Signals.Factory.SetWritableFileFormat(GetWritableFileFormat(Recording.Signals[0]), Recording.Storage.Directory);
            }

            // Register derived signal plugins
            Recording.Signals.Factory.SetDerivedSignalPlugins(_applicationPlugins.FindByType(PluginType.DerivedSignal));

            // Force the code to wait after the building of the derived signal factory
            if (_derivedSignalWaitPeriodMs != null)
            {
                // Blocks the calling thread, even inside the async Load path. Null means no wait.
                Thread.Sleep(_derivedSignalWaitPeriodMs.Value);
            }
        }

        /// <summary>
        /// Returns the default format when it supports the root signal of the given signal,
        /// otherwise null. Source-backed signals are resolved to their source first.
        /// </summary>
        IWriteableFileFormat GetWritableFileFormat(ISignal signal)
        {
            ISignal rootSignal = signal;

            // Check to see if the top level object is a Derived or Rereferenced signal, if it is, traverse until you find the root signal
            if (signal is ISourceSignal)
                rootSignal = signal.GetSource();

            // Find the IWriteableFileFormat the current recording supports
            IWriteableFileFormat writableFileFormat = _defaultFileFormat;
            IWriteableFileFormat format = writableFileFormat;
            // Assumes a default format was supplied, because a null _defaultFileFormat throws
            // here.
            if (!format.SupportsSignal(rootSignal))
                return null;

            return writableFileFormat;
        }

        void SetRecordingInfo()
        {
            // Only a concrete RecordingInfo can be updated. Other implementations are left
            // untouched.
            var recordingInfo = Recording.Info as RecordingInfo;
            if (recordingInfo == null)
                return;

            recordingInfo.IsFolderBased = _scanResult.IsFolderBased;
            recordingInfo.SetStartAndStopTimes(Recording.Signals.StartTime, Recording.Signals.StopTime);
        }

        /// <summary>
        /// Runs on every successful load, so OpenCount counts loads, not distinct users. The
        /// timestamp is local time.
        /// </summary>
        void UpdateInfoOnLoad()
        {
            // update open count and timestamp
            Recording.Info.OpenCount += 1;
            Recording.Info.LastReadDate = DateTime.Now;
        }

        void FilterOutNonCameraSignals()
        {
            // ToArray takes a snapshot so signals can be removed from the collection while
            // iterating.
            foreach (var signal in Recording.Signals.Where(signal =>
                !signal.Info.Type.HasMainType("Video")).ToArray())
            {
                Recording.Signals.Remove(signal);
                // Removed signals are disposed here, and this code holds no further reference to
                // them.
                if (signal is IDisposable disposable)
                    disposable.Dispose();

                if (_defaultFileFormat != null && signal.Info.Name == StringLookup.Get(-1875501518))
                    _defaultFileFormat.DeleteSignal(signal);
            }
        }
    }
}
