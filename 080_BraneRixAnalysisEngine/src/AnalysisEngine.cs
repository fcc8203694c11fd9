/*
 * Runs a set of detector entries over a recording and tracks their states. Initialize moves each
 * New entry to Initialized or Failure: it opens the detector's input streams (it can ask a UI
 * handler for manually chosen signals) and creates an automatic scoring when the detector asks for
 * one. Process is then called again and again, and each call runs one chunk for every ready entry
 * whose dependencies have all finished. Status, Progress and IsFinished sum up the entry states,
 * and Ended cleans up scorings and unlocks streams. Every stream opened during a run is gathered
 * in one shared collection, so later cleanup can unlock and drop them all together.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Cloud;
using log4net;
using BraneRix.Core;
using Lorvitor.SystemUtilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace BraneRix.AnalysisEngine
{
    /// <summary>
    /// Supports processing a recording by special detection algorithms (detectors).
    /// </summary>
    public class AnalysisEngine
    {
        #region Private fields

        /// <summary>
        /// Guards analysisEntries in the Entries property and in Status, so the two don't read and
        /// swap the entry set at the same time.
        /// </summary>
        private readonly object syncObject = new object();

        /// <summary>
        /// Collects every stream opened for the run, both those opened here and those opened by
        /// scoring code through InputStreams. Initialize and Ended unlock all of them and then
        /// reset the collection.
        /// </summary>
        private readonly Streams analysisStreams;
        private readonly IScorings scorings;
        private readonly ISignalTypeManager signalTypes;
        private AnalysisEntries analysisEntries;
        /// <summary>
        /// Set by Initialize and read by Status and IsFinished. When true, a failed detector
        /// doesn't fail the whole run.
        /// </summary>
        private bool allowDetectorFailures;
        internal IRecording Recording;
        private readonly log4net.ILog log = LogManager.GetLogger(typeof(AnalysisEngine));
        /// <summary>
        /// May be null. Each log helper calls it after writing to log4net.
        /// </summary>
        private readonly Action<string> safeLogCallback;
        private readonly bool hasUi;
        #endregion

        #region Class initialization

        /// <summary>
        /// Constructs a new AnalysisEngine object.
        /// </summary>
        public AnalysisEngine(IRecording recording, IScorings scorings, ISignalTypeManager signalTypeManager, IEnumerable<IPlugin> plugins, Action<string> logCallback, bool hasUI)
        {
            this.Recording = recording;
            this.scorings = scorings;
            this.signalTypes = signalTypeManager;
            // The stream collection is built once per engine and reused across runs. Only Reset
            // clears it.
            this.analysisStreams = new Streams(recording, signalTypes);
            this.analysisEntries = new AnalysisEntries(plugins);
            this.safeLogCallback = logCallback;
            this.hasUi = hasUI;
        }
        #endregion

        #region Properties

        #region Entries
        /// <summary>
        /// Backing delegate for the event. SetSourceStreams reads it directly to raise the event
        /// only when a handler is attached.
        /// </summary>
        private EventHandler<RequestSignalEventArgs> _requestManualSignalInput;
        public event EventHandler<RequestSignalEventArgs> RequestManualSignalInput
        {
            // Lock-free add. It combines the handler into a snapshot and stores the result only if
            // the field still holds that snapshot. If another thread changed the field in the
            // meantime, it retries with the new value, so no concurrent add or remove is lost.
            add
            {
                EventHandler<RequestSignalEventArgs> original;
                EventHandler<RequestSignalEventArgs> sample = _requestManualSignalInput;
                do
                {
                    original = sample;
                    EventHandler<RequestSignalEventArgs> modified = (EventHandler<RequestSignalEventArgs>)Delegate.Combine(original, value);
                    sample = System.Threading.Interlocked.CompareExchange(ref _requestManualSignalInput, modified, original);
                }
                while (sample != original);
            }
            // Same compare-and-swap retry loop as add, but with Delegate.Remove.
            remove
            {
                EventHandler<RequestSignalEventArgs> original;
                EventHandler<RequestSignalEventArgs> sample = _requestManualSignalInput;
                do
                {
                    original = sample;
                    EventHandler<RequestSignalEventArgs> modified = (EventHandler<RequestSignalEventArgs>)Delegate.Remove(original, value);
                    sample = System.Threading.Interlocked.CompareExchange(ref _requestManualSignalInput, modified, original);
                }
                while (sample != original);
            }
        }
        /// <summary>
        /// Gets/sets the <see cref="IAnalysisEntry"/> objects to use during
        /// pocessing.
        /// </summary>
        public AnalysisEntries Entries
        {
            get
            {
                lock(syncObject)
                {
                    return analysisEntries;
                }
            }
            set
            {
                lock(syncObject)
                {
                    // A null assignment is ignored, so Status, Process and the others never see a
                    // null entry set.
                    if (value != null)
                    {
                        analysisEntries = value;
                    }
                }
            }
        }
        #endregion

        #region Status

        /// <summary>
        /// Gets the current status of the engine based on all input (running, 
        /// detectors, finished). 
        /// </summary>
        public AnalysisEngineStatus Status
        {
            get
            {
                lock(syncObject)
                {
                    // Starts as Loading and stays there if every entry is still New or in a state
                    // not listed below. Running wins over Idle: once any entry is Running, a later
                    // Initializing entry can't lower the status to Idle.
                    AnalysisEngineStatus status = AnalysisEngineStatus.Loading;
                    int runningInstances = 0;
                    int failedInstances = 0;
                    foreach (IAnalysisEntry entry in analysisEntries.All)
                    {
                        switch (entry.Status)
                        {
                            // Failed entries are counted apart and don't count toward
                            // runningInstances.
                            case DetectorStatus.Failure:
                                ++failedInstances;
                                continue;
                            case DetectorStatus.Initializing:
                                if (status == AnalysisEngineStatus.Running)
                                {
                                    continue;
                                }
                                status = AnalysisEngineStatus.Idle;
                                continue;
                            case DetectorStatus.Running:
                                status = AnalysisEngineStatus.Running;
                                continue;
                            // Only Finished entries fall through to increment runningInstances, so
                            // that counter actually holds the number of finished entries.
                            case DetectorStatus.Finished:
                                break;
                            default:
                                continue;
                        }
                        ++runningInstances;
                    }
                    // Worked example with 3 entries, 2 Finished and 1 Failure. With failures
                    // allowed, 2+1 == 3 gives Succeeded. Without, the failure gives Failed. An
                    // empty entry set gives 0 == 0, which is Succeeded in both modes.
                    if (this.allowDetectorFailures)
                    {
                        if (runningInstances + failedInstances == analysisEntries.All.Length)
                        {
                            status = AnalysisEngineStatus.Succeeded;
                        }
                    }
                    else if (failedInstances > 0)
                    {
                        // Any single failure overrides Running or Idle when failures aren't
                        // allowed.
                        status = AnalysisEngineStatus.Failed;
                    }
                    else if (runningInstances == analysisEntries.All.Length)
                    {
                        status = AnalysisEngineStatus.Succeeded;
                    }
                    return status;
                }
            }
        }
        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// Initializes the engine and sets up the analysis process. 
        /// Exceptions raised while initializing a detector are logged and mark it as failed.
        /// </summary>
        public void Initialize(Period analysisPeriod, bool allowDetectorFailures)
        {
            // Status and IsFinished use the new value right away, even before any entry is
            // initialized.
            this.allowDetectorFailures = allowDetectorFailures;
            // Streams left from an earlier run are unlocked and dropped before new ones are opened.
            foreach(var stream in analysisStreams.Items)
                stream.Source.Locked = false;
            // Reset empties the collection only after every stream has been unlocked. Dropping
            // them first would leave their sources locked.
            analysisStreams.Reset();
            foreach(IAnalysisEntry iEntry in analysisEntries.All)
            {
                EngineEntry entry = (EngineEntry)iEntry;
                try
                {
                    // Only New entries are set up, so calling Initialize again leaves entries that
                    // are already initialized, running or failed as they are.
                    if (entry.Status != DetectorStatus.New)
                    {
                        continue;
                    }
                    // Setting Initializing before the work begins lets Status report Idle while
                    // the setup is under way.
                    entry.SetStatus(DetectorStatus.Initializing);
                    // The protocol name goes into the scoring key and the metadata. It is empty
                    // when no protocol is current.
                    string dep = analysisEntries.CurrentProtocol() != null ? analysisEntries.CurrentProtocol().Name : string.Empty;
                    var streams = new InputStreams();
                    streams.AttachStreamOpened(OnInputStreamAdded);  // Want to know when scoring code adds streams
                    // This step can throw an ArgumentException when the user cancels a manual
                    // signal request. The catch below turns that into a Failure for this entry
                    // only, and the loop goes on to the next one.
                    SetManualSourceStreams(streams, entry, analysisPeriod);
                    string id = entry.Info.Name;
                    ISettingsContainer settingsContainer = entry.GetInstance() as ISettingsContainer;
                    if (settingsContainer != null)
                    {
                        DetectorSettings setting = settingsContainer.Settings as DetectorSettings;
                        // The scoring location is set only when it is marked optional and names a
                        // group. If no signal in the recording matches the group, only a warning
                        // is logged and setup continues.
                        if (setting != null && setting.ScoringLocationOptional && !setting.ScoringLocationGroup.IsNullOrWhiteSpace())
                        {
                            if (!setting.SetScoringLocation(this.signalTypes.Groups, Recording.Signals))
                            {
                                LogWarning(string.Format(Lorvitor.CommonStrings.Strings.ScoringLocationNoSignalFound, setting.ScoringLocationGroup));
                            }
                        }
                        if (setting != null && !string.IsNullOrEmpty(setting.ScoringExtension))
                        {
                            // The scoring extension is wrapped between two fixed characters and
                            // appended to the detector name. Two setups of the same detector with
                            // different extensions then get different scoring key ids.
                            id += ((char)252) + setting.ScoringExtension + ((char)174);
                        }
                    }
                    IScoring scoring = null;
                    // Without CreateScoring, scoring stays null and the detector gets only the
                    // shared scorings. Nothing is logged about a score ID.
                    if(entry.GetInstance().CreateScoring)
                        scoring = scorings.New(new ScoringKey(dep, id, ScoringType.Automatic));

                    string app = Constants.Application.BareApplicationName;
                    // The protocol name of the scoring key above, empty when no protocol is set.
                    string prot = dep;
                    string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    AnalysisProtocolMetadata am = new AnalysisProtocolMetadata(app, prot, version);

                    // The recording info is passed only to detectors that declare
                    // ModifyRecordingInfo; all others get null. A false return marks Failure
                    // without an exception.
                    if(entry.GetInstance().Initialize(streams, scorings, scoring, analysisPeriod, entry.GetInstance().ModifyRecordingInfo ? Recording.Info : null, am))
                    {
                        entry.SetStatus(DetectorStatus.Initialized);
                        if (scoring != null)
                        {
                            LogInfo("New score ID: " + scoring.Key.Name);
                        }
                        LogInfo(string.Format("Successfully initialized detector \"{0}\" ({1}).", entry.Info.Name, entry.Info.Version));
                    }
                    else
                    {
                        entry.SetStatus(DetectorStatus.Failure);
                        LogWarning(string.Format("Failed to initialize detector \"{0}\" ({1}).", entry.Info.Name, entry.Info.Version));
                    }
                }
                catch(Exception ex)
                {
                    // Any exception during setup, including a user cancel, fails only this entry
                    // and is sent to both log targets.
                    entry.SetStatus(DetectorStatus.Failure);
                    LogError(ex);
                }
            }
        }
        /// <summary>
        /// This should only be called after initialization. It will perform
        /// one chunk at a time based on Period requested in initialization.
        /// </summary>
        /// <param name="cancellationToken">
        /// Can be used to cancel the process any point.
        /// </param>
        public void Process(CancellationToken cancellationToken)
        {
            EngineEntry entry;
            bool cancel = false;
            try
            {
                // Entries run in the order of analysisEntries.All. A dependent entry listed after
                // its dependency can start in the same pass in which the dependency finishes.
                foreach (IAnalysisEntry iEntry in analysisEntries.All)
                {
                    // Cancellation is checked before each entry, so a chunk that is already
                    // running completes before the loop stops.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancel = true;
                        break;
                    }
                    entry = (EngineEntry)iEntry;
                    // New, Initializing, Finished and failed entries are skipped. Only initialized
                    // or running detectors get a chunk.
                    if (entry.Status == DetectorStatus.Initialized || entry.Status == DetectorStatus.Running)
                    {
                        // A failed dependency fails this entry too, and that failure then spreads
                        // to anything that depends on it.
                        if (entry.DependsOn().Any(dep => dep.Status == DetectorStatus.Failure))  // Don't run if a dependency failed
                        {
                            entry.SetStatus(DetectorStatus.Failure);
                        }
                        else if (!entry.DependsOn().Any(dep => dep.Status != DetectorStatus.Finished))
                        {
                            // Reached only when every dependency is Finished, or when there are
                            // none. Otherwise the entry waits without a status change until a
                            // later Process call.
                            try
                            {
                                // Each call returns after one chunk. A DetectorProcessingStatus
                                // value not listed here leaves the entry's status as it was.
                                switch (entry.GetInstance().Process())  // Run a chunk
                                {
                                    case DetectorProcessingStatus.InProgress:
                                        entry.SetStatus(DetectorStatus.Running);
                                        break;
                                    case DetectorProcessingStatus.Finished:
                                        entry.SetStatus(DetectorStatus.Finished);
                                        break;
                                    case DetectorProcessingStatus.Failure:
                                        entry.SetStatus(DetectorStatus.Failure);
                                        LogWarning(string.Format(Lorvitor.CommonStrings.Strings.InitializingDetectorPhaseFail, entry.Info.Name, entry.Info.Version));
                                        break;
                                }
                            }
                            catch (ThreadAbortException)
                            {
                                // A thread abort is rethrown past the catch-all below, so the
                                // outer handler can mark unfinished entries failed and not just
                                // this one.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                entry.SetStatus(DetectorStatus.Failure);
                                LogError(ex);
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // On abort, every entry not yet Finished becomes Failure before the exception
                // continues up.
                MarkUnfinishedFailed();
                throw;
            }
            // After a cancel, every entry not Finished becomes Failure. This includes entries the
            // loop never reached.
            if (cancel)
            {
                MarkUnfinishedFailed();
            }
            return;
        }
        /// <summary>
        /// Gets the progress of the current process in percentages 0 -&lt; 100.
        /// </summary>
        public double Progress
        {
            get
            {
                double progress = 0.0;
                int count = 0;
                // Failed entries are left out of both the sum and the count. If no entry is
                // counted, the result is 0.
                foreach(IAnalysisEntry iEntry in analysisEntries.All.ToArray())
                {
                    EngineEntry entry = (EngineEntry)iEntry;
                    if(entry.Status != DetectorStatus.Failure)
                    {
                        progress += entry.GetInstance().Progress;
                        ++count;
                    }
                }
                // Example: two running detectors at 40 and 80 give 120 / 2 = 60. With one counted
                // entry its value is returned as is.
                if (count > 1)
                {
                    progress /= count;
                }
                return progress;
            }
        }
        /// <summary>
        /// Returns true if the process has completed or failed, false otherwise.
        /// </summary>
        public bool IsFinished()
        {
            int failedInstanceNumber = 0;
            int runningInstanceNumber = 0;
            // Unlike Status, this takes no lock. It counts Finished and Failure entries, and every
            // other state leaves the run unfinished.
            foreach(IAnalysisEntry entry in analysisEntries.All.ToArray())
            {
                switch (entry.Status)
                {
                    case DetectorStatus.Failure:
                        ++failedInstanceNumber;
                        continue;
                    case DetectorStatus.Finished:
                        ++runningInstanceNumber;
                        continue;
                }
            }
            // With failures allowed, the run ends only when every entry is Finished or Failure.
            // For example, 2 Finished plus 1 Failure of 3 gives true.
            if (allowDetectorFailures)
            {
                return failedInstanceNumber+ runningInstanceNumber == analysisEntries.All.Length;       // Don't want all to fail, just stop if all running stop
            }
            if (failedInstanceNumber > 0)
            {
                // Without allowed failures, one failure ends the run, and entries still Running
                // are marked Finished before true is returned.
                foreach (IAnalysisEntry entry in analysisEntries.Running)
                {
                    ((EngineEntry)entry).SetStatus(DetectorStatus.Finished);
                }
                return true;
            }
            return runningInstanceNumber == analysisEntries.All.Length;
        }
        #endregion

        #region Private methods and event handlers
        
        /// <summary>
        /// Logs to the callback safely
        /// </summary>
        /// <param name="message"></param>
        private void LogInfo(string message)
        {
            log.Info(message);
            // The callback is optional, and the message always goes to log4net first.
            safeLogCallback?.Invoke(message);
        }
        /// <summary>
        /// Logs to the callback safely
        /// </summary>
        /// <param name="exception"></param>
        private void LogError(Exception exception)
        {
            log.Error(exception);
            safeLogCallback?.Invoke(exception.Message);
        }
        /// <summary>
        /// Logs to the callback safely
        /// </summary>
        /// <param name="message"></param>
        private void LogWarning(string message)
        {
            log.Warn(message);
            safeLogCallback?.Invoke(message);
        }
        /// <summary>
        /// Sets the source streams for the given entry.
        /// </summary>
        /// <param name="streams"></param>
        /// <param name="entry"></param>
        /// <param name="analysisPeriod"></param>
        private void SetManualSourceStreams(InputStreams streams, EngineEntry entry, Period analysisPeriod)
        {
            // Detectors without DetectorSettings get no source streams from here, though their own
            // scoring code can still open some.
            DetectorSettings settings = (entry.GetInstance() as ISettingsContainer)?.Settings as DetectorSettings;
            if (settings != null)
            {
                SetSourceStreams(streams, settings.InputSources, analysisPeriod
                                          , entry.Info != null ? entry.Info.ID : string.Empty);
            }
        }
        /// <summary>
        /// Sets the source streams for the given entry.
        /// </summary>
        /// <param name="streams"></param>
        /// <param name="settings"></param>
        /// <param name="analysisPeriod"></param>
        /// <param name="detectorId"></param>
        private void SetSourceStreams(InputStreams streams, IEnumerable<InputSourceDescription> settings, Period analysisPeriod, string detectorId)
        {
            IStream stream;
            RequestSignalEventArgs args;
            // Counts the sources that are required, in use and not chosen by hand. It is computed
            // once before the loop and never changes.
            int sourceCount = settings.Where(source => source.UseInput && !source.ManualInputSelection)
                .Count(source => source.RequiredInput);
            // Handle the inputs in use; a manual one is first asked of the user
            foreach (InputSourceDescription source in settings.Where(source => source.RequiredInput || source.UseInput))
            {
                // A manual source is asked of the user only when there is a UI and a handler is
                // attached. Otherwise it falls through and is opened with its current settings.
                if (hasUi && source.ManualInputSelection && _requestManualSignalInput != null)
                {
                    string algorithmName = analysisEntries.CurrentProtocol() != null ? analysisEntries.CurrentProtocol().Name : Lorvitor.CommonStrings.Strings.NotAvailable;
                    // True when sourceCount is 0 or 1. Every request raised during one call gets
                    // the same value.
                    bool last = 1 >= sourceCount;
                    args = new RequestSignalEventArgs(source, algorithmName, detectorId, last, source.RequiredInput);
                    _requestManualSignalInput(this, args);
                    if(args.Cancel)
                    {
                        throw new ArgumentException(Lorvitor.CommonStrings.Strings.ManualCancel);
                    }
                    // Skip leaves this source without a stream and goes on to the next one.
                    if(args.Skip)
                    {
                        LogInfo("Skipping manual source stream " + source.Label);
                        continue;
                    }
                    else if(args.Signal == null)
                    {
                        // When the handler neither cancels, skips nor returns a signal, the source
                        // is silently left without a stream.
                        continue;
                    }
                    else
                    {
                        // The chosen signal is written into the source description, so the Open
                        // call below uses it.
                        source.Signal = args.Signal;
                    }
                }
                // Open also registers the stream in analysisStreams, which is where the Locked
                // flag is later cleared. A null result only logs a warning and doesn't fail the
                // detector.
                stream = analysisStreams.Open(source, true, analysisPeriod);
                if (stream != null)
                {
                    // The source stays locked until Initialize or Ended resets the stream
                    // collection.
                    stream.Source.Locked = true;
                    streams.AddStream(source.Name, stream);
                    // A negative channel number is left out of the log line.
                    if (stream.Source.Info.ChannelNumber >= 0)
                        LogInfo(string.Format("Opened manual source stream {0} ({1}, {2}, {3})", source.Label, stream.Source.Info.Label, stream.Source.Info.Type, stream.Source.Info.ChannelNumber));
                    else
                        LogInfo(string.Format("Opened manual source stream {0} ({1}, {2})", source.Label, stream.Source.Info.Label, stream.Source.Info.Type));
                }
                else
                {
                    LogWarning("Failed to open manual source stream " + source.Label);
                }
            }
        }
        /// <summary>
        /// Resets internal data for new run.
        /// </summary>
        public void Ended()
        {
            // Scorings are cleaned up before the streams are unlocked and dropped. The null check
            // allows an engine that was built without scorings.
            scorings?.CleanupAfterAnalysis(); //Close pending streams and roll scorings to products

            //Release any lock on the signals
            foreach(var stream in analysisStreams.Items)
            {
                //Unlock the source
                stream.Source.Locked = false;
            }
            // After Reset the next Initialize starts from an empty collection. The entries'
            // statuses are not reset here.
            this.analysisStreams.Reset();
        }
        /// <summary>
        /// Sets all unfinished instances to the failure status.
        /// </summary>
        internal void MarkUnfinishedFailed()
        {
            foreach(IAnalysisEntry iEntry in analysisEntries.All.ToArray())
            {
                EngineEntry entry = (EngineEntry)iEntry;
                // Every state other than Finished, even New or Initialized, becomes Failure.
                if (entry.Status != DetectorStatus.Finished)
                {
                    entry.SetStatus(DetectorStatus.Failure);
                }
            }
        }
        /// <summary>
        /// Disposes all instances.
        /// </summary>
        internal void DisposeDetectors()
        {
            // Only detector instances that implement IDisposable are disposed. Others are left
            // untouched.
            foreach(IAnalysisEntry iEntry in analysisEntries.All.ToArray())
            {
                (((EngineEntry)iEntry).GetInstance() as IDisposable)?.Dispose();
            }
        }
        /// <summary>
        /// Attempt to save all finished analysis descriptions used to annotate
        /// a recording.
        /// </summary>
        internal void AddDescriptionComments()
        {
            // Only finished entries are used. A snapshot array is taken before the loop starts.
            foreach (EngineEntry entry in analysisEntries.Finished.ToArray())
            {
                try
                {
                    // An empty or null description adds no comment. The comment is filed under the
                    // active scoring's group with the detector ID as key.
                    string desc = entry.GetInstance().AnalysisDescription;
                    if (!String.IsNullOrEmpty(desc))
                    {
                        scorings.Active.Group.AddComments(ScoringCommentCategory.Detector, entry.Info.ID, desc);
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one detector is logged only to log4net, not to the callback,
                    // and the loop goes on with the rest.
                    log.Error("Failed to update analysis description from detector", ex);
                }

            }
        }
        /// <summary>
        /// Called by scoring intance during open stream call.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnInputStreamAdded(object sender, InputStreamEventArgs args)
        {
            // Registered in Initialize for every entry's InputStreams. Streams that scoring code
            // opens on its own end up in the shared collection, so they get unlocked and reset
            // like the rest.
            analysisStreams.Add(args.Stream);
        }
        #endregion
    }
}
