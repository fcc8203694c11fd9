/*
 * Finds paradoxical breathing by feeding each block of the "Phase" stream to a threshold locator
 * and scoring every period it reports as a marker. Initialize must succeed before anything else
 * runs. It opens the stream, converts the settings from seconds to samples to build the locator,
 * and subscribes to the locator's period event. Session start and end events then reset and flush
 * the locator at stream positions.
 */
using System;

using BraneRix.DetectorLibrary.Components;

using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

namespace Lorvitor.Detectors.ParadoxicalBreathingDetector
{
    internal class ParadoxicalBreathingDetectorPhase : SignalAnalysisPhase
    {
        private StaticMinDurationThresholdLocator _markerLocator;
        private double _samplingRate;
        private readonly ParadoxicalBreathingDetectorSettings _settings;

        public ParadoxicalBreathingDetectorPhase(ParadoxicalBreathingDetectorSettings settings)
        {
            _settings = settings;
        }

        public override bool Initialize()
        {
            if (_settings == null) return false;
            if (!Streams.Contains("Phase")) return false;

            Streams.Open("Phase");
            _samplingRate = Streams["Phase"].SamplingRate;

            // Durations are in seconds and become sample counts by multiplying by the sampling
            // rate. The third argument takes half the minimum duration and clamps it to between 1
            // and 10 seconds. For example, with a 10 s minimum, a 2 s join interval and 10 Hz: the
            // third argument is min(max(1, 5), 10) × 10 = 50 samples, the minimum is 100, and the
            // join is 20.
            _markerLocator = new StaticMinDurationThresholdLocator(_settings.Threshold, ThresholdOperator.GreaterOrEqual, (long)(Math.Min(Math.Max(1, (_settings.MinimumDuration / 2.0)), 10) * _samplingRate), (long)(_settings.MinimumDuration * _samplingRate), long.MaxValue, (long)(_settings.JoinInterval * _samplingRate));

            _markerLocator.PeriodFound += _markerLocator_MarkerFound;

            ConnectSessionEvents();

            return true;
        }

        public override bool Process()
        {
            var data = Streams["Phase"].Read();

            _markerLocator.Process(data);
            // Returning false once the stream reaches its end stops further Process calls.
            return !Streams.IsAtEnd;
        }

        public override void Finalizing()
        {
        }

        public override Expression ScoredMarkers
        {
            get { return FullTypes.Breathing.Paradoxical; }
        }

        void _markerLocator_MarkerFound(object sender, EventArgs<IndexRange> e)
        {
            var firstDateTime = Streams["Phase"].PositionToTime(e.Data.FirstIndex);
            var lastDateTime = Streams["Phase"].PositionToTime(e.Data.LastIndex);

            // One sample period is added to the end so the period includes the duration of the
            // last sample.
            var marker = new Marker(new Period(firstDateTime, lastDateTime.AddSeconds(1 / _samplingRate)), FullTypes.Breathing.Paradoxical, Streams["Phase"].Type);
            ScoreMarker(marker);
        }

        protected override void StartSession(object sender, StreamEventArgs args)
        {
            _markerLocator.Initialize(args.Position);
        }

        protected override void EndSession(object sender, StreamEventArgs args)
        {
            _markerLocator.Finalize(args.Position);
        }
    }
}
