/*
 * Scores artifact markers on a cannula flow stream from the stretches the threshold locator
 * reports for values below 0.009. Initialize accepts only a stream that is present and whose type
 * matches CannulaFlow. Each period the locator raises is converted to times, added to Scoring as a
 * signal artifact, and appended to the Periods that ArtifactManager holds under the CannulaFlow
 * name. That shared collection is fetched at construction, so other code reading the same name
 * sees these periods as they are found.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;

namespace BraneRix.DetectorLibrary.Phases
{
    public class CannulaFlowArtifactDetectorPhase : SignalAnalysisPhase
    {
        private readonly string _InputType;
        
        private StaticThresholdLocator _ArtifactLocator;
        private Periods _ArtifactPeriods;

        public CannulaFlowArtifactDetectorPhase(string inputType, ArtifactManager artifacts)
        {
            _ArtifactPeriods = artifacts.ArtifactsIn(SignalTypes.CannulaFlow.ToString());
            _InputType = inputType;
        }
        
        #region SignalAnalysisPhase implementation

        public override bool Initialize()
        {
            if (!Streams.Contains(_InputType))
                return false;

            if (!Input.Type.IsMatch(SignalTypes.CannulaFlow))
                return false; // need to return false or you'll have non-finalized phases later on

            Streams.Open(_InputType);

            // The first length argument is 240 seconds of samples, e.g. 24000 at 100 Hz; the one
            // after long.MaxValue is one second of samples.
            _ArtifactLocator = new StaticThresholdLocator(0.009, ThresholdOperator.Less, (long)(240 * Input.SamplingRate), long.MaxValue, (long)(Input.SamplingRate), true);
            _ArtifactLocator.PeriodFound += new EventHandler<EventArgs<IndexRange>>(ReceiveArtifactPeriod);

            ConnectSessionEvents();

            return true;
        }

        private IStream Input
        {
            get
            {
                return Streams[_InputType];
            }
        }
        private void ReceiveArtifactPeriod(object sender, EventArgs<IndexRange> e)
        {
            Period period = new Period(Input.PositionToTime(e.Data.FirstIndex), Input.PositionToTime(e.Data.LastIndex));
            // The same Period object is both scored and shared, so both consumers see identical
            // bounds.
            Scoring.Add(new Marker(period, FullTypes.Signal.Artifact, Input.Type));
            _ArtifactPeriods.Add(period);
        }
        public override bool Process()
        {
            double[] read = Input.Read();

            if (read.Length > 0)
            {
                _ArtifactLocator.Process(read);
            }
            // The locator is finalized here when the stream ends, and EndSession also finalizes it
            // at each session end.
            if (Input.IsAtEnd)
                _ArtifactLocator.Finalize((int)Input.Position);

            return !Streams.IsAtEnd;
        }

        public override void Finalizing()
        {
        }
        protected override void StartSession(object sender, StreamEventArgs args)
        {
            _ArtifactLocator.Initialize((int)args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _ArtifactLocator.Finalize((int)args.Position);
        }
        #endregion
    }
}
