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
    // 004's XpneaDetectorPhase and XtraHypopneaDetectorPhase run by the analysis engine over a made flow recording.
    public class XpneaPhaseTests
    {
        private static readonly DateTime T0 = new DateTime(2020, 1, 1);

        // 10 Hz flow, 5 min of 4 s breaths; from 150 s to 170 s their amplitude is `dip`.
        private sealed class FlowSession : Session
        {
            private readonly double[] _samples;
            public FlowSession(double dip) : base(T0, 10, false) =>
                _samples = Enumerable.Range(0, 3000).Select(i => (i >= 1500 && i < 1700 ? dip : 1) * Math.Sin(2 * Math.PI * i / 40)).ToArray();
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
            public FlowSignal(double dip) : base(new ChannelTemplate { Label = "Flow", Type = new SignalType("Flow"), SamplingRate = 10 }) { Sessions.Add(new FlowSession(dip)); }
        }

        public sealed class FlowSettings : DetectorSettings
        {
            protected override void CreateInputSources() =>
                AddInputSource(new InputSourceDescription("flow", "Flow", "", "Flow", "", true) { ManualInputSelection = true, MaxEpochDuration = 30 });
            protected override void GetDetectorSpecificSettings(DetectorSettingsDescription description) { }
            protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription description) { }
        }

        private sealed class XpneaTestDetector : DetectorBase<FlowSettings>
        {
            private readonly XpneaManager _manager;
            public XpneaTestDetector(XpneaManager manager) { _manager = manager; }
            protected override void Initialize()
            {
                AddPhase(new XpneaDetectorPhase("flow", "thermistor", XpneaSettings.Default, _manager));
                AddPhase(new XtraHypopneaDetectorPhase("flow", "thermistor", XpneaSettings.Default, _manager));
            }
        }

        private sealed class XpneaTestPlugin : DetectorPlugin
        {
            public readonly XpneaManager Manager = new XpneaManager();
            public override string Category => "Test";
            public override IDetector CreateDetector() => new XpneaTestDetector(Manager);
            public override DetectorSettings CreateSettings() => new FlowSettings();
            public override string Name => "Xpnea";
            public override string ID => "Xpnea";
            public override Version Version => new Version(1, 0);
        }

        private static XpneaManager Run(double dip)
        {
            var recording = new Recording(null, new Signals(new ISignal[] { new FlowSignal(dip) }), new Scorings(), null, null);
            var plugin = new XpneaTestPlugin();
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Xpnea");
            protocol.AddDetector(plugin);
            var analysis = new Analysis(recording, new SignalTypeManager(), new IPlugin[] { plugin }, false);
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, TimeSpan.FromMinutes(5)), true);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
            return plugin.Manager;
        }

        private static double Seconds(DateTime t) => (t - T0).TotalSeconds;

        [Fact]
        public void Xpnea_detector_phase_finds_the_20_s_stop_in_a_breathing_flow_as_an_apnea()
        {
            var apnea = Assert.Single(Run(0).Apneas);
            Assert.InRange(Seconds(apnea.Period.From), 145, 152);
            Assert.InRange(Seconds(apnea.Period.To), 168, 175);
        }

        [Fact]
        public void Xtra_hypopnea_phase_finds_the_breaths_dipping_to_40_percent_and_nothing_in_even_breathing()
        {
            var found = Run(0.4).XtraHypopneaCandidates;
            Assert.NotEmpty(found);
            Assert.All(found, h => Assert.True(Seconds(h.Period.From) >= 145 && Seconds(h.Period.To) <= 175 && h.Drop >= 0.3));
            Assert.Empty(Run(1).XtraHypopneaCandidates);
        }
    }
}
