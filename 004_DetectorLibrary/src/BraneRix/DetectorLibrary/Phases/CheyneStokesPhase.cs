/*
 * Runs a PeriodicBreathingLocator over one stream and hands its findings to a
 * CheyneStokesExpertPhase instead of scoring them. Each index range the locator raises is
 * converted to a time period. Cheyne-Stokes ranges go into the expert's ScoredPeriods, and
 * crescendo-decrescendo ranges go to AddIndividualPeriod together with their value. The expert
 * reads these collections, so this phase must process its data before the expert runs.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class CheyneStokesPhase : SignalAnalysisPhase
    {
        private readonly TimeSpan _MinimumXpneaDuration;
        private readonly string _InputType;

        private PeriodicBreathingLocator _PeriodicBreathingLocator;

        private CheyneStokesExpertPhase _Expert;
        
        public CheyneStokesPhase(string inputType, TimeSpan minimumXpneaDuration, CheyneStokesExpertPhase expert)
        {
            // Stored at 2.5 times the given duration, e.g. 10 s becomes 25 s.
            _MinimumXpneaDuration = TimeSpan.FromSeconds(2.5 * minimumXpneaDuration.TotalSeconds);
            _InputType = inputType;
            _Expert = expert;
        }

        #region SignalAnalysisPhase Implementation

        public override bool Initialize()
        {
            if (!Streams.Contains(_InputType))
                return false;
            else
            {
                Streams.Open(_InputType);
                ConnectSessionEvents();

                _PeriodicBreathingLocator = new PeriodicBreathingLocator(Input.SamplingRate);
                _PeriodicBreathingLocator.CheyneStokesFound += new EventHandler<EventArgs<DataIndexRange<double>>>(CheyneStokesFound);
                _PeriodicBreathingLocator.CrescendoDecrescendoFound += new EventHandler<EventArgs<DataIndexRange<double>>>(CrescendoDecrescendoFound);
                return true;
            }
        }

        void CrescendoDecrescendoFound(object sender, EventArgs<DataIndexRange<double>> e)
        {
            DateTime begins = Input.PositionToTime(e.Data.FirstIndex);
            DateTime ends = Input.PositionToTime(e.Data.LastIndex);
            Period period = new Period(begins, ends);
            // The locator's value travels with the period; the expert counts 0.8 or more as a
            // strong period.
            _Expert.AddIndividualPeriod(period, e.Data.Value);
        }

        void CheyneStokesFound(object sender, EventArgs<DataIndexRange<double>> e)
        {
            DateTime begins = Input.PositionToTime(e.Data.FirstIndex);
            DateTime ends = Input.PositionToTime(e.Data.LastIndex);
            Period period = new Period(begins, ends);
            // Added straight to the expert's list, which the expert's Process walks by index.
            _Expert.ScoredPeriods.Add(period);
        }

        private IStream Input
        {
            get
            {
                return Streams[_InputType];
            }
        }

        public override bool Process()
        {
            double[] read = Input.Read();

            if (read.Length > 0)
            {
                _PeriodicBreathingLocator.Process(read);
            }
            // The locator is finalized only in EndSession, not when this stream reaches its end.
            return !Streams.IsAtEnd;
        }
        public override void Finalizing()
        {
        }
        protected override void StartSession(object sender, StreamEventArgs args)
        {
            _PeriodicBreathingLocator.Initialize((int)args.Position);
        }
        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _PeriodicBreathingLocator.Finalize((int)args.Position);
        }

        #endregion
    }
}
