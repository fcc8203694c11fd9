/*
 * Unit tests for the detector-library components: the desaturation, breath, no-effort and
 * threshold locators, the heart-rate, position, flattening-index, PLM and single-body-source
 * calculators, the body-sleep cross-correlation, SamplesInRange and the R-top calculator. Each
 * test builds its input from a closed-form expression, so the expected indices, counts and values
 * can be traced by hand. Most streaming locators are driven in one order: subscribe to the found
 * event, call Initialize with the first index, call Process with the samples, then call Finalize
 * with the sample count. Results are collected into a list by the event handler and checked after
 * the last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DetectorLibrary.Components;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    public class DetectorLibraryTests
    {
        // SpO2 at 1 Hz: 60 s at 96 %, a fall to 92 % over 15 s, 10 s back up to 96 %, 60 s at 96 %.
        private static double[] SpO2WithDrop()
        {
            // The series holds 145 samples: 60 + 15 + 10 + 60.
            var s = new List<double>();
            s.AddRange(Enumerable.Repeat(96.0, 60));
            // With i running from 1 to 15, indices 60 to 74 fall from 95.73 to exactly 92 at index
            // 74, the lowest sample.
            s.AddRange(Enumerable.Range(1, 15).Select(i => 96.0 - 4.0 * i / 15));
            // Indices 75 to 84 climb back, reaching 96 at index 84.
            s.AddRange(Enumerable.Range(1, 10).Select(i => 92.0 + 4.0 * i / 10));
            s.AddRange(Enumerable.Repeat(96.0, 60));
            return s.ToArray();
        }

        private static List<DataIndexRange<double>> Desaturations(double[] spo2)
        {
            var found = new List<DataIndexRange<double>>();
            // Only the library defaults are used for the minimum fall, the shortest duration and
            // the longest plateau, so these tests check the default behaviour.
            var locator = new DesaturationLocator(1.0, DesaturationLocator.DefaultMinimumFall,
                DesaturationLocator.DefaultShortestDesaturationDuration, DesaturationLocator.DefaultLongestPlateauDuration);
            // The handler is attached before Initialize so that an event raised during Process or
            // Finalize is not lost.
            locator.MarkerFound += (s, e) => found.Add(e.Data);
            locator.Initialize(0);
            locator.Process(spo2);
            locator.Finalize(spo2.Length);
            return found;
        }

        [Fact]
        public void Desaturation_locator_finds_a_4_percent_drop_of_15_s_and_not_a_1_percent_wobble()
        {
            var drops = Desaturations(SpO2WithDrop());
            Assert.Single(drops);
            // The start window brackets the last steady sample (59) and the first lower one (60),
            // and the end window brackets the lowest sample at 74, so the reported range runs from
            // the start of the fall to its bottom rather than through the recovery.
            Assert.InRange(drops[0].FirstIndex, 58, 62);
            Assert.InRange(drops[0].LastIndex, 73, 76);

            // 180 samples of 96 ± 0.5 with a 20-sample period: the swing from peak to trough is
            // only 1 percentage point.
            var wobble = Enumerable.Range(0, 180).Select(i => 96.0 + 0.5 * Math.Sin(2 * Math.PI * i / 20.0)).ToArray();
            Assert.Empty(Desaturations(wobble));
        }

        // Flow at 25 Hz breathing every 4 s for 60 s: 15 inspirations (positive half-waves).
        private static double[] SinusoidalFlow() =>
            Enumerable.Range(0, 25 * 60).Select(i => Math.Sin(2 * Math.PI * 0.25 * i / 25.0 + 0.1)).ToArray();

        /// <summary>
        /// Both positive and negative half-waves arrive through SamplesInRangeFound, and the tests
        /// tell them apart by the sign of PeakValue.
        /// </summary>
        private static List<SamplesInRange> Breaths(BreathLocator locator, double[] flow)
        {
            var found = new List<SamplesInRange>();
            locator.SamplesInRangeFound += (s, e) => found.Add(e.Value);
            locator.Initialize(0);
            locator.Process(flow);
            locator.Finalize(flow.Length);
            return found;
        }

        [Fact]
        public void Breath_locator_counts_the_breaths_of_a_sinusoidal_flow()
        {
            // 1500 samples at 25 Hz of a 0.25 Hz sine make 15 full cycles, each giving one
            // positive and one negative half-wave. The 0.1 rad phase keeps the first sample off a
            // zero crossing.
            var found = Breaths(new BreathLocator(BreathLocator.ValidationRule.ExcludeTooShortLong, 25.0), SinusoidalFlow());
            Assert.Equal(15, found.Count(r => r.PeakValue > 0));
            Assert.Equal(15, found.Count(r => r.PeakValue < 0));
        }

        [Fact]
        public void Breath_locator_drops_half_waves_longer_than_the_longest_duration_only_when_told_to()
        {
            // Each half-wave holds about 1.3 s at or above half its peak: too long for a 1 s limit.
            Assert.Empty(Breaths(new BreathLocator(BreathLocator.ValidationRule.ExcludeTooLong, 25.0, 0, 1, 1), SinusoidalFlow()));
            // A 2 s half-wave stays at or above half its peak between π/6 and 5π/6, which is two
            // thirds of it (about 1.33 s). Only the too-long rule would drop it, so with
            // ExcludeTooShort all 15 + 15 half-waves are kept.
            Assert.Equal(30, Breaths(new BreathLocator(BreathLocator.ValidationRule.ExcludeTooShort, 25.0, 0, 1, 1), SinusoidalFlow()).Count);
        }

        [Fact]
        public void Heart_rate_calculator_gives_60_bpm_from_beats_one_second_apart()
        {
            const double fs = 250;
            // ECG in volts: a 1 mV R wave 80 ms wide (a sine-squared bump) every second for 20 s.
            var ecg = Enumerable.Range(0, (int)(fs * 20)).Select(i =>
            {
                // k is the sample's position within its second minus 115, so each bump covers
                // samples 115 to 135 of every second (21 samples at 250 Hz).
                int k = i % (int)fs - 115;
                // The squared sine peaks at k = 10, so each beat tops out at 0.001 V at sample
                // 125, half a second into its second.
                return k < 0 || k > 20 ? 0.0 : 0.001 * Math.Pow(Math.Sin(Math.PI * k / 20.0), 2);
            }).ToArray();
            var start = new DateTime(2026, 1, 1, 22, 0, 0);
            var calculator = new HeartRateCalculator(start, fs, 0, HeartRateCalculator.OutputType.Rate);
            calculator.Process(ecg);

            // The rate is read at 10.2 s and 15.2 s, several beats after the start. Beats 1 s
            // apart give 60 / 1 = 60 bpm, checked to one decimal place.
            Assert.Equal(60.0, calculator.ValueAt(start.AddSeconds(10.2)), 1);
            Assert.Equal(60.0, calculator.ValueAt(start.AddSeconds(15.2)), 1);
        }

        [Fact]
        public void Threshold_locator_keeps_long_runs_joins_close_ones_and_drops_short_ones()
        {
            var signal = new double[150];
            // The runs are 20, 3, 10 and 10 samples long, and only 3 samples (90 to 92) separate
            // the last two.
            foreach (var (from, to) in new[] { (10, 29), (50, 52), (80, 89), (93, 102) })
                for (int i = from; i <= to; i++) signal[i] = 1.0;
            var found = new List<IndexRange>();
            // The test expects runs of 10 or more samples to be kept and gaps under 5 samples to
            // be bridged. So 10 to 29 stays, 50 to 52 (3 samples) is dropped, and 80 to 89 joins
            // 93 to 102 into 80 to 102.
            var locator = new StaticThresholdLocator(0.5, ThresholdOperator.GreaterOrEqual, 10, long.MaxValue, 5);
            locator.PeriodFound += (s, e) => found.Add(e.Data);
            locator.Initialize(0);
            locator.Process(signal);
            locator.Finalize(signal.Length);

            Assert.Equal(new[] { (10L, 29L), (80L, 102L) }, found.Select(r => (r.FirstIndex, r.LastIndex)).ToArray());
        }

        [Fact]
        public void Position_calculator_tells_upright_from_lying_and_the_lying_side_from_the_rotation()
        {
            // upright from an elevation of sin 30° = 0.5
            var calculator = new PositionCalculator(30);
            // An elevation of 0.7 is above 0.5, so the result is Upright whatever the rotation.
            // The lying cases use 0.1, so the rotation alone picks the side.
            Assert.Equal(FullTypes.Position.Upright, calculator.Calculate(0, 0.7));
            Assert.Equal(FullTypes.Position.Supine, calculator.Calculate(10, 0.1));
            Assert.Equal(FullTypes.Position.Left, calculator.Calculate(90, 0.1));
            Assert.Equal(FullTypes.Position.Right, calculator.Calculate(-90, 0.1));
            Assert.Equal(FullTypes.Position.Prone, calculator.Calculate(180, 0.1));
        }

        [Fact]
        public void No_effort_locator_finds_a_20_s_stop_in_a_breathing_effort_signal()
        {
            // Belt effort at 10 Hz: 120 s of breathing every 4 s, 20 s of a barely moving belt, 120 s of breathing.
            var effort = Enumerable.Range(0, 2600).Select(i =>
                (i >= 1200 && i < 1400 ? 0.02 : 1.0) * Math.Sin(2 * Math.PI * 0.25 * i / 10.0)).ToArray();
            var found = new List<DataIndexRange<double>>();
            var locator = new NoEffortLocator(10.0);
            locator.MarkerFound += (s, e) => found.Add(e.Data);
            locator.Initialize(0);
            locator.Process(effort);
            locator.Finalize(effort.Length);

            Assert.Single(found);
            // The quiet stretch is samples 1200 to 1399 (20 s at 10 Hz), and each bound allows 50
            // samples (5 s) of slack.
            Assert.InRange(found[0].FirstIndex, 1150, 1250);
            Assert.InRange(found[0].LastIndex, 1350, 1450);
        }

        private static double FlatteningIndex(Func<int, double> breath)
        {
            // One 4 s breath at 10 Hz, weighted by the Welch window (window mode).
            var calculator = new FlatteningIndexCalculator(1, 10, 10, 0.2, 0, true);
            // The first sample sits at index 0, and the loop appends the other 39, for 40 samples
            // in all.
            var samples = new SamplesInRange(breath(0), 0);
            for (int n = 1; n < 40; n++)
                samples.Add(breath(n));
            calculator.Process(samples, out double index);
            return index;
        }

        [Fact]
        public void Flattening_index_is_lower_for_a_flattened_breath_than_for_a_round_one()
        {
            // A half-sine that peaks near 10 at n = 20 and never reaches zero at either end, since
            // (n + 1) / 41 stays inside (0, 1).
            double round = FlatteningIndex(n => 10 * Math.Sin(Math.PI * (n + 1) / 41));
            // Rises by 2.5 per sample (2.5 at n = 0, 10 at n = 3), then holds at 10 from n = 3 to
            // n = 36 before falling symmetrically: a 34-sample plateau.
            double flat = FlatteningIndex(n => Math.Min(10, 2.5 * (Math.Min(n, 39 - n) + 1)));

            // A NaN index would also fail the comparison below, but checking it first makes it
            // fail on its own.
            Assert.False(double.IsNaN(round));
            Assert.True(flat < round, $"flat {flat} round {round}");
        }
            [Fact]
        public void PLM_locator_scores_a_series_of_four_movements_flags_its_members_and_frees_a_lone_periodic_twitch()
        {
            // Movements of 2 s at 0, 20, 40 and 60 s on the left leg (the one at 40 s scored as a twitch) and a
            // periodic twitch alone at 300 s: one PLM, three periodic movements, one periodic twitch, one twitch.
            var t0 = new DateTime(2020, 1, 1);
            var leg = new SignalType("LegL");
            // The four movements start 20 s apart and each lasts 2 s.
            var lms = new[] { 0, 20, 40, 60 }.Select(s => new Period(t0.AddSeconds(s), TimeSpan.FromSeconds(2))).ToList();
            var scorings = new Lorvitor.ScoringEngine.Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, t0));
            foreach (var lm in lms)
                scoring.Add(new Marker(lm, lm.From == t0.AddSeconds(40) ? FullTypes.LimbMovement.Twitch : FullTypes.LimbMovement.Default, leg));
            scoring.Add(new Marker(new Period(t0.AddSeconds(300), TimeSpan.FromSeconds(2)), FullTypes.LimbMovement.PeriodicTwitch, leg));

            var saved = new List<Marker>();
            var locator = new PLMLocator(5, 90, 4, false, false, false, false, 0);
            // The active scoring carries the manual markers added above, including the Twitch at
            // 40 s and the PeriodicTwitch at 300 s, which the assertions below expect to be
            // rescored.
            locator.Initialize(lms, leg, scorings.Active);
            locator.ProcessAll();
            // ScorePLMs hands every marker it produces to saved.Add.
            locator.ScorePLMs(saved.Add);

            Assert.Single(saved, m => FullTypes.LimbMovements.Periodic.Equals(m.Key.Type) && m.Period.From == t0);
            Assert.Equal(new[] { 0, 20, 60 }, saved.Where(m => FullTypes.LimbMovement.Periodic.Equals(m.Key.Type)).Select(m => (int)(m.Period.From - t0).TotalSeconds).OrderBy(x => x));
            // The twitch at 40 s lies inside the series, so it comes back as a PeriodicTwitch.
            Assert.Equal(t0.AddSeconds(40), saved.Single(m => FullTypes.LimbMovement.PeriodicTwitch.Equals(m.Key.Type)).Period.From);
            // The periodic twitch at 300 s lies outside any series, so it comes back as a plain
            // Twitch.
            Assert.Equal(t0.AddSeconds(300), saved.Single(m => FullTypes.LimbMovement.Twitch.Equals(m.Key.Type)).Period.From);
        }
            [Fact]
        public void Single_body_source_needs_15_coherent_epochs_of_belt_and_pulse_to_tell_the_same_body()
        {
            // 120 s epochs as the detector uses: a belt at 10 Hz and a pulse wave at 20 Hz, both breathing at 0.25 Hz.
            var t0 = new DateTime(2020, 1, 1);
            // Each wave holds 121 s of samples, one second more than the 120 s epoch.
            double[] Wave(double rate) => Enumerable.Range(0, (int)(121 * rate)).Select(i => Math.Sin(2 * Math.PI * 0.25 * i / rate)).ToArray();
            var calculator = new SingleBodySourceCalculator(new Dictionary<string, double> { ["Thorax"] = 10 }, 20, 120);
            for (int e = 0; e < 15; e++)
            {
                // Result is read before each epoch is processed, so it must still be DifferentBody
                // after 0 to 14 coherent epochs.
                Assert.Equal(Lorvitor.ComponentModel.Status.SingleBodySourceStatus.DifferentBody, calculator.Result);
                var start = t0.AddSeconds(120 * e);
                calculator.Process(new List<SingleBodySourceCalculator.EpochData> { new SingleBodySourceCalculator.EpochData(start, Wave(10), "Thorax") },
                    new SingleBodySourceCalculator.EpochData(start, Wave(20), "Pleth"));
            }
            // It turns SameBody only after the 15th epoch.
            Assert.Equal(Lorvitor.ComponentModel.Status.SingleBodySourceStatus.SameBody, calculator.Result);
        }
            [Fact]
        public void Body_sleep_cross_correlation_is_normalised_like_xcorr_and_peaks_at_zero_lag()
        {
            var breath = new[] { 1.0, 3.0, 2.0, -1.0 };
            var c = BodySleepFeatureCalculator.CrossCorrelation(breath, breath);

            // Two 4-sample inputs give 2·4 − 1 = 7 lags, with zero lag in the middle at index 3.
            Assert.Equal(7, c.Length);
            // zero lag: the breath matches itself
            Assert.Equal(1.0, c[3], 9);
            // lag 3: first sample against last, over the squared norm 15
            Assert.Equal((1.0 * -1) / 15, c[0], 9);
            Assert.True(c.All(v => v <= 1.0 + 1e-9));
        }

        [Fact]
        public void Samples_in_range_keeps_the_extremes_of_both_samples_and_trims_a_negative_half_wave()
        {
            // The two values come before the index, so the range holds both 5 and 3 as its
            // extremes.
            var range = new SamplesInRange(5, 3, 0);
            Assert.Equal(5, range.HighestValue);
            Assert.Equal(3, range.LowestValue);

            // peak -8: the edge samples -1 and -2 lie below half its magnitude
            var negative = new SamplesInRange(-1, 10);
            foreach (var v in new[] { -6.0, -8.0, -5.0, -2.0 })
                negative.Add(v);
            // Half of the peak's magnitude 8 is 4, so −1 and −2 at the edges are cut, and the
            // first index moves from 10 to 11.
            negative.Trim(0.5);
            Assert.Equal(new[] { -6.0, -8.0, -5.0 }, negative.ToArray());
            Assert.Equal(11, negative.FirstIndex);
        }

        [Fact]
        public void RTops_calculator_keeps_each_top_apart()
        {
            // A low alternating baseline with spikes of 5 at 50-52 and 120-122.
            var signal = Enumerable.Range(0, 200).Select(i => (i >= 50 && i <= 52) || (i >= 120 && i <= 122) ? 5.0 : (i % 2 == 0 ? 0.1 : -0.1)).ToArray();
            var positive = new LinkedList<RTop>();
            var negative = new LinkedList<RTop>();
            // MarkStartsAndStops fills the positive and negative lists with the tops it finds in
            // the first signal.Length samples.
            new RTopsCalculator(1.5, 2.5, 2.5, 60, 10).MarkStartsAndStops(positive, negative, signal, signal.Length);

            Assert.Equal(2, positive.Count);
            // Each 3-sample spike yields a single top starting at its first sample, not one top
            // per sample above the baseline.
            Assert.Equal(new[] { 50.0, 120.0 }, positive.Select(t => t.Start).ToArray());
        }

        [Fact]
        public void Threshold_locator_reports_a_closed_run_before_the_data_ends()
        {
            var signal = new double[150];
            for (int i = 10; i <= 29; i++) signal[i] = 1.0;
            var found = new List<IndexRange>();
            var locator = new StaticThresholdLocator(0.5, ThresholdOperator.GreaterOrEqual, 10, long.MaxValue, 5);
            locator.PeriodFound += (s, e) => found.Add(e.Data);
            locator.Initialize(0);
            // Finalize is not called here. The run ending at 29 must be reported during Process,
            // because the signal then stays below the threshold for 120 samples, far beyond the
            // 5-sample gap.
            locator.Process(signal);

            Assert.Equal(new[] { (10L, 29L) }, found.Select(r => (r.FirstIndex, r.LastIndex)).ToArray());
        }
    }
}
