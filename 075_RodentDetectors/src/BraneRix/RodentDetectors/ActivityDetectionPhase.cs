/*
 * Turns one input stream into movement markers: each chunk read is cut into one-second blocks,
 * each block becomes its mean absolute level, and a threshold locator reports runs of those levels
 * as index ranges. Because the locator counts seconds, PeriodFound multiplies its indices by the
 * sampling rate to reach stream positions. Initialize must succeed before Process runs, and
 * session events reset the blocks and set the locator's start and end in seconds.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;

namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Written from its callers, from its settings: scores movement where the activity signal's mean
    /// absolute level over each second exceeds ActivityAmplitude for at least MinimumDuration seconds; movements less
    /// than JoinInterval seconds apart are joined.
    /// </summary>
    internal sealed class ActivityDetectionPhase : SignalAnalysisPhase
    {
        private const string Input = "Sample 1";
        private readonly ActivitySettings _settings;
        private StaticThresholdLocator _locator;
        private BlockLine _blocks;
        private double _rate;

        public ActivityDetectionPhase(ActivitySettings settings) { _settings = settings; }

        public override Expression ScoredMarkers { get { return FullTypes.Activity.Movement; } }

        public override bool Initialize()
        {
            if (_settings == null || !Streams.Contains(Input))
                return false;
            Streams.Open(Input);
            _rate = Streams[Input].SamplingRate;
            // One block holds one second of samples, e.g. 250 samples at 250 Hz.
            _blocks = new BlockLine((int)_rate);
            // The locator counts one-second blocks, so the durations are given in seconds.
            _locator = new StaticThresholdLocator(_settings.ActivityAmplitude, ThresholdOperator.Greater,
                (long)_settings.MinimumDuration, Int32.MaxValue, (long)_settings.JoinInterval);
            _locator.PeriodFound += PeriodFound;
            ConnectSessionEvents();
            return true;
        }

        public override bool Process()
        {
            _blocks.AddData((DoubleVector)Streams[Input].Read());
            var levels = new System.Collections.Generic.List<double>();
            while (_blocks.IsBlockReady)
                levels.Add(Maths.Mean(Maths.Abs(_blocks.GetBlock())));
            // The locator is called only when at least one whole block was ready.
            if (levels.Count > 0)
                _locator.Process(levels.ToArray());
            // Reading continues while the streams still have data.
            return !Streams.IsAtEnd;
        }

        public override void Finalizing()
        {
        }

        private void PeriodFound(object sender, EventArgs<IndexRange> e)
        {
            var stream = Streams[Input];
            DateTime from = stream.PositionToTime((long)(e.Data.FirstIndex * _rate));
            // With a 100 Hz rate and indices 5 to 7, samples 500 and 700 become times; one second
            // is added so the last block is covered whole.
            DateTime to = stream.PositionToTime((long)(e.Data.LastIndex * _rate)) + TimeSpan.FromSeconds(1);
            ScoreMarker(new Marker(new Period(from, to), FullTypes.Activity.Movement, stream.Type));
        }

        protected override void StartSession(object sender, StreamEventArgs e)
        {
            _blocks = new BlockLine((int)_rate);
            // Buffered samples from the previous session are dropped, and the locator starts at
            // the session's second, e.g. position 3000 at 100 Hz gives 30.
            _locator.Initialize(e.Position / (long)_rate);
        }

        protected override void EndSession(object sender, StreamEventArgs e)
        {
            _locator.Finalize(e.Position / (long)_rate);
        }
    }
}
