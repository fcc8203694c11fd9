/*
 * Runs a threshold locator over the stream exposed by ChestExcursion, so that periods where it
 * stays at or above 0.5 are reported to ProcessMovement. Initialize fails when the stream is
 * absent; otherwise it opens the stream and creates the locator before connecting session events.
 * Process feeds each block it reads to the locator and finalizes it when the stream ends, and
 * session starts and ends also initialize and finalize it. ApneaEventArgs pairs a period with a
 * marker type, both fixed at construction.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class ApneaEventArgs : EventArgs
    {
        private Period _Period;
        private MarkerType _Type;
        public ApneaEventArgs(Period period, MarkerType type)
        {
            SetPeriod(period);
            SetType(type);
        }

        public Period Period
        {
            get { return _Period; }
        }
        private void SetPeriod(Period value)
        {
            _Period = value;
        }
        public MarkerType Type
        {
            get { return _Type; }
        }
        private void SetType(MarkerType value)
        {
            _Type = value;
        }
    }

    public class ApneaHypopneaMovementPhase : SignalAnalysisPhase
    {
        private StaticThresholdLocator _MovementLocator;

        #region SignalAnalysisPhase Implementation

        public override bool Initialize()
        {
            if (!Streams.Contains(ResourceStrings.GetString(-138585813)))
                return false;
            else
            {
                Streams.Open(ResourceStrings.GetString(-138585813));

                // The length arguments come from the sampling rate: (long)SamplingRate is one
                // second of samples, e.g. 25 at 25 Hz, and long.MaxValue is passed in the middle
                // position.
                _MovementLocator = new StaticThresholdLocator(0.5, ThresholdOperator.GreaterOrEqual, (long)ChestExcursion.SamplingRate, long.MaxValue, (long)ChestExcursion.SamplingRate);
                _MovementLocator.PeriodFound += new EventHandler<EventArgs<IndexRange>>(ProcessMovement);
                ConnectSessionEvents();

                return true;               
            }
        }

        private IStream ChestExcursion
        {
            get { return Streams[ResourceStrings.GetString(-138585813)]; }
        }

        private void ProcessMovement(object sender, EventArgs<IndexRange> e)
        {
            // The movement period is stretched to 10 seconds past the range's last sample.
            Period movement = new Period(ChestExcursion.PositionToTime(e.Data.FirstIndex), ChestExcursion.PositionToTime(e.Data.LastIndex).AddSeconds(10.0));
        }

        public override bool Process()
        {
            double[] read = ChestExcursion.Read();
            if (read.Length > 0)
            {
                _MovementLocator.Process(read);
            }
            
            // Reaching the end of this stream finalizes the locator, even though the return value
            // below depends on all streams.
            if(ChestExcursion.IsAtEnd)
            {
                _MovementLocator.Finalize((int)ChestExcursion.Position);
            }
            return !Streams.IsAtEnd;
        }

        // Scores no markers itself.
        public override Expression ScoredMarkers { get { return null; } }

        public override void Finalizing()
        {
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            // Session positions are cast to int before they reach the locator.
            _MovementLocator.Initialize((int)args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _MovementLocator.Finalize((int)args.Position);
        }

        #endregion
    }
}
