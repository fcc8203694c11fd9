/*
 * Presents an SpO2 session whose samples are the artefact-filtered copy that PreProcessSpo2Session
 * builds once in the constructor. Every timing, identity and status member is passed straight
 * through to the source session. Because the whole cleaned signal is held in memory, ReadSamples
 * only slices the stored array.
 */
using System;
using Lorvitor.ComponentModel;

namespace Lorvitor.DynamicParameters.HypoxicBurden
{
    #nullable enable

    public class HypoxicBurdenSession : IDerivedSession
    {
        public event EventHandler? SessionChanged;
        private readonly ISession _sourceSession;
        private readonly double[] _preprocessedSignal;

        public HypoxicBurdenSession(ISession sourceSession)
        {
            _sourceSession = sourceSession;
            _preprocessedSignal = HypoxicBurdenUtilities.PreProcessSpo2Session(_sourceSession);
        }

        public double[] ReadSamples(long index, long length, ReadOptions options)
        {
            // Clamps index into [0, NumberOfSamples] and cuts length to what remains. For example,
            // with 1000 samples, index 990 and length 50, it returns 10 samples.
            index = Math.Max(0, Math.Min(index, NumberOfSamples));
            length = Math.Min(NumberOfSamples - index, length);
            var buffer = _preprocessedSignal.AsSpan();
            buffer = buffer.Slice((int) index, (int) length);
            return buffer.ToArray();
        }

        public long NumberOfSamples => _sourceSession.NumberOfSamples;
        public double SamplingRate => _sourceSession.SamplingRate;
        public DateTime StartTime => _sourceSession.StartTime;
        public DateTime OriginalStartTime => _sourceSession.OriginalStartTime;
        public DateTime StopTime => _sourceSession.StopTime;
        public TimeSpan Duration => _sourceSession.Duration;
        public TimeSpan TimeOffset {
            get => _sourceSession.TimeOffset;
            // Assignments are ignored, and the offset always comes from the source session.
            set { }
        }
        public long DateToIndex(DateTime time) => _sourceSession.DateToIndex(time);
        public DateTime IndexToDate(long index) => _sourceSession.IndexToDate(index);
        public bool IsOnline => _sourceSession.IsOnline;
        public bool IsPreview => _sourceSession.IsPreview;
        public Guid Guid => _sourceSession.Guid;
        /// <summary>
        /// Guid is the source session's Guid, so this matches only that source.
        /// </summary>
        public bool HasSourceSession(Guid sourceSessionGuid)
        {
            return Guid == sourceSessionGuid;
        }
    }
}
