/*
 * Runs a set of detector entries over one recording. Initialize handles each entry still marked
 * New. It opens and locks the input streams the entry's settings ask for, creates a generated
 * scoring when the detector wants one, and sets the entry to Idle or Failed. Process is then
 * called repeatedly; each call steps every Idle or Running detector once and marks it Running,
 * Finished or Failed. Status, Progress and IsFinished summarise the run from the entry statuses,
 * and _allowDetectorFailures decides whether one failed detector ends the run as failed. Ended
 * unlocks and drops the opened streams.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using BraneRix.ComponentModel;

namespace BraneRix.AnalysisEngine
{
    public class AnalysisEngine
    {
        /// <summary>
        /// Only the Entries and Status accessors take this lock; Initialize, Process, Progress and
        /// IsFinished read the entries without it.
        /// </summary>
        private readonly object SyncObject = new object();

        /// <summary>
        /// Holds every stream opened for the current run, so that Ended can unlock and release them
        /// together; only the public constructor creates it.
        /// </summary>
        private Streams _streams;
        private IScorings _scorings;
        private IScoringGroup _group;
        private ISignalTypeManager _signalTypeManager;
        private IEventManager _markerTypeManager;
        private AnalysisEntries _analysisEntries;
        private ILogger _logger;
        /// <summary>
        /// When false, sources marked for manual selection are opened directly from their
        /// descriptions and no request event is raised.
        /// </summary>
        private bool _hasUI = true;
        /// <summary>
        /// Set on each Initialize call; when true a Failed entry counts as done rather than failing
        /// the whole run.
        /// </summary>
        private bool _allowDetectorFailures;

        internal IRecording _recordig;

        /// <summary>
        /// Sets the state shared by all runs; the streams, logger field and recording are assigned
        /// by the public constructor after this returns.
        /// </summary>
        private AnalysisEngine(IScorings scorings, IScoringGroup group, ISignalTypeManager signalTypeManager, IEventManager markerTypeManager, IPlugin[] plugins, ILogger logger, bool hasUI)
        {
            _scorings = scorings;
            _group = group;
            _signalTypeManager = signalTypeManager;
            _markerTypeManager = markerTypeManager;
            _analysisEntries = new AnalysisEntries(logger, plugins);
            _hasUI = hasUI;
        }

        /// <summary>
        /// The scoring group is read from the recording's active scoring, so the recording must
        /// have one when the engine is built.
        /// </summary>
        public AnalysisEngine(IRecording recording, IScorings scorings, ISignalTypeManager signalTypeManager, IEventManager markerTypeManager, IPlugin[] plugins, ILogger logger, bool hasUI)
            : this(scorings, recording.Scorings.Active.Group, signalTypeManager, markerTypeManager, plugins, logger, hasUI)
        {
            _streams = new Streams(recording, _signalTypeManager);
            _logger = logger;
            _recordig = recording;
        }

        /// <summary>
        /// Raised once for each source that needs manual selection during Initialize; the handler
        /// answers through the args by setting Signal, Skip or Cancel.
        /// </summary>
        public event EventHandler<RequestSignalEventArgs> RequestManualSignalInput;

        public AnalysisEntries Entries
        {
            get
            {
                lock (SyncObject)
                {
                    return _analysisEntries;
                }
            }

            // A null value is ignored and the current collection is kept.
            set
            {
                lock (SyncObject)
                {
                    if (value != null)
                    {
                        _analysisEntries = value;
                    }
                }
            }
        }

        /// <summary>
        /// Worked case with three entries, one Failed and two Finished: this returns Finished if
        /// failures are allowed and Failed otherwise. An empty collection gives Finished, because
        /// both counts equal a length of zero. Running is only reported when no Finished or Failed
        /// rule applies.
        /// </summary>
        public AnalysisEngineStatus Status
        {
            get
            {
                lock (SyncObject)
                {
                    AnalysisEngineStatus status = AnalysisEngineStatus.Idle;
                    int failedCnt = 0, finishedCnt = 0;

                    foreach (AnalysisEntry entry in _analysisEntries.All.ToArray())
                    {
                        if (entry.Status == DetectorStatus.Failed)
                        {
                            ++failedCnt;
                        }
                        else if (entry.Status == DetectorStatus.Running)
                        {
                            status = AnalysisEngineStatus.Running;
                        }
                        else if (entry.Status == DetectorStatus.Finished)
                        {
                            ++finishedCnt;
                        }
                    }

                    if (_allowDetectorFailures)
                    {
                        if ((failedCnt + finishedCnt) == _analysisEntries.All.Length)
                        {
                            status = AnalysisEngineStatus.Finished;
                        }
                    }
                    else
                    {
                        if (failedCnt > 0)
                        {
                            status = AnalysisEngineStatus.Failed;
                        }
                        else if (finishedCnt == _analysisEntries.All.Length)
                        {
                            status = AnalysisEngineStatus.Finished;
                        }
                    }

                    return status;
                }
            }
        }

        /// <summary>
        /// Only entries still in New are set up, so calling this again leaves Idle, Running and
        /// Finished entries alone. Any exception, including a user's cancel during manual
        /// selection, marks just that entry Failed, logs the message and moves on to the next
        /// entry.
        /// </summary>
        public void Initialize(Period analysisPeriod, bool allowDetectorFailures)
        {
            _allowDetectorFailures = allowDetectorFailures;
            // Streams opened by an earlier run are unlocked and dropped before new ones are opened
            // for this run.
            Ended();

            foreach (var item in _analysisEntries.All.ToArray())
            {
                AnalysisEntry entry = (AnalysisEntry)item;

                try
                {
                    if ((entry.Status == DetectorStatus.New))
                    {
                        // With no protocol loaded the protocol part of the scoring key is an empty
                        // string.
                        string protocolName = (_analysisEntries.CurrentProtocol != null) ?
                            _analysisEntries.CurrentProtocol.Info.Name : string.Empty;

                        InputStreams inputStreams = new InputStreams();

                        // Streams reported through this event are also recorded in _streams, so
                        // that Ended can later unlock them.
                        inputStreams.OpenStream += (sender, e) =>
                        {
                            _streams.Add(e.Stream);
                        };

                        LoadInputStreams(inputStreams, entry, analysisPeriod);

                        // With a detector named X and a scoring extension v2, the scoring name
                        // becomes "X (v2)"; an empty extension leaves just "X".
                        string scoringName = entry.Info.Name;

                        var info = entry.Detector as ISettingsContainer;

                        if (info != null)
                        {
                            var settings = info.Settings as DetectorSettings;

                            if (settings != null)
                            {
                                if (!string.IsNullOrEmpty(settings.ScoringExtension))
                                {
                                    scoringName += " (" + settings.ScoringExtension + ")";
                                }
                            }
                        }

                        // Stays null when the detector does not ask for a scoring, and the
                        // detector's Initialize then receives null.
                        IScoring scoring = null;
                        if (entry.Detector.CreateScoring)
                        {
                            scoring = _scorings.New(new ScoringKey(protocolName, scoringName, ScoringType.Generated));
                             
                        }

                        // The detector's own return value chooses Idle or Failed; a false return
                        // only logs a warning and does not throw.
                        if (entry.Detector.Initialize(inputStreams, _scorings, scoring, _logger, analysisPeriod))
                        {
                            entry.Status = DetectorStatus.Idle;
                            if (scoring != null)
                            {
                                LogInfo(string.Format(Resources.Strings.CreateScoring, scoring.Key.Name));
                            }

                            LogInfo(string.Format(Resources.Strings.InitializingDetectorSuccess, entry.Info.Name, entry.Info.Version));
                        }
                        else
                        {
                            entry.Status = DetectorStatus.Failed;
                            LogWarning(string.Format(Resources.Strings.InitializingDetectorFail1, entry.Info.Name, entry.Info.Version));
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    entry.Status = DetectorStatus.Failed;
                    LogWarning(ex.Message);
                }
            }
        }

        /// <summary>
        /// Makes one pass per call, so the caller loops until IsFinished reports true. A detector
        /// returning true still has work and becomes Running; false marks it Finished.
        /// </summary>
        public void Process()
        {
            try
            {
                foreach (var item in _analysisEntries.All.ToArray())
                {
                    AnalysisEntry entry = (AnalysisEntry)item;
                    if (entry.Status == DetectorStatus.Running || entry.Status == DetectorStatus.Idle)
                    {
                        try
                        {
                            if (!entry.Detector.Process())
                            {
                                entry.Status = DetectorStatus.Finished;
                            }
                            else
                            {
                                entry.Status = DetectorStatus.Running;
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // Rethrown so the outer handler can mark the whole run aborted instead
                            // of failing only this entry.
                            throw;
                        }
                        catch (System.Exception exception)
                        {
                            entry.Status = DetectorStatus.Failed;
                            LogWarning(exception.Message);
                        }
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // Every entry not yet Finished is marked Failed before the abort continues up the
                // call stack.
                Aborted();
                throw;
            }
        }

        /// <summary>
        /// Averages over the entries that have not failed: a Finished entry counts as 1.0, and any
        /// other entry uses its detector's own progress. With one entry Finished and one at 0.5,
        /// the result is (1.0 + 0.5) / 2 = 0.75.
        /// </summary>
        public double Progress
        {
            get
            {
                double progress = 0.0;
                int activeCount = 0;

                foreach (var item in _analysisEntries.All.ToArray())
                {
                    AnalysisEntry entry = (AnalysisEntry)item;

                    if (entry.Status != DetectorStatus.Failed)
                    {
                        if (entry.Status == DetectorStatus.Finished) { progress += 1.0; }
                        else { progress += entry.Detector.Progress; }

                        activeCount++;
                    }
                }

                // With one active entry its value is returned unchanged; with none the result
                // stays 0.0 and no division by zero occurs.
                if (activeCount > 1)
                {
                    progress = progress / activeCount;
                }

                return progress;
            }
        }

        /// <summary>
        /// Unlike Status, this can change state. When failures are not allowed and any entry has
        /// failed, every Running entry is set to Finished and true is returned. For example, with
        /// entries Finished, Failed and Running, the Running one becomes Finished.
        /// </summary>
        public bool IsFinished()
        {
            int failedCount = 0, finishedCount = 0;
            foreach (var item in _analysisEntries.All.ToArray())
            {
                AnalysisEntry entry = (AnalysisEntry)item;

                if (entry.Status == DetectorStatus.Finished) { finishedCount++; }
                else if (entry.Status == DetectorStatus.Failed) { failedCount++; }
            }

            if (_allowDetectorFailures)
            {
                return ((finishedCount + failedCount) == _analysisEntries.All.Length);
            }

            if (failedCount > 0)
            {
                foreach (var item in _analysisEntries.Running.ToArray())
                {
                    AnalysisEntry entry = (AnalysisEntry)item;
                    entry.Status = DetectorStatus.Finished;
                }

                return true;
            }
            else
            {
                if (finishedCount == _analysisEntries.All.Length)
                {
                    return true;
                }
            }

            return false;
        }

        private void LogInfo(string message)
        {
            if (_logger != null)
            {
                _logger.Info(message, "analysis");
            }
        }

        private void LogWarning(string message)
        {
            if (_logger != null)
            {
                _logger.Warning(message, "analysis");
            }
        }

        /// <summary>
        /// Only detectors that expose DetectorSettings through ISettingsContainer get streams; any
        /// other detector receives an empty InputStreams.
        /// </summary>
        private void LoadInputStreams(InputStreams inputStreams, AnalysisEntry entry, Period analysisPeriod)
        {
            var info = entry.Detector as ISettingsContainer;

            if (info != null)
            {
                var setttings = info.Settings as DetectorSettings;

                if (setttings != null)
                {
                    LoadStreamsFromInputSources(inputStreams, setttings.InputSources, analysisPeriod, entry.Info.ID);
                }
            }
        }

        private void LoadStreamsFromInputSources(InputStreams inputStreams, InputSourceDescription[] inputSourceDescriptions, Period analysisPeriod, string detectorID)
        {
            // Counts the sources that will ask the user, so that the request for the last of them
            // can be flagged.
            int requestedInputCount = 0;

            foreach (var item in inputSourceDescriptions)
            {
                // This condition reduces to RequiredInput or UseInput.
                if ((item.RequiredInput || (!item.RequiredInput && item.UseInput)))
                {
                    if (item.ManualInputSelection)
                    {
                        ++requestedInputCount;
                    }
                }
            }

            foreach (var item in inputSourceDescriptions)
            {
                if ((item.RequiredInput || (!item.RequiredInput && item.UseInput)))
                {
                    
                        if (_hasUI)
                        {
                            if (item.ManualInputSelection)
                            {
                                if (RequestManualSignalInput != null)
                                {
                                    string protocolName;
                                    if (_analysisEntries.CurrentProtocol != null)
                                    {
                                        protocolName = _analysisEntries.CurrentProtocol.Info.Name;
                                    }
                                    else
                                    {
                                        protocolName = Resources.Strings.NotAvailable;
                                    }

                                    // With three manual sources the counter reads 3, 2 and 1 at
                                    // each request, so the flag goes false, false, true.
                                    var afterlastRequest = requestedInputCount <= 1;
                                    --requestedInputCount;

                                    RequestSignalEventArgs args = new RequestSignalEventArgs(item, protocolName, detectorID, afterlastRequest, item.RequiredInput);

                                    RequestManualSignalInput(this, args);

                                    if (args.Cancel)
                                    {
                                        // Stops loading the remaining sources; Initialize catches
                                        // this and marks the entry Failed.
                                        throw new ArgumentException(Resources.Strings.ManualCancel);
                                    }

                                    if (!args.Skip)
                                    {
                                        // When the handler gives neither a signal nor a skip, the
                                        // source is left unopened and no warning is logged.
                                        if (args.Signal == null) continue;

                                        item.Signal = args.Signal;
                                    }
                                    else
                                    {
                                        LogInfo(string.Format(Resources.Strings.InputSourceSkipped, item.Label));
                                        continue;
                                    }
                                }
                            }
                        }

                        // Without a UI or an event handler, the source is opened with whatever
                        // signal its description already holds.
                        IStream stream = _streams.Open(item, true, analysisPeriod);

                        if (stream != null)
                        {
                            // The source stays locked for the run until Ended clears the lock.
                            stream.Source.Locked = true;
                            inputStreams.AddStream(item.Name, stream);

                            // A negative channel number is logged with the shorter message that
                            // omits the channel.
                            if (stream.Source.ChannelNumber >= 0)
                            {
                                LogInfo(string.Format(Resources.Strings.InputSourceSelected1,
                                    item.Label, stream.Source.Label, stream.Source.Type.ToString(), stream.Source.ChannelNumber.ToString()));
                            }
                            else
                            {
                                LogInfo(string.Format(Resources.Strings.InputSourceSelected,
                                    item.Label, stream.Source.Label, stream.Source.Type.ToString()));
                            }
                        }
                        else
                        {
                            LogWarning(string.Format(Resources.Strings.InputSourceNotFound, item.Label));
                        }
                }
            }
        }

        /// <summary>
        /// Unlocks every stream recorded for the run and then empties the collection; Initialize
        /// calls this first, so each run starts with no streams open.
        /// </summary>
        public void Ended()
        {
            foreach (var stream in _streams.Items)
            {
                stream.Source.Locked = false;
            }

            _streams.Reset();
        }

        private void CreateMarkerTypeInfos(IDetector detector)
        {
           
        }

        /// <summary>
        /// Finished entries keep their status; New, Idle and Running entries all become Failed.
        /// </summary>
        internal void Aborted()
        {
            foreach (var item in _analysisEntries.All.ToArray())
            {
                AnalysisEntry entry = (AnalysisEntry)item;

                if (entry.Status != DetectorStatus.Finished)
                {
                    entry.Status = DetectorStatus.Failed;
                }
            }
        }

        /// <summary>
        /// Disposes only the detectors that implement IDisposable and leaves entry statuses
        /// unchanged.
        /// </summary>
        internal void DisposeDetectors()
        {
            foreach (var item in _analysisEntries.All.ToArray())
            {
                AnalysisEntry entry = (AnalysisEntry)item;

                if (entry.Detector is IDisposable)
                {
                    ((IDisposable)entry.Detector).Dispose();
                }
            }
        }

        /// <summary>
        /// Only Finished entries are read, and non-empty descriptions are added as analysis summary
        /// comments under the plugin ID on the scorings' active group. An exception from one
        /// detector is swallowed, so the remaining entries are still exported.
        /// </summary>
        internal void ExportAnalysisDescription()
        {
            foreach (var item in _analysisEntries.Finished.ToArray())
            {
                AnalysisEntry entry = (AnalysisEntry)item;
                try
                {
                    string advanceddescription = entry.Detector.AnalysisDescription;
                    if (!string.IsNullOrEmpty(advanceddescription))
                    {
                        _scorings.Active.Group.AddComments(ScoringCommentCategory.AnalysisSummary, entry.Info.ID, advanceddescription);
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
