/*
 * Tests the statistics library on inputs built by hand: scorings with one stage marker per 30 s
 * epoch, a 1 Hz signal with a ten-second NaN gap, and CPAP pressure periods. Scoring creates a
 * scoring under a key, adds the stage markers and opens a query on it. Statistics, KappaStatistics
 * and PeriodsBuilder then receive these queries, and their durations, matrices and ratios are
 * checked against numbers worked out by hand. The PAP tests cover the cumulative pressure curve
 * and the XML parameter export, including a parameter whose value function throws.
 */
using System;
using System.Linq;
using BraneRix.Statistics;
using BraneRix.Statistics.PAP;
using BraneRix.Statistics.Periods;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Groups;
using Xunit;

namespace Tests
{
    public class StatisticsTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);
        private static readonly TimeSpan Epoch = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Epoch n starts at T0 + n × 30 s and lasts 30 s; for example, epoch 4 starts 2 minutes
        /// after T0.
        /// </summary>
        private static Marker Stage(int epoch, MarkerType type) => new Marker(new Period(T0 + TimeSpan.FromTicks(Epoch.Ticks * epoch), Epoch), type);

        /// <summary>A scoring of one stage per 30 s epoch, opened as a marker query.</summary>
        private static IMarkerQuery Scoring(Scorings scorings, string name, params MarkerType[] stages)
        {
            // Scorings made in the same Scorings differ only in name, as with "ref" and "cmp" in
            // the kappa test.
            var key = new ScoringKey("tech", name, ScoringType.Automatic, T0);
            var adder = (IAddMarkers)scorings.New(key);
            for (int e = 0; e < stages.Length; e++)
                adder.Add(Stage(e, stages[e]));
            // The query is opened over a group of just this scoring key.
            return scorings.Queries.Open(new ScoringGroup(key));
        }

        /// <summary>A minute at 1 Hz whose seconds 20 to 29 are missing (NaN).</summary>
        private sealed class GapSession : BraneRix.DataEngine.Session
        {
            public GapSession() : base(T0, 1, false) { }
            public override DateTime StopTime => StartTime.AddSeconds(60);
            public override long NumberOfSamples => 60;
            /// <summary>
            /// The read is clipped to the 60 samples. For example, index 55 with length 10 gives 5
            /// values, and an index at or past 60 gives an empty array; seconds 20 to 29 read as
            /// NaN.
            /// </summary>
            public override double[] ReadSamples(long index, long length, ReadOptions options) =>
                Enumerable.Range((int)index, (int)Math.Max(0, Math.Min(60, index + length) - index)).Select(i => i >= 20 && i < 30 ? double.NaN : 95.0).ToArray();
        }

        private sealed class GapSignal : BraneRix.DataEngine.Signal
        {
            public GapSignal() : base(new ChannelTemplate { Label = "SpO2", Type = new SignalType("SpO2"), SamplingRate = 1 }) { Sessions.Add(new GapSession()); }
        }

        [Fact]
        public void Signal_periods_with_no_condition_leave_out_the_missing_samples()
        {
            var signal = new GapSignal();
            // The window is the whole recorded minute.
            var stats = new Statistics(Scoring(new Scorings(), "ref"), new BraneRix.DataEngine.Signals(new ISignal[] { signal }), null, new Period(T0, TimeSpan.FromSeconds(60)), null);

            // 50 of the 60 s hold data, in two stretches around the gap.
            PeriodStatistics periods = stats.Signal(signal).Periods;
            Assert.Equal(TimeSpan.FromSeconds(50), periods.TotalDuration);
            // The data forms two stretches, seconds 0–19 and 30–59, which gives 20 + 30 = 50 s.
            Assert.Equal(2, periods.Count);
        }

        [Fact]
        public void Kappa_between_two_scorings_counts_agreement_per_epoch_against_chance()
        {
            MarkerType W = FullTypes.Sleep.Wake, S = FullTypes.Sleep.S2;
            var scorings = new Scorings();
            IMarkerQuery reference = Scoring(scorings, "ref", W, W, W, W, W, S, S, S, S, S);
            IMarkerQuery comparison = Scoring(scorings, "cmp", W, W, W, W, S, S, S, S, S, W);

            var kappa = new KappaStatistics(reference, comparison, new Expression[] { W, S });
            // The end is one second before the end of epoch 9, so it falls inside the last epoch.
            ComparisonResults result = kappa.Calculate(Epoch, T0, T0 + TimeSpan.FromTicks(Epoch.Ticks * 10) - TimeSpan.FromSeconds(1));

            // 8 of 10 epochs agree; by chance 5*5/10 + 5*5/10 = 5: kappa (8 - 5) / (10 - 5).
            Assert.Equal(new[,] { { 4, 1 }, { 1, 4 } }, result.Matrix.Values);
            Assert.Equal(0.6, result.Kappa, 6);
            Assert.Equal(0.8, result.Agreement, 6);
        }

        [Fact]
        public void Periods_builder_gives_the_time_scored_as_a_stage_within_the_window()
        {
            MarkerType W = FullTypes.Sleep.Wake, S = FullTypes.Sleep.S2;
            IMarkerQuery query = Scoring(new Scorings(), "ref", W, S, S, W, S, S, S, W);

            // The window starts at epoch 1 and ends with epoch 5: of the S2 epochs, 1, 2, 4 and 5 lie in it.
            var window = new Period(T0 + Epoch, T0 + TimeSpan.FromTicks(Epoch.Ticks * 6));
            // The window is T0 + 30 s to T0 + 180 s, so epochs 1–5. S2 falls in epochs 1, 2, 4 and
            // 5: 4 × 30 s = 2 min, in two runs starting at epochs 1 and 4.
            Lorvitor.ComponentModel.Periods sleep = (new PeriodsBuilder(window) & (Expression)S)
                .CreatePeriods(query, null, new Lorvitor.ComponentModel.Periods(Period.Any));

            Assert.Equal(TimeSpan.FromMinutes(2), sleep.Duration);
            Assert.Equal(new[] { T0 + Epoch, T0 + TimeSpan.FromTicks(Epoch.Ticks * 4) }, sleep.Select(p => p.From));
        }

        [Fact]
        public void Cumulative_pressure_gives_the_share_of_therapy_time_at_or_below_each_pressure()
        {
            // 2 h at 5 cmH2O, then 6 h at 8 cmH2O.
            var low = new CPapPeriods(new CPapPeriod(5, new Period(T0, TimeSpan.FromHours(2))));
            var high = new CPapPeriods(new CPapPeriod(8, new Period(T0 + TimeSpan.FromHours(2), TimeSpan.FromHours(6))));

            CumulativePressureStatistics result = CumulativePressureStatisticsUtilities.PapPeriodsToCumulativePressureStatistics(
                new[] { low, high }, new BiPapPeriods[0]);

            Assert.Equal(5, result.Pressure.First());
            Assert.Equal(8, result.Pressure.Last());
            // 2 h at or below 5 out of 8 h in total gives 0.25; at 8 every hour counts, which
            // gives 1.0.
            Assert.Equal(0.25, result.CpapEpapCumulativeTime.First(), 6);
            Assert.Equal(1.0, result.CpapEpapCumulativeTime.Last(), 6);
            // Only CPAP periods are given and no BiPAP ones, so there is no IPAP curve.
            Assert.Null(result.IpapCumulativeTime);
        }

        [Fact]
        public void Cumulative_pressure_reaches_all_of_the_time_at_a_highest_pressure_between_steps()
        {
            // 2 h at 4 cmH2O, then 6 h at 10.3 cmH2O: the axis steps by 1 from 4.
            var low = new CPapPeriods(new CPapPeriod(4, new Period(T0, TimeSpan.FromHours(2))));
            var high = new CPapPeriods(new CPapPeriod(10.3f, new Period(T0 + TimeSpan.FromHours(2), TimeSpan.FromHours(6))));

            CumulativePressureStatistics result = CumulativePressureStatisticsUtilities.PapPeriodsToCumulativePressureStatistics(
                new[] { low, high }, new BiPapPeriods[0]);

            // The axis runs 4, 5, 6 and so on, so its last step must reach 10.3, at 11 or above,
            // for the last value to hold all the time.
            Assert.True(result.Pressure.Last() >= 10.3f);
            Assert.Equal(1.0, result.CpapEpapCumulativeTime.Last(), 6);
        }

        [Fact]
        public void Pap_export_groups_the_periods_by_type_and_writes_na_for_a_parameter_that_fails()
        {
            var low = new CPapPeriods(new CPapPeriod(5, new Period(T0, TimeSpan.FromHours(2))));
            var high = new CPapPeriods(new CPapPeriod(8, new Period(T0 + TimeSpan.FromHours(2), TimeSpan.FromHours(6))));
            var ahi = new Lorvitor.ParameterLibrary.StatisticsParameter(x => 0) { Definition = "AHI", Label = "AHI" };
            var tst = new Lorvitor.ParameterLibrary.StatisticsParameter(x => 0) { Definition = "TST", Label = "TST" };

            // The value function fails for TST: its value becomes "na", AHI keeps its value.
            var values = BraneRix.Statistics.PAP.ParameterExport.PapParametersHelper.GetPapParameterValues(
                new IParameter[] { ahi, tst }, p => p == tst ? throw new InvalidOperationException() : "7.5");
            var models = new[] { low, high }.Select(p => new BraneRix.Statistics.PAP.ParameterExport.PapParameterModel(p, values));

            var text = new System.IO.StringWriter();
            using (var writer = new System.Xml.XmlTextWriter(text))
                BraneRix.Statistics.PAP.ParameterExport.PapParametersHelper.ToXml(models, writer);
            var xml = System.Xml.Linq.XElement.Parse(text.ToString());

            // Both CPAP sets share one wrapper named by the plural of their type.
            Assert.Equal("PAPData", xml.Name.LocalName);
            var group = Assert.Single(xml.Elements());
            // The wrapper's name is the periods' type name with "s" added, and each set is written
            // as an element of that type name.
            Assert.Equal(low.Name + "s", group.Name.LocalName);
            Assert.Equal(2, group.Elements(low.Name).Count());
            // The first set's parameter values follow the parameter order AHI, TST, with the
            // failed TST written as "na".
            Assert.Equal(new[] { "7.5", "na" }, group.Elements().First().Element("Parameters").Elements("parameter").Select(e => e.Element("value").Value));
        }
    }
}
