/*
 * Represents an opened recording by holding its info, signals, scorings, media channels and the
 * list of files that belong to it. The constructor subscribes to SignalAdded, so a signal added
 * later takes on the current preview mode. It also fills in a missing study type: one table string
 * by default, and another if any signal is a unipolar "volt" signal. Setting PreviewMode pushes
 * the mode to every writable signal, drops in-memory sessions and then raises PreviewModeChanged.
 * Close disposes derived signals before the others and then releases signals and scorings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine
{
    public class Recording : IRecording
    {
        private readonly IMediaChannels mediaChannels;
        private IScorings scorings;
        private ISignals signals;
        /// <summary>
        /// Filled from the constructor array and added to by AddFile; Files hands out a copy, so
        /// callers cannot change this list.
        /// </summary>
        private readonly List<string> files = new List<string>();
        private readonly IRecordingInfo info;
        private bool previewMode;
        private EventHandler previewModeChanged;
        private IWriteableFileFormat fileFormatManager;
        private bool isOnlineRecording;

        public Recording(IRecordingInfo info, ISignals signals, IScorings scorings, IMediaChannels channels, string[] files) {
            this.info = info;
            if (files != null)
                this.files.AddRange(files);

            this.previewMode = false;

            if (signals != null)
                this.signals = signals;
            if (scorings != null)
                this.scorings = scorings;

            if (channels != null)
                this.mediaChannels = channels;


            // Keeps signals added after construction in step with the current preview mode.
            this.signals.SignalAdded += new SignalChangeHandler(Signals_SignalAdded);

            // Runs only when the study type is null or empty. The default is set first and then
            // overridden once by the first signal whose main type is "volt" (case-insensitive) and
            // which is not bipolar.
            if (Info != null && String.IsNullOrEmpty(Info.StudyType))
            {
                info.StudyType = StringTable.GetString(-1347859079);
                foreach (var s in signals.Where(x => ((ISignal)x).Type.MainType.ToLower() == "volt" && !((ISignal)x).IsBiPolar))
                {
                    info.StudyType = StringTable.GetString(-1347859093);
                    break;
                }
            }
        }

        /// <summary>
        /// Subscribing and unsubscribing are lock-free. Each builds a new delegate from the current
        /// one and stores it with CompareExchange only if the field has not changed in the
        /// meantime, retrying otherwise, so concurrent subscribers are not lost.
        /// </summary>
        public event EventHandler PreviewModeChanged
        {
            add
            {
                EventHandler onPreviewModeChanged = this.previewModeChanged;
                EventHandler original;
                do
                {
                    original = onPreviewModeChanged;
                    EventHandler value2 = (EventHandler)Delegate.Combine(original, value);
                    onPreviewModeChanged = Interlocked.CompareExchange<EventHandler>(ref this.previewModeChanged, value2, original);
                }
                while (onPreviewModeChanged != original);
            }
            remove
            {
                EventHandler onPreviewModeChanged = this.previewModeChanged;
                EventHandler original;
                do
                {
                    original = onPreviewModeChanged;
                    EventHandler value2 = (EventHandler)Delegate.Remove(original, value);
                    onPreviewModeChanged = Interlocked.CompareExchange<EventHandler>(ref this.previewModeChanged, value2, original);
                }
                while (onPreviewModeChanged != original);
            }
        }

        /// <summary>
        /// Gives a newly added writable signal the recording's current preview mode; other signal
        /// kinds are left as they are.
        /// </summary>
        void Signals_SignalAdded(object sender, SignalEventArgs e)
        {
            var ws = e.Signal as IWritableSignal;
            if (ws != null)
            {
                ws.PreviewMode = previewMode;
            }
        }

         #region IRecording Members

         public IScorings Scorings {
            get { return scorings; }
        }

        public ISignals Signals {
            get { return signals; }
        }

        public IMediaChannels MediaChannels {
            get { return mediaChannels; }
        }

        /// <summary>
        /// Reads the ReadOnly attribute of the recording's directory; DirectoryInfo.Attributes
        /// throws if that directory does not exist.
        /// </summary>
        public bool IsReadOnly {
            get
            {
                return checkReadOnly(info.Location.Directory);
            }
        }

        public DateTime StartTime {
            get
            {
                // MinValue or MaxValue from the signals counts as "no time known". In that case
                // the info's RecordingStart is used if it has a value; otherwise the signals' own
                // time is returned.
                DateTime stt = info.RecordingStart != null && signals != null && (signals.StartTime == DateTime.MinValue || signals.StartTime == DateTime.MaxValue) ? info.RecordingStart.Value : signals.StartTime;
                return stt;
            }
        }

        public DateTime StopTime {
            get
            {
                DateTime stp = info.RecordingStop != null && signals != null && (signals.StopTime == DateTime.MinValue || signals.StopTime == DateTime.MaxValue) ? info.RecordingStop.Value : signals.StopTime;

                // The stop time is clamped so Duration is never negative: with a start at 10:00
                // and a stop at 09:59, the stop becomes 10:00 and the duration zero.
                if (stp < StartTime) stp = StartTime;
                return stp;
            }
        }

        public TimeSpan Duration {
            get { return StopTime - StartTime; }
        }

        public IRecordingInfo Info {
            get { return info; }
        }

        public RecordingLocation Location {
            get { return info.Location; }
        }

        public IWriteableFileFormat FileFormat {
            get { return fileFormatManager; }
            set { fileFormatManager = value; }
        }

        /// <summary>
        /// Order matters: scorings are closed first, then derived signals are disposed, then all
        /// the rest. Exceptions from Dispose are swallowed so that one failing signal does not stop
        /// the others.
        /// </summary>
        public void Close() {

            if (scorings != null)
            {
                scorings.Close();
            }

            if (signals != null)
            {

                foreach (ISignal s in signals)
                {
                    if (s is IDerivedSignal)
                    {
                        var disp = s as IDisposable;
                        if (disp != null)
                        {
                            try
                            {
                                disp.Dispose();
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // A 10 ms pause separates the derived pass from the pass over the other signals.
                Thread.Sleep(10);

                foreach (ISignal s in signals)
                {
                    if (!(s is IDerivedSignal))
                    {
                        var disp = s as IDisposable;
                        if (disp != null)
                        {
                            try
                            {
                                disp.Dispose();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            // From here on Signals and Scorings return null.
            signals = null;
            scorings = null;
        }

        /// <summary>
        /// Both collections are dereferenced, so this needs signals and scorings to be present,
        /// which is no longer true after Close.
        /// </summary>
        public bool Empty {
            get {
                return signals.Count == 0 && scorings.Count == 0;
            }
        }

        public String[] Files
        {
            get
            {
                return files.ToArray();
            }
        }

        public void AddFile(string file)
        {
            files.Add(file);
        }

        #endregion

        private static bool checkReadOnly(String folder)
        {
            DirectoryInfo dir = new DirectoryInfo(folder);
            return ((dir.Attributes & FileAttributes.ReadOnly) > 0);
        }

        /// <summary>
        /// Nothing happens when the value is unchanged, so the event fires only on a real change.
        /// </summary>
        public bool PreviewMode
        {
            get { return previewMode; }
            set
            {

                if (previewMode != value)
                {
                    previewMode = value;

                    foreach (ISignal s in this.Signals)
                    {
                        var sig = s as IWritableSignal;
                        if (sig != null)
                        {
                            sig.PreviewMode = previewMode;
                        }

                        // In-memory sessions are collected first and removed afterwards, so the
                        // session collection is not changed while it is being enumerated.
                        var delist = new List<ISession>();
                        foreach (ISession session in s.Sessions.Items)
                        {
                            var ses = session as InMemorySession;
                            if (ses != null)
                            {
                                delist.Add(ses);                                
                            }
                        }
                        foreach (var y in delist)
                        {
                            s.Sessions.Remove(y);
                        }
                    }

                    // Raised only after every signal has been updated and its in-memory sessions
                    // removed.
                    if (previewModeChanged != null)
                        previewModeChanged(this, EventArgs.Empty);

                }
            }
        }

        /// <summary>
        /// A plain flag that the other members of this class do not read.
        /// </summary>
        public bool IsOnlineRecording 
        { 
            get
            {
                return isOnlineRecording;
            }
            set
            {
                isOnlineRecording = value;
            }
        }
    }
}
