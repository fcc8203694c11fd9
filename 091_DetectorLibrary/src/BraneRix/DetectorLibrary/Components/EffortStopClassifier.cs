/*
 * Turns no-effort sample ranges found in one filtered stream into time periods appended to a
 * caller-supplied Periods. Call Initialize, then Process until it returns false, then Finalize;
 * each Process call reads one block.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace BraneRix.DetectorLibrary.Components
{
    public class EffortStopClassifier
    {
        private NoEffortLocator _noEffortLocator;
        private Periods _effortStopPeriods;

        public EffortStopClassifier(IStream stream, Periods effortPeriods)
        {
            _effortStopPeriods = effortPeriods;
            SetStream(stream);
            stream.ApplyButterworthFilter(null, 1, false);
            _noEffortLocator = new NoEffortLocator(stream.SamplingRate);
            _noEffortLocator.MarkerFound += NoEffortFound;
        }

        private void NoEffortFound(object sender, EventArgs<DataIndexRange<double>> e)
        {
            var period = new Period(Stream.PositionToTime(e.Data.FirstIndex), Stream.PositionToTime(e.Data.LastIndex));
            _effortStopPeriods.Add(period);
        }

        /// <summary>
        /// Returns false once the stream ends, including right after the block just read.
        /// </summary>
        public bool Process()
        {
            if (Stream.IsAtEnd)
            {
                return false;
            }

            var data = Stream.Read();
            _noEffortLocator.Process(data);

            return !Stream.IsAtEnd;
        }

        public void Initialize(int startIndex)
        {
            _noEffortLocator.Initialize(startIndex);
        }

        public void Finalize(int stopIndex)
        {
            _noEffortLocator.Finalize(stopIndex);
        }

        public IStream Stream { get; private set; }

        private void SetStream(IStream strm)
        {
            Stream = strm;
        }
    }
}
