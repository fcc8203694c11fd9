/*
 * Runs a NoEffortLocator over one effort stream and records each range it reports, converted from
 * sample indices to times, into a Periods collection owned by the caller. The caller brackets
 * reading with Initialize and Finalize for each session and calls Process once per block.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

namespace BraneRix.DetectorLibrary.Phases
{
    public class EffortStopClassifier
    {
        private NoEffortLocator m_Locator;
        private Periods m_EffortPeriods;
        private IStream m_Stream;

        public EffortStopClassifier(IStream stream, Periods effortPeriods)
        {
            m_EffortPeriods = effortPeriods;
            Stream = stream;
            // The low-pass filter setting is applied to the stream before the locator is built and
            // before any read.
            stream.SetLPFilter(1, false, false);
            m_Locator = new NoEffortLocator(stream.SamplingRate);
            m_Locator.MarkerFound += MarkerFound;
        }

        private void MarkerFound(
            object sender,
            EventArgs<DataIndexRange<double>> e)
        {
            Period period = new Period(
                Stream.PositionToTime(e.Data.FirstIndex), 
                Stream.PositionToTime(e.Data.LastIndex));
            m_EffortPeriods.Add(period);
        }

        public bool Process()
        {
            if (Stream.IsAtEnd)
                return false;
            double[] vector = Stream.Read();
            m_Locator.Process(vector);
            // Returns false on the call that reads the final block, so that block is still
            // processed.
            return !Stream.IsAtEnd;
        }

        public void Initialize(int startIndex)
        {
            m_Locator.Initialize(startIndex);
        }

        public void Finalize(int stopIndex)
        {
            m_Locator.Finalize(stopIndex);
        }

        public IStream Stream
        {
            get { return m_Stream; }
            private set { m_Stream = value; }
        } 
    }
}
