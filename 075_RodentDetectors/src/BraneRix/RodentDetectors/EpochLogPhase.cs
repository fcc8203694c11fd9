using System;
using System.Linq;
using Lorvitor.ComponentModel;

namespace BraneRix.RodentDetectors
{
    /// <summary>
    /// Written from its callers, from the features ActivityClassificationPhase reads: logs each 2 s epoch
    /// of the settings' inputs (by position: the cortical EEG, the one required; the theta EEG; the EMG). Its delta power
    /// is the EEG's 0.5-4 Hz power; its band powers the theta EEG's (the EEG's when none is given) 0.5-4 Hz and 6-9 Hz
    /// powers (the v1 scorer's delta and theta bands); its RMS the EMG's; no spindle density is measured (NaN). It is an
    /// artifact where the EEG's peak exceeds HighCutoffHz or the EMG's exceeds LowCutoffHz (when each is used), saturated
    /// where an input holds an invalid (NaN) sample, excluded where the EEG was not read whole.
    /// </summary>
    internal sealed class EpochLogPhase : SignalAnalysisPhase
    {
        private static readonly TimeSpan Epoch = TimeSpan.FromSeconds(2);
        private readonly SleepDetectorSettings _settings;
        private readonly EpochLog _log;
        private string[] _inputs;
        private SynchronousStreamReader _reader;

        public EpochLogPhase(SleepDetectorSettings settings, EpochLog log) { _settings = settings; _log = log; }

        public override Expression ScoredMarkers { get { return null; } }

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
            double[] Input(int index) => index < 3 && index < _inputs.Length && _inputs[index] != null && samples.TryGetValue(_inputs[index], out var v) && v.Length > 0 ? v : null;
            double Rate(int index) => Streams[_inputs[index]].SamplingRate;
            var eeg = Input(0);
            if (_log.GetExpectedEpochCount() == 0)
                _log.Start(from, Epoch);
            if (eeg == null)
                _log.Add(new EpochLog.EpochFeatures());
            else
            {
                var theta = Input(1) ?? eeg;
                double thetaRate = Input(1) != null ? Rate(1) : Rate(0);
                var emg = Input(2);
                bool artifact = (_settings.UseHighCutoff && eeg.Max(Math.Abs) > _settings.HighCutoffHz)
                    || (_settings.UseLowCutoff && emg != null && emg.Max(Math.Abs) > _settings.LowCutoffHz);
                bool saturated = eeg.Any(double.IsNaN) || theta.Any(double.IsNaN) || (emg != null && emg.Any(double.IsNaN));
                _log.Add(new EpochLog.EpochFeatures(new[] { BandPower.Of(eeg, Rate(0), 0.5, 4) },
                    new[] { BandPower.Of(theta, thetaRate, 0.5, 4), BandPower.Of(theta, thetaRate, 6, 9) },
                    emg != null ? Math.Sqrt(emg.Average(x => x * x)) : double.NaN, double.NaN,
                    artifact, saturated, eeg.Length < (int)(Rate(0) * Epoch.TotalSeconds)));
            }
            return !_reader.IsAtEnd;
        }

        public override bool IsDone { get { return _reader == null || _reader.IsAtEnd; } }

        public override void Finalizing()
        {
        }
    }
}
