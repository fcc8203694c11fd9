/*
 * Runs the analysis engine from start to end over an in-memory recording. The recording has one
 * Flow signal whose single session holds 60 s at 10 Hz, with bursts at 10 s and 40 s. A detector
 * plugin has one phase that scores an apnea for each one-second read rising above 1. The tests
 * check the markers found, the progress reports, stopping mid-run and after the end, reading a
 * range in chunks, refusal of ring-shaped dependencies, and the round trip of a protocol's text
 * through its description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    public class AnalysisEngineTests
    {
        private static readonly DateTime T0 = new DateTime(2020, 1, 1);
        private const double Rate = 10;

        /// <summary>A made session: 60 s of zeros at 10 Hz with two one-second bursts (at 10 s and 40 s).</summary>
        private sealed class MadeSession : Session
        {
            /// <summary>
            /// Sample i falls in second i / 10, so samples 100–109 and 400–409 are 5 and the other
            /// 580 are 0; for example, i = 105 gives second 10.
            /// </summary>
            private readonly double[] _samples = Enumerable.Range(0, 600).Select(i => i / 10 == 10 || i / 10 == 40 ? 5.0 : 0.0).ToArray();

            public MadeSession() : base(T0, Rate, false) { }

            /// <summary>
            /// 600 samples at 10 Hz make 60 s, so the session stops at T0 + 60 s, the same end as
            /// the Minute period the tests analyse.
            /// </summary>
            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length / SamplingRate);
            public override long NumberOfSamples => _samples.Length;

            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                // Clamps the request to [0, 600), so a read running past either end returns only
                // the overlapping samples, or an empty array when none overlap; for example, index
                // 595 with length 10 gives samples 595–599.
                long from = Math.Max(0, index), to = Math.Min(_samples.Length, index + length);
                return to <= from ? new double[0] : _samples.Skip((int)from).Take((int)(to - from)).ToArray();
            }
        }

        private sealed class MadeSignal : Signal
        {
            public MadeSignal() : base(new ChannelTemplate { Label = "Flow", Type = new SignalType("Flow"), SamplingRate = Rate })
            {
                Sessions.Add(new MadeSession());
            }
        }

        public sealed class BurstSettings : DetectorSettings
        {
            protected override void CreateInputSources()
            {
                // The name "in" must match the stream that BurstPhase opens in Initialize.
                AddInputSource(new InputSourceDescription("in", "Flow", "", "Flow", "", true) { ManualInputSelection = true, MaxEpochDuration = 30 });
            }
            protected override void GetDetectorSpecificSettings(DetectorSettingsDescription description) { }
            protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription description) { }
        }

        /// <summary>A detector phase that scores each second whose samples rise above 1 as an apnea.</summary>
        private sealed class BurstPhase : AnalysisPhase
        {
            private IStream _in;
            public override Expression ScoredMarkers => FullTypes.Apnea.Default;
            public override bool Initialize() { _in = Streams.Open("in"); return _in != null; }
            public override bool Process()
            {
                // The stream gives an empty read where a range (a session) starts and stops.
                long start = _in.Position;
                // Position is taken before the read, so the marker starts at the time of the first
                // sample read; a burst at samples 100–109 therefore yields a marker at T0 + 10 s.
                double[] second = _in.Read((int)Rate);
                // Requiring more than one sample skips the empty reads at range edges, so only
                // reads with data can score.
                if (second.Length > 1 && second.Any(v => v > 1))
                    ScoreMarker(new Marker(new Period(_in.PositionToTime(start), TimeSpan.FromSeconds(1)), FullTypes.Apnea.Default));
                return true;
            }
            public override void Finalizing() { }
            public override double Progress => (double)_in.Position / _in.Length;
            public override bool IsDone => _in.IsAtEnd;
        }

        private sealed class BurstDetector : DetectorBase<BurstSettings>
        {
            protected override void Initialize() => AddPhase(new BurstPhase());
        }

        private sealed class BurstPlugin : DetectorPlugin
        {
            public override string Category => "Test";
            public override IDetector CreateDetector() => new BurstDetector();
            public override DetectorSettings CreateSettings() => new BurstSettings();
            public override string Name => "Burst detector";
            public override string ID => "Burst";
            public override Version Version => new Version(1, 0);
        }

        /// <summary>The burst detector under another ID, run after the detectors it depends on.</summary>
        private sealed class DependentPlugin : DetectorPlugin
        {
            private readonly string _id;
            private readonly string[] _dependsOn;
            public DependentPlugin(string id, params string[] dependsOn) { _id = id; _dependsOn = dependsOn; }
            public override string Category => "Test";
            public override IDetector CreateDetector() => new BurstDetector();
            public override DetectorSettings CreateSettings() => new BurstSettings();
            public override string Name => _id;
            public override string ID => _id;
            public override Version Version => new Version(1, 0);
            public override string[] DependsOn => _dependsOn;
        }

        /// <summary>
        /// Builds one recording around a MadeSignal with a fresh Scorings, and also returns that
        /// Scorings so the tests can read back the markers the detector scored.
        /// </summary>
        private static (Analysis analysis, Scorings scorings) MakeAnalysis()
        {
            var scorings = new Scorings();
            var recording = new Recording(null, new Signals(new ISignal[] { new MadeSignal() }), scorings, null, null);
            return (new Analysis(recording, new SignalTypeManager(), new IPlugin[] { new BurstPlugin() }, false), scorings);
        }

        private static Lorvitor.ComponentModel.AnalysisProtocol Protocol()
        {
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Bursts");
            protocol.AddDetector(new BurstPlugin());
            return protocol;
        }

        private static readonly Period Minute = new Period(T0, TimeSpan.FromSeconds(60));

        /// <summary>
        /// Collects the apnea markers from every automatic scoring key over all time; this is how
        /// the tests read the engine's output.
        /// </summary>
        private static Marker[] Apneas(Scorings scorings) =>
            scorings.Keys.Where(k => k.Type == ScoringType.Automatic)
                .SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, FullTypes.Apnea.Default).ToMarkers()).ToArray();

        [Fact]
        public void The_engine_runs_a_detector_over_a_made_recording_and_reports_its_markers()
        {
            var (analysis, scorings) = MakeAnalysis();
            var progress = new List<double>();
            analysis.ProgressUpdate += (s, e) => progress.Add(analysis.Progress);
            bool ended = false;
            analysis.AnalysisEnded += (s, e) => ended = true;

            analysis.Start(Protocol(), TimeSpan.FromSeconds(30), Minute, true);

            Assert.True(ended);
            Assert.Equal(AnalysisEngineStatus.Succeeded, analysis.Status);
            // Two markers, one per burst, show that each one-second read of 5.0 samples was scored
            // once and the zero seconds not at all.
            Assert.Equal(new[] { T0.AddSeconds(10), T0.AddSeconds(40) }, Apneas(scorings).Select(m => m.Period.From).OrderBy(t => t));
            // More than ten updates, starting below 0.1 and ending at exactly 1.0, show that
            // progress is reported as the run advances and when it completes.
            Assert.True(progress.Count > 10 && progress.First() < 0.1 && progress.Last() == 1.0);
        }

        [Fact]
        public void Stopping_cancels_the_run_and_fails_the_unfinished_detector()
        {
            var (analysis, scorings) = MakeAnalysis();
            // after the first burst
            analysis.ProgressUpdate += (s, e) => { if (analysis.Progress >= 0.3) analysis.Stop(); };
            var protocol = Protocol();
            // else a stopped detector counts as done and the run as succeeded
            protocol.AllowDetectorFailures = false;

            analysis.Start(protocol, TimeSpan.FromSeconds(30), Minute, true);

            Assert.Equal(AnalysisEngineStatus.Failed, analysis.Status);
            Assert.Equal(DetectorStatus.Failure, analysis.Entries.Single().Status);
            Assert.Equal(new[] { T0.AddSeconds(10) }, Apneas(scorings).Select(m => m.Period.From));
        }

        [Fact]
        public void Stopping_a_run_that_ended_by_itself_does_not_end_it_again()
        {
            var (analysis, _) = MakeAnalysis();
            int ended = 0;
            analysis.AnalysisEnded += (s, e) => ended++;

            analysis.Start(Protocol(), TimeSpan.FromSeconds(30), Minute, true);
            // The first test shows that Start has already finished and ended the run when it
            // returns, so this Stop meets a run that has already ended.
            analysis.Stop();

            // AnalysisEnded must fire only once, for the run's own end, and not again on Stop.
            Assert.Equal(1, ended);
        }

        [Fact]
        public void A_range_read_in_chunks_gives_every_sample_once()
        {
            // ten samples three at a time: the last chunk is the last sample alone
            var tracker = new RangeTracker();
            tracker.Add(new AnalysisRange(100, 109));
            var read = new List<long>();
            // The cap of 20 passes stops the loop if the tracker never reaches its length; ten
            // samples need only four seeks, of 3, 3, 3 and 1.
            for (int i = 0; i < 20 && tracker.Position < tracker.Length; i++)
            {
                AnalysisRange chunk = tracker.Seek(3);
                // An empty chunk adds nothing; otherwise its inclusive FirstIndex..LastIndex are
                // recorded, so any gap or repeat would show in the comparison.
                for (long k = chunk.FirstIndex; chunk.Size > 0 && k <= chunk.LastIndex; k++)
                    read.Add(k);
            }
            Assert.Equal(Enumerable.Range(100, 10).Select(k => (long)k), read);
        }

        [Fact]
        public void A_protocol_whose_detectors_depend_on_each_other_in_a_ring_is_refused()
        {
            // A needs C, C needs B and B needs A, which closes a ring in which no detector can run
            // first.
            var plugins = new[] { new DependentPlugin("A", "C"), new DependentPlugin("B", "A"), new DependentPlugin("C", "B") };
            var recording = new Recording(null, new Signals(new ISignal[] { new MadeSignal() }), new Scorings(), null, null);
            var engine = new AnalysisEngine(recording, recording.Scorings, new SignalTypeManager(), plugins, null, false);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Ring");
            foreach (var plugin in plugins)
                protocol.AddDetector(plugin);

            // Adding the ring protocol to the engine's entries throws instead of ordering the
            // detectors.
            Assert.Throws<Exception>(() => engine.Entries.Add(protocol));

            // B after A, C after B: a chain
            protocol.RemoveDetector(plugins[0]);
            engine.Entries.Add(protocol);
            // Two entries result, one for each detector left in the protocol.
            Assert.Equal(2, engine.Entries.All.Length);
        }

        [Fact]
        public void A_stored_protocol_reads_back_its_text_and_keywords_as_written()
        {
            // The description and keywords contain '&', '<' and '>', so the assertions show the
            // round trip returns these characters unchanged.
            var stored = new BraneRix.AnalysisEngine.AnalysisProtocol("Night") { Description = "Apnea & arousal <adult>", Keywords = "PSG, adult" };
            var back = new BraneRix.AnalysisEngine.AnalysisProtocol(new AnalysisProtocolDescription(stored));

            Assert.Equal("Apnea & arousal <adult>", back.Description);
            Assert.Equal("PSG, adult", back.Keywords);
        }
    }
}
