using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Written from its callers, from its settings and the phases beside it: stages each 10 s epoch (the
    /// span of the settings' markers). Its inputs are the settings' four by position:
    /// the cortical EEG (the one required), the theta EEG (the theta detector's input), the EMG, the activity.
    /// An epoch whose EEG or EMG exceeds its artifact threshold is Artifact; an EMG RMS above EMGLevel is waking, Active
    /// Wake where the mean activity exceeds ActivityThreshold, else Wake; otherwise (unless ScoreOnlyWake) a delta share
    /// (DeltaLow-DeltaHigh of DeltaLow-ThetaHigh power) of at least SWSRatio is SWS (SWS2 from half-way to 1 when
    /// DiscriminateSWS, else SWS1), a theta/delta ratio of at least ThetaRatio is Paradoxical (SWS wins both when
    /// FavorSWS is set), and neither is Wake.
    /// </summary>
    internal sealed class RodentSleepScoringPhase : SignalAnalysisPhase
    {
        private static readonly TimeSpan Epoch = TimeSpan.FromSeconds(10);
        private readonly RodentSleepScoringSettings _settings;
        private string[] _inputs;
        private SynchronousStreamReader _reader;

        public RodentSleepScoringPhase(RodentSleepScoringSettings settings) { _settings = settings; }

        public override Expression ScoredMarkers
        {
            get
            {
                return FullTypes.Sleep.ActiveWake | FullTypes.Sleep.Wake | FullTypes.Sleep.Paradoxical |
                    FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2 | FullTypes.Sleep.Artifact;
            }
        }

        public override bool Initialize()
        {
            if (_settings == null)
                return false;
            _inputs = _settings.InputSources.Select(i => Streams.Contains(i.Name) ? i.Name : null).ToArray();
            if (_inputs.Length == 0 || _inputs[0] == null)
                return false;
            foreach (var name in _inputs.Where(n => n != null))
                Streams.Open(name);
            _reader = Period != null ? SynchronousStreamReader.CreateFromStreams(Streams, Epoch, Period.From, Period.To)
                : SynchronousStreamReader.CreateFromStreams(Streams, Epoch, DateTime.MinValue, DateTime.MaxValue);
            return true;
        }

        public override bool Process()
        {
            DateTime from = _reader.CurrentTime;
            var samples = _reader.ReadSamples();
            double[] Input(int index) => index < _inputs.Length && _inputs[index] != null && samples.TryGetValue(_inputs[index], out var v) ? v : null;
            if (Input(0) != null)
            {
                var stage = Stage(Input(0), Input(1) ?? Input(0), Input(2), Input(3), Streams[_inputs[0]].SamplingRate,
                    _inputs.Length > 1 && _inputs[1] != null ? Streams[_inputs[1]].SamplingRate : Streams[_inputs[0]].SamplingRate);
                if (stage != null)
                    ScoreMarker(new Marker(new Period(from, Epoch), stage));
            }
            return !_reader.IsAtEnd;
        }

        private MarkerType Stage(double[] eeg, double[] theta, double[] emg, double[] activity, double eegRate, double thetaRate)
        {
            if ((_settings.DetectEEGArtifact && eeg.Max(Math.Abs) > _settings.EEGArtifactThreshold) ||
                (_settings.DetectEMGArtifact && emg != null && emg.Max(Math.Abs) > _settings.EMGArtifactThreshold))
                return FullTypes.Sleep.Artifact;
            if (emg != null && Math.Sqrt(emg.Average(x => x * x)) > _settings.EMGLevel)
                return activity != null && activity.Average(Math.Abs) > _settings.ActivityThreshold ? FullTypes.Sleep.ActiveWake : FullTypes.Sleep.Wake;
            if (_settings.ScoreOnlyWake)
                return null;
            double delta = BandPower.Of(eeg, eegRate, _settings.DeltaLow, _settings.DeltaHigh);
            double total = BandPower.Of(eeg, eegRate, _settings.DeltaLow, _settings.ThetaHigh);
            double share = total > 0 ? delta / total : 0;
            double thetaDelta = BandPower.Of(theta, thetaRate, _settings.DeltaLow, _settings.DeltaHigh);
            bool paradoxical = thetaDelta > 0 && BandPower.Of(theta, thetaRate, _settings.ThetaLow, _settings.ThetaHigh) / thetaDelta >= _settings.ThetaRatio;
            bool sws = share >= _settings.SWSRatio;
            if (sws && (!paradoxical || _settings.FavorSWS > 0))
                return !_settings.DiscriminateSWS ? FullTypes.Sleep.SWS : share >= (1 + _settings.SWSRatio) / 2 ? FullTypes.Sleep.SWS2 : FullTypes.Sleep.SWS1;
            return paradoxical ? FullTypes.Sleep.Paradoxical : FullTypes.Sleep.Wake;
        }

        public override bool IsDone { get { return _reader == null || _reader.IsAtEnd; } }

        public override void Finalizing()
        {
        }
    }
}
