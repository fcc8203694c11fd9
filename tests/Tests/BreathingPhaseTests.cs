using System;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using BraneRix.DetectorLibrary.Phases;
using BraneRix.DetectorLibrary.Settings;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    // The detector library's breathing phases run by the analysis engine over a made 10 Hz flow recording.
    public class BreathingPhaseTests
    {
        private static readonly DateTime T0 = new DateTime(2020, 1, 1);

        private sealed class FlowSession : Session
        {
            private readonly double[] _samples;
            public FlowSession(double[] samples) : base(T0, 10, false) { _samples = samples; }
            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length / SamplingRate);
            public override long NumberOfSamples => _samples.Length;
            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                long from = Math.Max(0, index), to = Math.Min(_samples.Length, index + length);
                return to <= from ? new double[0] : _samples.Skip((int)from).Take((int)(to - from)).ToArray();
            }
        }

        private sealed class FlowSignal : Signal
        {
            public FlowSignal(double[] samples) : base(new ChannelTemplate { Label = "Flow", Type = new SignalType("Flow"), SamplingRate = 10 }) { Sessions.Add(new FlowSession(samples)); }
        }

        public sealed class FlowSettings : DetectorSettings
        {
            protected override void CreateInputSources() =>
                AddInputSource(new InputSourceDescription("flow", "Flow", "", "Flow", "", true) { ManualInputSelection = true, MaxEpochDuration = 30 });
            protected override void GetDetectorSpecificSettings(DetectorSettingsDescription description) { }
            protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription description) { }
        }

        private sealed class PhasesDetector : DetectorBase<FlowSettings>
        {
            private readonly IAnalysisPhase[] _phases;
            public PhasesDetector(IAnalysisPhase[] phases) { _phases = phases; }
            protected override void Initialize() { foreach (var phase in _phases) AddPhase(phase); }
        }

        private sealed class PhasesPlugin : DetectorPlugin
        {
            private readonly IAnalysisPhase[] _phases;
            public PhasesPlugin(IAnalysisPhase[] phases) { _phases = phases; }
            public override string Category => "Test";
            public override IDetector CreateDetector() => new PhasesDetector(_phases);
            public override DetectorSettings CreateSettings() => new FlowSettings();
            public override string Name => "Phases";
            public override string ID => "Phases";
            public override Version Version => new Version(1, 0);
        }

        // 10 min of 4 s breaths whose amplitude at second t is envelope(t).
        private static void Run(Func<double, double> envelope, params IAnalysisPhase[] phases)
        {
            var flow = Enumerable.Range(0, 6000).Select(i => envelope(i / 10.0) * Math.Sin(2 * Math.PI * i / 40)).ToArray();
            var recording = new Recording(null, new Signals(new ISignal[] { new FlowSignal(flow) }), new Scorings(), null, null);
            var plugin = new PhasesPlugin(phases);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Phases");
            protocol.AddDetector(plugin);
            var analysis = new Analysis(recording, new SignalTypeManager(), new IPlugin[] { plugin }, false);
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, TimeSpan.FromMinutes(10)), true);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
        }

        // Amplitude `dip` from 150 s to 170 s, 1 elsewhere.
        private static XpneaManager RunXpnea(double dip)
        {
            var manager = new XpneaManager();
            Run(t => t >= 150 && t < 170 ? dip : 1,
                new XpneaDetectorPhase("flow", "thermistor", XpneaSettings.Default, manager),
                new XtraHypopneaDetectorPhase("flow", "thermistor", XpneaSettings.Default, manager));
            return manager;
        }

        private static double Seconds(DateTime t) => (t - T0).TotalSeconds;

        [Fact]
        public void Xpnea_detector_phase_finds_the_20_s_stop_in_a_breathing_flow_as_an_apnea()
        {
            var apnea = Assert.Single(RunXpnea(0).Apneas);
            Assert.InRange(Seconds(apnea.Period.From), 145, 152);
            Assert.InRange(Seconds(apnea.Period.To), 168, 175);
        }

        [Fact]
        public void Xtra_hypopnea_phase_finds_the_breaths_dipping_to_40_percent_and_nothing_in_even_breathing()
        {
            var found = RunXpnea(0.4).XtraHypopneaCandidates;
            Assert.NotEmpty(found);
            Assert.All(found, h => Assert.True(Seconds(h.Period.From) >= 145 && Seconds(h.Period.To) <= 175 && h.Drop >= 0.3));
            Assert.Empty(RunXpnea(1).XtraHypopneaCandidates);
        }

        // With cs, each minute holds 40 s of waxing-waning breaths and a 20 s apnea.
        private static Periods RunCheyneStokes(bool cs)
        {
            var expert = new CheyneStokesExpertPhase("flow");
            Run(t => !cs ? 1 : t % 60 < 40 ? Math.Sin(Math.PI * (t % 60) / 40) : 0,
                new CheyneStokesPhase("flow", TimeSpan.FromSeconds(10), expert));
            return expert.ScoredPeriods;
        }

        [Fact]
        public void Cheyne_stokes_phase_scores_crescendo_decrescendo_cycles_as_one_period_and_nothing_in_even_breathing()
        {
            var found = Assert.Single(RunCheyneStokes(true));
            Assert.InRange(Seconds(found.From), 60, 120);
            Assert.InRange(Seconds(found.To), 480, 600);
            Assert.Empty(RunCheyneStokes(false));
        }
    }
}
