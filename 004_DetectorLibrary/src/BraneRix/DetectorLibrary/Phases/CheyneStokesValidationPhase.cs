/*
 * Finds validated periods on one stream with a CSValidatedPeriodsLocator and appends each one,
 * converted from sample indices to times, to the Periods supplied by the caller. The phase scores
 * nothing itself; the caller owns that collection and reads it afterwards. Only session ends are
 * handled, where the locator is finalized.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class CheyneStokesValidationPhase : SignalAnalysisPhase
    {
        private readonly string _InputType;
        private CSValidatedPeriodsLocator _PeriodLocator;
        private Periods _Validated;
        public CheyneStokesValidationPhase(string inputType, Periods outputPeriods)
        {
            _InputType = inputType;
            _Validated = outputPeriods;
        }

        public override bool Initialize()
        {
            if (!Streams.Contains(_InputType))
                return false;
            else
            {
                Streams.Open(_InputType);
                ConnectSessionEvents();
                // Built with the stream's sampling rate and 0 as its second argument.
                _PeriodLocator = new CSValidatedPeriodsLocator(Input.SamplingRate, 0);
                _PeriodLocator.ValidPeriodFound += new EventHandler<EventArgs<DataIndexRange<double>>>(ReceivePeriod);
                return true;
            }
        }

        public override bool Process()
        {
            double[] read = Input.Read();
            if (read.Length > 0)
            {
                _PeriodLocator.Process(read);
            }
            return !Streams.IsAtEnd;
        }
        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _PeriodLocator.Finalize((int)args.Position);
        }
        public override void Finalizing()
        {
        }
        private void ReceivePeriod(object sender, EventArgs<DataIndexRange<double>> e)
        {
            DateTime begins = Input.PositionToTime(e.Data.FirstIndex);
            DateTime ends = Input.PositionToTime(e.Data.LastIndex);
            Period period = new Period(begins, ends);
            // Periods are appended in the order the locator reports them.
            _Validated.Add(period);
        }
        private IStream Input
        {
            get { return Streams[_InputType]; }
        }
    }
}
