using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;

namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Written from its callers, from its settings and ActivityDetectionPhase beside it: scores theta
    /// where, over each second of the input, the theta band's power (ThetaLow-ThetaHigh Hz) is at least ThetaRatio times
    /// the delta band's (DeltaLow-DeltaHigh Hz) for at least MinimumDuration seconds; runs less than JoinInterval seconds
    /// apart are joined. The input is the settings' first (its name is a hidden string).
    /// </summary>
    internal sealed class ThetaDetectionPhase : SignalAnalysisPhase
    {
        private readonly ThetaSettings _settings;
        private string _input;
        private StaticThresholdLocator _locator;
        private BlockLine _blocks;
        private double _rate;

        public ThetaDetectionPhase(ThetaSettings settings) { _settings = settings; }

        public override Expression ScoredMarkers { get { return FullTypes.Signal.Theta; } }

        public override bool Initialize()
        {
            _input = _settings?.InputSources.Select(i => i.Name).FirstOrDefault(Streams.Contains);
            if (_input == null)
                return false;
            Streams.Open(_input);
            _rate = Streams[_input].SamplingRate;
            _blocks = new BlockLine((int)_rate);
            // The locator counts one-second blocks, so the durations are given in seconds.
            _locator = new StaticThresholdLocator(_settings.ThetaRatio, ThresholdOperator.GreaterOrEqual,
                (long)_settings.MinimumDuration, Int32.MaxValue, (long)_settings.JoinInterval);
            _locator.PeriodFound += PeriodFound;
            ConnectSessionEvents();
            return true;
        }

        public override bool Process()
        {
            _blocks.AddData((DoubleVector)Streams[_input].Read());
            var ratios = new List<double>();
            while (_blocks.IsBlockReady)
            {
                double[] block = (double[])_blocks.GetBlock();
                double delta = BandPower.Of(block, _rate, _settings.DeltaLow, _settings.DeltaHigh);
                ratios.Add(delta > 0 ? BandPower.Of(block, _rate, _settings.ThetaLow, _settings.ThetaHigh) / delta : 0);
            }
            if (ratios.Count > 0)
                _locator.Process(ratios.ToArray());
            return !Streams.IsAtEnd;
        }

        public override void Finalizing()
        {
        }

        private void PeriodFound(object sender, EventArgs<IndexRange> e)
        {
            var stream = Streams[_input];
            DateTime from = stream.PositionToTime((long)(e.Data.FirstIndex * _rate));
            DateTime to = stream.PositionToTime((long)(e.Data.LastIndex * _rate)) + TimeSpan.FromSeconds(1);
            ScoreMarker(new Marker(new Period(from, to), FullTypes.Signal.Theta, stream.Type));
        }

        protected override void StartSession(object sender, StreamEventArgs e)
        {
            _blocks = new BlockLine((int)_rate);
            _locator.Initialize(e.Position / (long)_rate);
        }

        protected override void EndSession(object sender, StreamEventArgs e)
        {
            _locator.Finalize(e.Position / (long)_rate);
        }
    }

    /// <summary>Written from its callers (the rodent phases' band powers): the power of a block's DFT over the band's
    /// frequencies, in steps of the block's resolution.</summary>
    internal static class BandPower
    {
        public static double Of(double[] block, double rate, double low, double high)
        {
            int n = block.Length;
            double mean = block.Average(), power = 0;
            for (int k = (int)Math.Ceiling(low * n / rate); k <= (int)Math.Floor(high * n / rate) && k < n / 2; k++)
            {
                double re = 0, im = 0;
                for (int i = 0; i < n; i++)
                {
                    re += (block[i] - mean) * Math.Cos(2 * Math.PI * k * i / n);
                    im -= (block[i] - mean) * Math.Sin(2 * Math.PI * k * i / n);
                }
                power += (re * re + im * im) / n;
            }
            return power;
        }
    }
}
