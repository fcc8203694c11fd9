/*
 * Combines an FIR-filtered view of a source signal with the write side of that same source. Reads
 * go through the FIRFilterSignal base, while every IWritableSignal member forwards to the source
 * cast as IWritableSignal. If the source does not implement that interface, the field is null.
 * Path and UpdateSessions handle that case, but the other members then throw
 * NullReferenceException.
 */
using Lorvitor.ComponentModel;
using BraneRix.SignalProcessing;
using System;

namespace BraneRix.DataEngine
{
    public class WritableSignalFilter : FIRFilterSignal, IWritableSignal
    {
        private IWritableSignal _writableSignal;

        public WritableSignalFilter(ISignal source, FIRFilterSignal.FilterType cutoffType, double freq) : base(source, cutoffType, freq)
        {
            // The as cast yields null instead of throwing when the source is not writable.
            _writableSignal = source as IWritableSignal;
        }

        public bool Initialize()
        {
            return _writableSignal.Initialize();
        }
        public bool CanWrite => _writableSignal.CanWrite;
        public int BytesPerSample => _writableSignal.BytesPerSample;
        /// <summary>
        /// Reads Info from the writable source and returns null when that Info is not a
        /// ChannelTemplate.
        /// </summary>
        public ChannelTemplate Channel => ((ISignal)_writableSignal).Info as ChannelTemplate;
        public IWritableSession ActiveSession => _writableSignal.ActiveSession;

        public void CreateSession(DateTime startTime)
        {
            _writableSignal.CreateSession(startTime);
        }

        public void UpdateSamplingRate(double samplingRate)
        {
            _writableSignal.UpdateSamplingRate(samplingRate);
        }

        public void UpdateSessionStartTime(ISession session, TimeSpan offset)
        {
            _writableSignal.UpdateSessionStartTime(session, offset);
        }

        public bool NeedsNewSession(DateTime startTime, int count)
        {
            return _writableSignal.NeedsNewSession(startTime, count);
        }

        /// <summary>
        /// Returns an empty string rather than throwing when the source is not writable.
        /// </summary>
        public string Path => _writableSignal == null ? string.Empty : _writableSignal.Path;

        public void UpdateSessions()
        {
            _writableSignal?.UpdateSessions();
        }

        public TimeSpan MaximumPreviewDuration { get => _writableSignal.MaximumPreviewDuration; set=> _writableSignal.MaximumPreviewDuration = value; }
        public bool PreviewMode { get => _writableSignal.PreviewMode; set => _writableSignal.PreviewMode = value; }
        public bool IsOnlineRecording { get => _writableSignal.IsOnlineRecording; set => _writableSignal.IsOnlineRecording = value; }
    }
}
