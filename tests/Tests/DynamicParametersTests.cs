/*
 * Checks two parts of the hypoxic burden code. The search window is found on a synthetic averaged
 * SpO2 curve. The registered parameters are evaluated on a two-minute recording built in memory: a
 * constant 1 Hz SpO2 signal and a manual scoring whose stage, position and event markers are
 * placed so each expected time or count can be traced by hand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.Statistics;
using Lorvitor.ComponentModel;
using Lorvitor.DynamicParameters;
using Lorvitor.DynamicParameters.HypoxicBurden;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    public class DynamicParametersTests
    {
        [Fact]
        public void Hypoxic_burden_search_window_runs_from_the_peak_before_the_nadir_to_the_peak_after_it()
        {
            // An averaged SpO2 curve of 120 samples centred on the event end (60): 96 %, a 97 % peak
            // at 40, down to 86 % at 75, back up to 98 % at 100, then 95 %.
            double[] curve = Enumerable.Range(0, 120).Select(i =>
                i < 40 ? 96.0 :
                i <= 75 ? 97.0 - (i - 40) * 11.0 / 35 :
                i <= 100 ? 86.0 + (i - 75) * 12.0 / 25 :
                95.0).ToArray();

            var window = HypoxicBurdenUtilities.ComputeSearchWindow(curve);

            Assert.Equal(40, window.Item1);
            Assert.Equal(100, window.Item2);
        }

        /// <summary>
        /// The start of the recording, shared by the session, the markers and the analysed period.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);

        /// <summary>Two minutes of SpO2 at 1 Hz.</summary>
        private sealed class SpO2Session : Session
        {
            public SpO2Session() : base(T0, 1, false) { }
            /// <summary>
            /// The stop time and the sample count agree with one sample per second: 120 samples in
            /// 120 s.
            /// </summary>
            public override DateTime StopTime => StartTime.AddSeconds(120);
            public override long NumberOfSamples => 120;
            /// <summary>
            /// Returns 95 for each requested sample that lies inside 0..119, and none for the rest:
            /// index 100 with length 50 gives 120 - 100 = 20 samples, and a request wholly outside
            /// the session gives none.
            /// </summary>
            public override double[] ReadSamples(long index, long length, ReadOptions options) =>
                Enumerable.Repeat(95.0, (int)Math.Max(0, Math.Min(120, index + length) - Math.Max(0, index))).ToArray();
        }

        private sealed class SpO2Signal : Signal
        {
            public SpO2Signal() : base(new ChannelTemplate { Label = "SpO2", Type = new SignalType("SpO2"), SamplingRate = 1 })
            {
                Sessions.Add(new SpO2Session());
            }
        }

        /// <summary>
        /// The parameter results are only known as object here, so properties are read by name
        /// through reflection.
        /// </summary>
        private static object Value(object result, string name) => result.GetType().GetProperty(name).GetValue(result);

        [Fact]
        public void Hypoxic_burden_parameters_give_the_time_in_a_position_or_stage_and_the_respiratory_events()
        {
            var scorings = new Scorings();
            // Stages: S2 over 0-90 s and REM over 90-120 s. Positions: supine over 0-60 s and left
            // over 60-120 s. The apnea at 10-20 s falls in supine S2 and the hypopnea at 70-80 s
            // in left S2.
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            for (int e = 0; e < 3; e++)
                scoring.Add(new Marker(new Period(T0.AddSeconds(30 * e), TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            scoring.Add(new Marker(new Period(T0.AddSeconds(90), TimeSpan.FromSeconds(30)), FullTypes.Sleep.REM));
            scoring.Add(new Marker(new Period(T0, TimeSpan.FromSeconds(60)), FullTypes.Position.Supine));
            scoring.Add(new Marker(new Period(T0.AddSeconds(60), TimeSpan.FromSeconds(60)), FullTypes.Position.Left));
            scoring.Add(new Marker(new Period(T0.AddSeconds(10), TimeSpan.FromSeconds(10)), FullTypes.Apnea.Default));
            scoring.Add(new Marker(new Period(T0.AddSeconds(70), TimeSpan.FromSeconds(10)), FullTypes.Hypopnea.Default));

            var recording = new Recording(null, new Signals(new ISignal[] { new SpO2Signal() }), scorings, null, null);
            // Statistics and the per-period view both cover the same 120 s from T0, the whole
            // recording.
            var statistics = new Statistics(scorings.Active, recording.Signals, recording.PeriodHandler, new Period(T0, TimeSpan.FromSeconds(120)), null);
            var inPeriod = new StatsInPeriod(statistics, new Period(T0, TimeSpan.FromSeconds(120)));

            // All parameters registered by the hypoxic burden registration; there are nine.
            var parameters = GeneralParametersTests.Registered(HypoxicBurdenParameters.RegisterParameters);
            Assert.Equal(9, parameters.Count());

            // Each parameter is looked up by its definition string and evaluated on the same
            // period and recording.
            object supine = ((IStatsInPeriodRecordingPeriodsParameter)parameters.Get(Lorvitor.CommonStrings.Strings.HypoxicBurdenSupineDefinition)).GetValue(inPeriod, recording, null);
            object rem = ((IStatsInPeriodRecordingPeriodsParameter)parameters.Get(Lorvitor.CommonStrings.Strings.HypoxicBurdenREMDefinition)).GetValue(inPeriod, recording, null);

            // The averages equal the time in the split: 60 s supine and 30 s of REM.
            Assert.Equal(TimeSpan.FromSeconds(60), Value(supine, "AverageBurden"));
            Assert.Equal(TimeSpan.FromSeconds(30), Value(rem, "AverageBurden"));
            // Both single splits list every apnea and hypopnea of the analysed period.
            Assert.Equal(2, Value(supine, "NumberOfBursts"));
            // REM contains neither event and supine contains only the apnea, yet both count two.
            Assert.Equal(2, Value(rem, "NumberOfBursts"));
        }
    }
}
