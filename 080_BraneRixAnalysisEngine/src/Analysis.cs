/*
 * Runs one analysis of a recording at a time through an AnalysisEngine, either on the caller's
 * thread or on a background thread. It relays log messages, progress, start, end and manual-signal
 * requests as events. A Start overload fills the engine's entries from a protocol or from detector
 * instances, applies the epoch duration, marks the analysis active and launches Run. Run waits for
 * signals, initializes the engine and processes it while it is Running or Ready. End is reached
 * from Run or from Stop and is guarded by the active flag, so its teardown happens once per start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using log4net;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.AnalysisEngine
{
    public sealed class Analysis : IAnalysis
    {
        private readonly ILog                    log = LogManager.GetLogger(typeof(Analysis));
        private readonly AnalysisEngine          engine;
        private          Thread                  analysisThread;
        private          IAnalysisProtocol       activeProtocol;
        private          Period                  period;
        private          bool                    runOnCallingThread;
        private readonly string                  cultureName;
        private          ISignals                signals;
        private          double                  progress;
        private          CancellationTokenSource cancellation;
        /// <summary>
        /// Set to 1 while an analysis is started and not yet ended; it is swapped atomically so End
        /// does its teardown once even when both Run and Stop reach it.
        /// </summary>
        private          int                     active;

        public Analysis(IRecording           recording, ISignalTypeManager signalManager, IEnumerable<IPlugin> plugins, bool hasUI,
                        string languageId = "en")
        {
            // SetLog is handed to the engine, so messages from the engine reach listeners through
            // LogUpdate.
            engine  = new AnalysisEngine(recording, recording.Scorings, signalManager, plugins, SetLog, hasUI);
            signals = recording?.Signals;

            engine.RequestManualSignalInput += OnRequestManualSignalInput;

            cultureName  = languageId;
            cancellation = new CancellationTokenSource();
        }


        private void OnRequestManualSignalInput(object sender, RequestSignalEventArgs args)
        {
            // Forwards the engine's request unchanged, keeping the engine as sender.
            RequestManualSignalSelection?.Invoke(sender, args);
        }

        public event EventHandler<AnalysisLogEventArgs> LogUpdate;

        public event EventHandler<AnalysisEventArgs> ProgressUpdate;

        public event EventHandler<AnalysisEventArgs>      AnalysisStarted;
        public event EventHandler<AnalysisEventArgs>      AnalysisEnded;
        public event EventHandler<RequestSignalEventArgs> RequestManualSignalSelection;

        public AnalysisEngineStatus Status
        {
            get { return engine.Status; }
        }

        public IAnalysisProtocol Protocol
        {
            get { return activeProtocol; }
        }

        public void Start(IAnalysisProtocol protocol, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread)
        {
            if (protocol == null) return;
            try
            {
                // Each start gets a new source, and Run reads this field, so a cancel from an
                // earlier Stop does not carry over.
                cancellation = new CancellationTokenSource();
                // Scoring and Running count as busy; any other status lets the protocol replace
                // the engine's entries.
                if (engine.Status != AnalysisEngineStatus.Scoring && engine.Status != AnalysisEngineStatus.Running)
                {
                    activeProtocol     = protocol;
                    period             = analysisPeriod;
                    runOnCallingThread = useCallingThread;
                    engine.Entries.Clear();
                    // The protocol becomes the only engine entry; the cast needs the concrete
                    // protocol type, and an InvalidCastException is caught below like any other
                    // start failure.
                    engine.Entries.Add((Lorvitor.ComponentModel.AnalysisProtocol)activeProtocol);

                    log.InfoFormat("Analysis protocol {0} starting analysis", activeProtocol!.Name);
                    ApplyEpochDuration(epochDuration);

                    // The flag is set before AnalysisStarted fires, so an End reached from then on
                    // does its teardown.
                    Interlocked.Exchange(ref active, 1);
                    AnalysisStarted?.Invoke(this, new AnalysisEventArgs(this));

                    // On the calling thread, Run finishes before Start returns, and so does End
                    // unless a Stop requested cancellation.
                    if (runOnCallingThread)
                        Run();
                    else
                    {
                        log.DebugFormat("Starting new Thread to do the analysis");
                        // The thread's UI culture comes from the constructor's language id; an
                        // unknown culture name makes the CultureInfo constructor throw, and the
                        // catch below reports it.
                        analysisThread = new Thread(Run)
                        {
                            Name          = "AnalysisThread",
                            IsBackground  = true,
                            Priority      = ThreadPriority.Normal,
                            CurrentUICulture = new CultureInfo(cultureName)
                        };
                        analysisThread.Start();
                    }
                }
                else
                {
                    log.Info("Analysis engine busy running another analysis");
                    // Thrown only to reach the shared catch, which turns it into a log entry and a
                    // LogUpdate message instead of letting it propagate.
                    throw new Exception(Strings.AnalysisEngineRunning);
                }
            }
            catch (ThreadAbortException)
            {
                // A thread abort is rethrown, not logged as a start failure.
                throw;
            }
            catch (Exception e)
            {
                log.ErrorFormat("Error while calling Analysis.Start() for protocol {0} : {1}", activeProtocol.Name,
                    e.Message);
                SetLog(string.Format(Strings.StartingAnalysisFromProtocolFail, activeProtocol.Name, e.Message));
            }
        }

        /// <summary>
        /// The older base's call: runs the given detector instances, no protocol; a start while
        /// another analysis runs is refused.
        /// </summary>
        public void Start(IDetector[] detectors, TimeSpan epochDuration, Period analysisPeriod, bool useCallingThread)
        {
            // Unlike the protocol overload, this one returns quietly after logging when the engine
            // is busy.
            if (engine.Status == AnalysisEngineStatus.Scoring || engine.Status == AnalysisEngineStatus.Running)
            {
                log.Info("Analysis engine busy running another analysis");
                return;
            }
            cancellation       = new CancellationTokenSource();
            // With no protocol, Run skips the completion log line and passes false for allowing
            // detector failures.
            activeProtocol     = null;
            period             = analysisPeriod;
            runOnCallingThread = useCallingThread;
            engine.Entries.Clear();
            foreach (IDetector detector in detectors)
                engine.Entries.Add(detector);
            ApplyEpochDuration(epochDuration);

            Interlocked.Exchange(ref active, 1);
            AnalysisStarted?.Invoke(this, new AnalysisEventArgs(this));

            if (runOnCallingThread)
                Run();
            else
            {
                analysisThread = new Thread(Run) { Name = "AnalysisThread", IsBackground = true, CurrentUICulture = new CultureInfo(cultureName) };
                analysisThread.Start();
            }
        }

        private void ApplyEpochDuration(TimeSpan timeSpan)
        {
            // Only entries where gz() yields an ISettingsContainer holding DetectorSettings get
            // the duration; all other entries are left unchanged.
            foreach (EngineEntry entry in engine.Entries.All)
            {
                if (entry.gz() is ISettingsContainer settingsContainer)
                {
                    var ds = settingsContainer.Settings as DetectorSettings;
                    if (ds != null) ds.EpochDuration = timeSpan;
                }
            }
        }

        private void Run()
        {
            try
            {
                int nCounter;
                // Polls up to 1000 times at 50 ms, about 50 seconds, for pending signal updates to
                // settle; Update is called whether or not they did.
                for (nCounter = 0; nCounter < 1000; nCounter++)
                {
                    if (!signals.IsUpdatingOrPendingUpdate) break;
                    Thread.Sleep(50);
                }
                signals.Update();

                // Throws Exceptions
                engine.Initialize(period, activeProtocol?.AllowDetectorFailures ?? false);

                DateTime startTime = DateTime.Now;

                // Process epochs
                progress = 0;
                // Each Process call advances the engine, and the loop ends once its status is
                // neither Running nor Ready.
                while (engine.Status == AnalysisEngineStatus.Running || engine.Status == AnalysisEngineStatus.Ready)
                {
                    engine.Process(cancellation.Token);

                    double tmpProgress = engine.Progress;

                    // Fire ProgressUpdate event if at least 1% progress made or analysis complete
                    if (tmpProgress - progress >= 0.01 || tmpProgress >= 1.0)
                    {
                        ProgressUpdate?.Invoke(this, new AnalysisEventArgs(this));
                        progress = tmpProgress;
                    }
                    // Yields the rest of the time slice between Process calls.
                    Thread.Sleep(0);
                }

                if (activeProtocol != null) log.Info("Analysis of " + activeProtocol.Name + " complete");
                log.Info(TimeSpanUtils.TimeSpanToText(DateTime.Now - startTime));

                // When cancellation is requested, End is left to Stop, which calls it after
                // waiting.
                if (!cancellation.IsCancellationRequested)
                {
                    End();
                }
            }
            catch (Exception e)
            {
                // A failure in Initialize or Process is logged and the analysis is ended, unless
                // Stop is already ending it.
                log.Error("Run: Error running engine", e);
                if (!cancellation.IsCancellationRequested)
                {
                    End();
                }
            }
        }

        public void Stop()
        {
            // Cancels the token that Run passes to engine.Process.
            cancellation.Cancel();

            var safety = 0;
            // Waits at most about 50 polls of 10 ms while no entry reports Finished; with no
            // entries the condition stays true and the full wait is spent.
            while (engine.Entries.All.All(q => q.Status != DetectorStatus.Finished) && safety++ < 50)
                Thread.Sleep(10);

            // A run on the calling thread has no thread to wait for.
            if (!runOnCallingThread && analysisThread != null && analysisThread != Thread.CurrentThread)
            {
                log.Warn("Waiting for analysis thread to finish");
                // Blocks until Run returns; the check above keeps a Stop called from the analysis
                // thread itself from joining its own thread.
                analysisThread.Join();
                analysisThread = null;
            }
            // Called in every case; if Run already ended the analysis, the active flag turns this
            // call into a no-op.
            End();
        }

        private void End()
        {
            // Only the first caller after a start reads 1 and goes on.
            if (Interlocked.Exchange(ref active, 0) == 0) return;
            try
            {
                // AnalysisEnded fires before the engine's teardown steps; an exception from a
                // handler or a step skips the remaining steps and is only logged.
                AnalysisEnded?.Invoke(this, new AnalysisEventArgs(this));

                engine.Recording?.Scorings.Active.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Activity.Movement);

                engine.AddDescriptionComments();
                engine.DisposeDetectors();
                engine.Ended();
            }
            catch (Exception e)
            {
                log.Error("End: Error in ending function", e);
            }
        }

        public double Progress
        {
            get { return progress; }
        }

        public IAnalysisEntry[] Entries
        {
            // A copy taken now, so later changes to the engine's entries do not alter the returned
            // array.
            get { return engine.Entries.All.ToArray(); }
        }

        public void WaitForStop()
        {
            // A calling-thread run has already finished by the time Start returns.
            if (runOnCallingThread) return;
            analysisThread?.Join();
        }

        public void SetLog(string message)
        {
            // Raised on whichever thread calls it, including the analysis thread when the engine
            // reports through this callback.
            LogUpdate?.Invoke(this, new AnalysisLogEventArgs(message));
        }
    }
}
