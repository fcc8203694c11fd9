/*
 * Wraps a recording's info, signals, scorings and media channels, works out its study type and
 * start and stop times, and pushes preview and online modes down to the signals and the period
 * handler. A PeriodHandler built from the scorings and signals follows the online flag through its
 * caching setting. Close disposes derived signals before the others, then sets the signal and
 * scoring references to null, so members that walk Signals need them set.
 * WaitForAllSignalProcessing polls until loading and background work end, then waits on each
 * cached derived signal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using log4net;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine
{
    public class Recording : IRecording
    {
        private bool _previewMode;
        private bool _isOnlineRecording;

        private readonly List<string> _files = new List<string>();
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Recording));

        public event EventHandler PreviewModeChanged;
        public event EventHandler OnlineRecordingStatusChanged;

        /// <summary>
        /// A null signals, scorings or channels argument leaves that property unset, and the files
        /// array is copied into the internal list.
        /// </summary>
        public Recording(IRecordingInfo info, ISignals signals, IScorings scorings,
            IMediaChannels channels, string[] files)
        {
            Info = info;

            _previewMode = false;
            if (files != null)
                _files.AddRange(files);

            if (signals != null) Signals = signals;
            if (scorings != null) Scorings = scorings;
            if (channels != null) MediaChannels = channels;

            PeriodHandler = new PeriodHandler(Scorings, Signals);
            // Subscribing here lets signals added later pick up the current preview mode.
            if (Signals != null)
                Signals.SignalAdded += _signals_SignalAdded;

            if (Info == null)
                return;
            // A study type that is already set is kept, and detection runs only when it is empty.
            if (!string.IsNullOrEmpty(Info.StudyType))
                return;

            // Checks run in rising priority: default Respiratory, then Lorvitor SAS for a unipolar
            // EEG-AFz signal, then PSG for any unipolar EEG signal, which overrides the others.
            info.StudyType = "Respiratory";
            if (signals != null)
            {
                // This check compares the full type text, so only the AFz EEG type matches, while
                // the next compares the main type and so matches every unipolar EEG type.
                if (signals.Any(signal => signal.Info.Type.ToString().ToLower() == "eeg-afz" && signal.Info.IsBipolar == false))
                    info.StudyType = "Lorvitor SAS";
            }
            if (signals != null)
            {
                if (signals.Any(signal => signal.Info.Type.MainType.ToLower() == "eeg" && signal.Info.IsBipolar == false))
                    info.StudyType = "PSG";
            }
        }

        private void _signals_SignalAdded(object sender, SignalEventArgs e)
        {
            // Only writable signals carry a preview flag; other signals are left as they are.
            if (e.Signal is IWritableSignal signal)
            {
                signal.PreviewMode = _previewMode;
            }
        }


        public IScorings Scorings { get; private set; }

        public ISignals Signals { get; private set; }

        public IMediaChannels MediaChannels { get; }

        public IPeriodHandler PeriodHandler { get; }

        /// <summary>
        /// Read-only here means the ReadOnly attribute is set on the storage directory itself.
        /// </summary>
        public bool IsReadOnly => IsDirReadOnly(Info.Storage.Directory);

        public DateTime StartTime
        {
            get
            {
                // DateTime.MinValue and MaxValue count as no start; the signals' start is used
                // whenever they report a real one, and the info start is used only when it exists
                // and the signals lack one.
                if (!Info.RecordingStart.HasValue ||
                    (Signals != null && Signals.StartTime != DateTime.MinValue && Signals.StartTime != DateTime.MaxValue))
                    return Signals.StartTime;
                return Info.RecordingStart.Value;
            }
        }

        public DateTime StopTime
        {
            get
            {
                // This mirrors StartTime: the info stop is used only when it exists and the
                // signals give no usable stop.
                var stopTime = Info.RecordingStop.HasValue && 
                    (Signals == null || Signals.StopTime == DateTime.MinValue || Signals.StopTime == DateTime.MaxValue) 
                    ? Info.RecordingStop.Value 
                    : Signals.StopTime;

                // Clamping keeps Duration from going negative: a start of 10:00 with a stop of
                // 09:59 yields 10:00 and a zero Duration.
                if (stopTime < StartTime)
                    stopTime = StartTime;
                return stopTime;
            }
        }

        public TimeSpan Duration => StopTime - StartTime;

        public IRecordingInfo Info { get; }

        public IRecordingStorage Storage => Info.Storage;

        public IWriteableFileFormat FileFormat { get; set; }

        public void Close()
        {
            Scorings?.Close();

            if (Signals != null)
            {
                // Derived signals go first, with any caching work cancelled before disposal; a
                // failing Dispose is logged so the remaining signals are still disposed.
                foreach (var signal in Signals)
                {
                    if (signal is IDerivedSignal)
                    {
                        var disposable = signal as IDisposable;

                        if (disposable != null)
                        {
                            var cachedSignal = signal as ICachedDerivedSignal;
                            cachedSignal?.Cancel();

                            try
                            {
                                disposable.Dispose();
                            }
                            catch (Exception ex)
                            {
                                var name = signal.ToString();
                                Logger.Error($"Close: Error while disposing signal {name}", ex);
                            }
                        }
                    }
                }

                // A short pause separates the two passes before the signals that are not derived
                // are disposed.
                Thread.Sleep(10);

                foreach (var signal in Signals)
                {
                    if (!(signal is IDerivedSignal))
                    {
                        var disposable = signal as IDisposable;

                        if (disposable != null)
                        {
                            try
                            {
                                disposable.Dispose();
                            }
                            catch (Exception ex)
                            {
                                var name = signal.ToString();
                                Logger.Error($"Close: Error while disposing signal {name}", ex);
                            }
                        }
                    }
                }
            }
            Signals = null;
            Scorings = null;
        }

        private void TryDisposingOfSignals()
        {
            foreach (var signal in Signals)
            {
                if (signal is IDerivedSignal)
                {
                    var disposable = signal as IDisposable;
                    if (disposable != null)
                    {
                        var cachedSignal = signal as ICachedDerivedSignal;
                        cachedSignal?.Cancel();

                        try
                        {
                            disposable.Dispose();
                        }
                        catch (Exception ex)
                        {
                            var name = signal.ToString();
                            Logger.Error($"Close: Error while disposing signal {name}", ex);
                        }
                    }
                }
            }
        }

        public bool Empty
        {
            get
            {
                return (Signals.Count == 0) && (Scorings.Count == 0);
            }
        }

        public string[] Files => _files.ToArray();

        public void AddFile(string file)
        {
            _files.Add(file);
        }

        private static bool IsDirReadOnly(string path)
        {
            DirectoryInfo info = new DirectoryInfo(path);
            // The bitwise test looks only at the ReadOnly flag among the directory's attributes.
            return (info.Attributes & FileAttributes.ReadOnly) > 0;
        }

        public bool PreviewMode
        {
            get { return _previewMode; }
            set
            {
                // Setting the same value does nothing, so neither signals nor subscribers are
                // touched.
                if (_previewMode == value)
                    return;

                _previewMode = value;
                foreach (var signal in Signals)
                {
                    var s = signal as IWritableSignal;
                    if (s != null)
                        s.PreviewMode = _previewMode;

                    // The preview sessions are copied to an array first, so the removal loop does
                    // not change Sessions while enumerating it.
                    var previewSessions = signal.Sessions.Where(session => session.IsPreview).ToArray();

                    foreach (var session in previewSessions)
                    {
                        Logger.Debug("Removing preview session for signal " + signal.Info.Label);
                        signal.Sessions.Remove(session);
                    }
                }
                PreviewModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }       
        public bool IsOnlineRecording
        {
            get { return _isOnlineRecording; }
            set
            {
                if (value == _isOnlineRecording)
                    return;

                _isOnlineRecording = value;
                // While online, the period handler stops caching analysis periods; turning online
                // off turns caching back on.
                PeriodHandler.CacheAnalysisPeriods = !value;
                OnlineRecordingStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool DownloadWasCancelled { get; set; }

        public bool HasALocalDatabase => true;

        public void WaitForDerivedSignals()
        {
            if (Signals == null)
                return;

            var derivedSignals = Signals.Where(s=>s is ICachedDerivedSignal).ToList().Select(ds=> ds as ICachedDerivedSignal).ToList();
            // Each cached derived signal is waited on in turn, so this returns only after the last
            // one finishes.
            foreach (var derivedSignal in derivedSignals)
            {
                derivedSignal?.WaitForSignal();
            }
        }
        /// <summary>IRecording's form: 3 attempts 500 ms apart, as the comment below reckons.</summary>
        public void WaitForAllSignalProcessing() => WaitForAllSignalProcessing(3, 500);

        public void WaitForAllSignalProcessing(int maxAttempts, int sleepIntervalMs)
        {
            // wait for all download/background processes to finish
            int attemptIndex = 0;
            while (AnySignalIsProcessing())
            {
                // With 3 attempts and 500 ms, a recording that stays busy is checked four times
                // with three 500 ms sleeps between; the fourth check throws, and its message
                // reports 4 because the counter is incremented before the throw.
                if (attemptIndex++ >= maxAttempts)
                    throw new ApplicationException($"Unable to open recording after {attemptIndex} retries with an {sleepIntervalMs}ms interval");
                Thread.Sleep(sleepIntervalMs);
            }

            WaitForDerivedSignals();
        }

        private bool AnySignalIsProcessing()
        {
            if (Signals == null)
                return false;

            // Online signals or pending updates count as busy; with no writable file format the
            // cached derived signals are not checked, otherwise any one not yet saved keeps the
            // wait going.
            if (Signals.IsOnline(false))
                return true;
            if (Signals.IsUpdatingOrPendingUpdate)
                return true;
            if (Signals.Factory.WritableFileFormat == null)
                return false;
            return Signals.Where(s => s is ICachedDerivedSignal).Cast<ICachedDerivedSignal>().Any(ds => !ds.IsSaved);
        }
    }
}
