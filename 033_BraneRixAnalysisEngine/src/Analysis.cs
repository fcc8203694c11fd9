/*
 * Runs an analysis over a recording by driving an AnalysisEngine, either on the caller's thread or
 * on a background thread, and relays its start, progress, end and manual signal requests to
 * subscribers. Either Start overload loads the engine's entries and pushes the epoch duration into
 * detector settings. It then marks the run active, raises AnalysisStarted, initializes the engine
 * and enters Process. Process steps the engine until it is neither Running nor Waiting, then calls
 * EndAnalysis. Stop can also call EndAnalysis, and the _active flag lets that teardown happen once
 * per run. Errors raised inside Start are logged rather than passed to the caller, except thread
 * aborts.
 */
namespace BraneRix.AnalysisEngine
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using BraneRix.AnalysisEngine.Resources;
    using BraneRix.ApplicationModel;
    using BraneRix.ComponentModel;

    public sealed class Analysis : IAnalysis
    {
        private AnalysisEngine _engine;
        private Thread _thread;
        private IAnalysisProtocol _protocol;
        private bool _useCallingThread;
        /// <summary>
        /// 1 from the moment a run is started until it has ended, else 0; swapped atomically so
        /// only one of Process and Stop performs the teardown in EndAnalysis.
        /// </summary>
        private int _active;
        private ILogger _logger;
        public event EventHandler<AnalysisEventArgs> ProgressUpdate;
        public event EventHandler<AnalysisEventArgs> AnalysisStarted;
        public event EventHandler<AnalysisEventArgs> AnalysisEnded;

        public event EventHandler<RequestSignalEventArgs> RequestManualSignalSelection;

        /// <summary>
        /// Engine progress at the last ProgressUpdate; Progress returns this, so callers see it
        /// move in steps of about 1% rather than every engine step.
        /// </summary>
        private double _lastProgress;
        private bool _hasUI = true;

        /// <summary>
        /// Builds the engine from the recording and its scorings, and subscribes to its manual
        /// signal request so that request can be forwarded.
        /// </summary>
        public Analysis(IRecording recording, ILogger logger, ISignalTypeManager signalManager, IEventManager eventmanager, IPlugin[] plugins, bool hasUI)
        {
            _engine = new AnalysisEngine(recording, recording.Scorings, signalManager, eventmanager, plugins, logger, hasUI);
            _engine.RequestManualSignalInput += new EventHandler<RequestSignalEventArgs>(_engine_RequestManualSignalInput);
            this._logger = logger;
            _hasUI = hasUI;
        }

        /// <summary>
        /// Forwards with the engine as sender, not this Analysis; nothing happens if no one
        /// subscribed.
        /// </summary>
        void _engine_RequestManualSignalInput(object sender, RequestSignalEventArgs e)
        {
            if (RequestManualSignalSelection != null)
            {
                RequestManualSignalSelection(sender, e);
            }
        }

        public AnalysisEngineStatus Status
        {
            get { AnalysisEngineStatus status = default(AnalysisEngineStatus); status = _engine.Status; return status; }
        }


        public IAnalysisProtocol Protocol
        {
            get { return _protocol; }
        }

        /// <summary>
        /// With useCallingThread true this returns only after the whole run and EndAnalysis are
        /// done. If the engine is already Running, the exception thrown below is caught and only
        /// logged, so the caller gets no error.
        /// </summary>
        public void Start(IDetector[] detectors, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread)
        {
            _useCallingThread = useCallingThread;

            try
            {
                if (_engine.Status != AnalysisEngineStatus.Running)
                {
                    // Cleared first so entries from an earlier run do not carry over; each
                    // detector is then added keyed by its ID.
                    _engine.Entries.Clear();

                    foreach (IDetector d in detectors)
                        _engine.Entries.Add(d, d.ID);

                    // Must follow the adds, since it walks the entries now in the engine.
                    UpdateEpochDuration(epochDuration);
                    // Set before AnalysisStarted and processing, so that whichever of Process or
                    // Stop ends the run finds it active.
                    Interlocked.Exchange(ref _active, 1);
                    if (AnalysisStarted != null)
                    {
                        AnalysisStarted(this, new AnalysisEventArgs(this));
                    }

                    _engine.Initialize(analysisPeriod, false);

                    if (_useCallingThread)
                        Process();
                    else
                    {
                        // A background thread does not keep the process alive; its UI culture is
                        // set from the application language.
                        _thread = new Thread(new ThreadStart(Process))
                        {
                            Name = "Analysis Thread",
                            IsBackground = true,
                            Priority = ThreadPriority.Normal,
                            CurrentUICulture = new CultureInfo(AppUtilities.GetLanguageID())
                        };

                        _thread.Start();
                    }
                }
                else
                    throw new Exception(Exceptions.AnalysisEngineRunning);
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogError(e.Message);
            }
        }

        /// <summary>
        /// The protocol is cast to AnalysisProtocol, so any other implementation fails here and the
        /// failure is only logged. The protocol is kept for Protocol and for the log line at the
        /// end of Process.
        /// </summary>
        public void Start(IAnalysisProtocol protocol, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread)
        {
            _useCallingThread = useCallingThread;

            try
            {
                if (_engine.Status != AnalysisEngineStatus.Running)
                {
                    _engine.Entries.Clear();
                    _engine.Entries.Add((AnalysisProtocol)protocol);
                    _protocol = protocol;
                    UpdateEpochDuration(epochDuration);

                    LogInfo(string.Format(Strings.StartingEngine2, protocol.Info.Name));

                    Interlocked.Exchange(ref _active, 1);
                    if (AnalysisStarted != null)
                    {
                        AnalysisStarted(this, new AnalysisEventArgs(this));
                    }

                    // Unlike the detector overload, which passes false, the protocol decides
                    // whether detector failures are allowed.
                    _engine.Initialize(analysisPeriod, _protocol.AllowDetectorFailures);

                    if (_useCallingThread)
                        Process();
                    else
                    {
                        _thread = new Thread(new ThreadStart(Process))
                        {
                            Name = "Analysis Thread",
                            IsBackground = true,
                            Priority = ThreadPriority.Normal,
                            CurrentUICulture = new CultureInfo(AppUtilities.GetLanguageID())
                        };

                        _thread.Start();
                    }
                }
                else
                {
                    LogWarning(Strings.EngineStartedWhileRunning);
                    // Thrown into this method's own catch, so it is logged a second time as an
                    // error.
                    throw new Exception(Exceptions.AnalysisEngineRunning);
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogError(e.Message);
            }
        }

        /// <summary>
        /// Only entries whose detector is an ISettingsContainer holding DetectorSettings get the
        /// new duration; any other entry is left unchanged.
        /// </summary>
        private void UpdateEpochDuration(TimeSpan epochDuration)
        {
            foreach (IAnalysisEntry entry in _engine.Entries.All)
                if (((AnalysisEntry)entry).Detector is ISettingsContainer)
                {
                    object s = ((ISettingsContainer)((AnalysisEntry)entry).Detector).Settings;

                    if (s is DetectorSettings)
                        ((DetectorSettings)s).EpochDuration = epochDuration;
                }
        }

        private void Process()
        {
            DateTime startTime = DateTime.Now; //Used to report the duration of the analysis
            _lastProgress = 0;
            int iteration = 1;
            while (_engine.Status == AnalysisEngineStatus.Running || _engine.Status == AnalysisEngineStatus.Waiting)
            {
                _engine.Process();

                double progress = _engine.Progress;

                // Example: last reported 0.40, engine at 0.405 gives no event, at 0.412 one fires
                // and 0.412 is stored. Reaching 1 always fires, so the final update is not lost to
                // a small last step.
                if (progress - _lastProgress >= 0.01 || progress >= 1)
                {
                    if (ProgressUpdate != null)
                    {
                        ProgressUpdate(this, new AnalysisEventArgs(this));
                    }

                    _lastProgress = progress;
                }

                iteration++;
                // Yields the rest of the time slice to other ready threads without a fixed wait.
                Thread.Sleep(0); //Idling is not necessary.
            }

            if (_protocol != null)
                LogInfo(string.Format(Strings.StoppingEngine, _protocol.Info.Name));

            // Logs the elapsed wall-clock time of the loop.
            LogInfo(Utilities.TimeSpanToText(DateTime.Now - startTime));


            EndAnalysis();


        }

        /// <summary>
        /// Only a run on a background thread is interrupted: it is aborted and joined. For a
        /// calling-thread run this just runs EndAnalysis.
        /// </summary>
        public void Stop()
        {
            if (!_useCallingThread && _thread != null)//stop the thread
            {
                LogWarning(Strings.AnalysisCanceled);
                _thread.Abort(); //The thread may ignore the request to abort so we should wait for it to end.
                _thread.Join();
                _thread = null;
            }
            EndAnalysis();
        }

        private void EndAnalysis()
        {
            // A run ends once: a Stop after it ended by itself, or with none started, ends nothing.
            if (Interlocked.Exchange(ref _active, 0) == 0) return;
            // Handlers run before the description is exported and the detectors are disposed.
            if (AnalysisEnded != null)
            {
                AnalysisEnded(this, new AnalysisEventArgs(this));
            }

            if (_engine._recordig != null)
                _engine._recordig.Scorings.Active.Find(
                    Period.Any,
                    Period.Relation.Any,
                    FullTypes.Activity.Movement);

            _engine.ExportAnalysisDescription();
            _engine.DisposeDetectors();
            _engine.Ended();
        }

        public double Progress
        {
            // Reset to 0 when Process starts.
            get { return _lastProgress; }
        }

        public IAnalysisEntry[] Entries
        {
            // Returns a new array each call, so later changes to the engine's entries are not
            // reflected in it.
            get { return _engine.Entries.All.ToArray<IAnalysisEntry>(); }
        }

        /// <summary>
        /// Blocks until the background thread finishes; returns at once for calling-thread runs,
        /// when no run was started, or after Stop has cleared the thread.
        /// </summary>
        public void WaitForStop()
        {
            if (!_useCallingThread && _thread != null)
                _thread.Join();
        }

        /// <summary>
        /// Each log helper does nothing without a logger and tags its message "analysis".
        /// </summary>
        private void LogInfo(string message)
        {
            if (_logger != null)
                _logger.Info(message, "analysis");
        }

        private void LogWarning(string message)
        {
            if (_logger != null)
                _logger.Warning(message, "analysis");
        }

        private void LogError(string message)
        {
            if (_logger != null)
                _logger.Error(message, "analysis");
        }
    }
}
