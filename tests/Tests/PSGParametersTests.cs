/*
 * Builds nights in memory and checks the statistics parameters computed over them. Each test adds
 * sleep-stage, position, event or nap markers to one manual scoring. It puts them with a constant
 * SpO2 signal into a Recording and initialises a StatisticsManager whose active period spans the
 * whole recording. Parameter sets are registered through GeneralParametersTests.Registered and
 * read by definition id through Value, which chooses between the in-bed and the plain parameter
 * interface. Expected values are worked out from the marker times in each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.Statistics;
using Lorvitor.ComponentModel;
using Lorvitor.DynamicParameters;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    public class PSGParametersTests
    {
        private static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);
        // a 20-minute recording
        private const int Seconds = 1200;

        /// <summary>
        /// A session of one sample per second, every sample 95, as long as the given number of
        /// seconds.
        /// </summary>
        private sealed class SpO2Session : Session
        {
            private readonly int _seconds;
            public SpO2Session(int seconds) : base(T0, 1, false) { _seconds = seconds; }
            public override DateTime StopTime => StartTime.AddSeconds(_seconds);
            public override long NumberOfSamples => _seconds;
            /// <summary>
            /// Returns only the part of index..index+length inside 0..seconds: with 1200 seconds,
            /// index 1190 and length 20 give 10 values; an index past the end gives an empty array.
            /// </summary>
            public override double[] ReadSamples(long index, long length, ReadOptions options) =>
                Enumerable.Repeat(95.0, (int)Math.Max(0, Math.Min(_seconds, index + length) - Math.Max(0, index))).ToArray();
        }

        private sealed class SpO2Signal : Signal
        {
            /// <summary>
            /// Type SpO2 at rate 1 matches the session's one sample per second.
            /// </summary>
            public SpO2Signal(int seconds) : base(new ChannelTemplate { Label = "SpO2", Type = new SignalType("SpO2"), SamplingRate = 1 })
            {
                Sessions.Add(new SpO2Session(seconds));
            }
        }

        /// <summary>
        /// Period from T0 plus the first offset to T0 plus the second, in minutes; Minutes(2, 2.5)
        /// is the epoch starting 2 min after T0.
        /// </summary>
        private static Period Minutes(double from, double to) => new Period(T0.AddMinutes(from), T0.AddMinutes(to));

        /// <summary>
        /// 20 minutes in 30 s epochs: wake 0-2, N2 2-10, wake 10-12, REM 12-16, wake 16-20; supine for the first
        /// ten minutes, on the left side after. Apneas at 3, 5 (supine) and 13 min (left); hypopneas at 4 (supine,
        /// with a 4 % drop) and 14 min (left, with a 3 % drop).
        /// </summary>
        private static IStatisticsManager MadeNight(params Marker[] more)
        {
            var scorings = new Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            // Seconds / 30 gives 40 epochs; e / 2.0 is an epoch's start minute, so e = 3 starts at
            // 1.5 min (wake) and e = 4 at 2 min (N2).
            for (int e = 0; e < Seconds / 30; e++)
            {
                double m = e / 2.0;
                var stage = m < 2 ? FullTypes.Sleep.Wake : m < 10 ? FullTypes.Sleep.N2 : m < 12 ? FullTypes.Sleep.Wake : m < 16 ? FullTypes.Sleep.REM : FullTypes.Sleep.Wake;
                scoring.Add(new Marker(Minutes(m, m + 0.5), stage));
            }
            scoring.Add(new Marker(Minutes(0, 10), FullTypes.Position.Supine));
            scoring.Add(new Marker(Minutes(10, 20), FullTypes.Position.Left));
            foreach (var at in new[] { 3.0, 5.0, 13.0 })
                scoring.Add(new Marker(new Period(T0.AddMinutes(at), TimeSpan.FromSeconds(15)), FullTypes.Apnea.Default));
            foreach (var at in new[] { 4.0, 14.0 })
                scoring.Add(new Marker(new Period(T0.AddMinutes(at), TimeSpan.FromSeconds(20)), FullTypes.Hypopnea.Default));
            // Each drop starts 15 s into its hypopnea and lasts 15 s, running 10 s past the
            // hypopnea's end; SymbolData holds the drop size as a string.
            var drop4 = new Marker(new Period(T0.AddMinutes(4).AddSeconds(15), TimeSpan.FromSeconds(15)), FullTypes.OxygenSaturation.Drop);
            drop4.Properties.Add("SymbolData", "4");
            var drop3 = new Marker(new Period(T0.AddMinutes(14).AddSeconds(15), TimeSpan.FromSeconds(15)), FullTypes.OxygenSaturation.Drop);
            drop3.Properties.Add("SymbolData", "3");
            scoring.Add(drop4);
            scoring.Add(drop3);
            // Markers from the caller go into the same scoring, after the fixed ones.
            foreach (var marker in more) scoring.Add(marker);

            return ManagerOf(scorings, Seconds);
        }

        // The manager over the recording, its active period the whole of it
        private static IStatisticsManager ManagerOf(Scorings scorings, int seconds)
        {
            var recording = new Recording(new RecordingInfo(), new Signals(new ISignal[] { new SpO2Signal(seconds) }), scorings, null, null);
            // The active period starts at T0 and lasts the given seconds, so every marker built
            // from T0 lies inside it.
            var manager = new StatisticsManager(new PeriodInfo(new Period(T0, TimeSpan.FromSeconds(seconds)), null));
            manager.Initialize(recording, null);
            return manager;
        }

        private static object Value(IParameters parameters, string definition, IStatisticsManager manager)
        {
            var parameter = parameters.Get(definition);
            // In-bed parameters get the manager and a null second argument; any other parameter is
            // cast to IStatisticsParameter, and the cast throws InvalidCastException if it is
            // neither.
            return parameter is IStatisticsStatsInBedParameter inBed ? inBed.GetValue(manager, null) : ((IStatisticsParameter)parameter).GetValue(manager);
        }

        /// <summary>
        /// TimeSpan results are compared exactly; doubles to six decimal places.
        /// </summary>
        [Fact]
        public void PSG_parameters_give_the_sleep_latencies_and_durations_of_a_made_night()
        {
            var parameters = GeneralParametersTests.Registered(PSGParameters.RegisterParameters);
            var manager = MadeNight();

            // sleep latency
            Assert.Equal(TimeSpan.FromMinutes(2), Value(parameters, "c2d76507", manager));
            // stage R latency
            Assert.Equal(TimeSpan.FromMinutes(12), Value(parameters, "c2d7659c", manager));
            // sleep period 2-16 min
            Assert.Equal(14.0, (double)Value(parameters, "c2d763a8", manager), 6);
            // wake after final awakening 16-20
            Assert.Equal(4.0, (double)Value(parameters, "c2d763c9", manager), 6);
            // 8 min N2 + 2 min REM: onset to 14 min
            Assert.Equal(12.0, (double)Value(parameters, "c2d765b8", manager), 6);
            // scoring epochs
            Assert.Equal(40, Value(parameters, "c2d7636b", manager));
        }

        /// <summary>
        /// The expected values count every apnea, but of the hypopneas only the one marked with a 4
        /// drop for the 4 % variants.
        /// </summary>
        [Fact]
        public void REI_counts_apneas_and_hypopneas_per_hour_overall_by_position_and_with_a_4_percent_drop()
        {
            var parameters = GeneralParametersTests.Registered(REIParameters.RegisterParameters);
            // Exactly six parameters are registered, the six read below.
            Assert.Equal(6, parameters.Count());
            var manager = MadeNight();
            double[] values = new[] { Lorvitor.CommonStrings.Strings.REI, Lorvitor.CommonStrings.Strings.REISupine, Lorvitor.CommonStrings.Strings.REINonSupine,
                Lorvitor.CommonStrings.Strings.REIWithDesat4Percent, Lorvitor.CommonStrings.Strings.REISupineWithDesat4Percent, Lorvitor.CommonStrings.Strings.REINonSupineWithDesat4Percent }
                .Select(d => (double)((IStatisticsParameter)parameters.Get(d)).GetValue(manager)).ToArray();

            // 20 analysed minutes, 10 supine and 10 not: 5 events in 1/3 h; 3 and 2 in 1/6 h each.
            Assert.Equal(15.0, values[0], 6);
            Assert.Equal(18.0, values[1], 6);
            Assert.Equal(12.0, values[2], 6);
            // Only the supine hypopnea has a 4 % drop: 4, 3 and 1 events.
            Assert.Equal(12.0, values[3], 6);
            Assert.Equal(18.0, values[4], 6);
            Assert.Equal(6.0, values[5], 6);
        }
    
        [Fact]
        public void MSLT_parameters_give_each_nap_s_latency_count_a_nap_without_sleep_as_20_minutes_and_find_sleep_onset_REM()
        {
            // Nap 1 (0-20 min): wake to 6, N2 6-10, REM 10-12, N2 12-20. Nap 2 (21-40 min): all wake.
            var scorings = new Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            // 82 epochs of 30 s cover 0 to 41 min; everything from 20 min on is wake, so nap 2 has
            // no sleep.
            for (int e = 0; e < 82; e++)
            {
                double m = e / 2.0;
                var stage = m < 6 || m >= 20 ? FullTypes.Sleep.Wake : m >= 10 && m < 12 ? FullTypes.Sleep.REM : FullTypes.Sleep.N2;
                scoring.Add(new Marker(Minutes(m, m + 0.5), stage));
            }
            foreach (var nap in new[] { Minutes(0, 20), Minutes(21, 40) })
            {
                // Nap start and stop are zero-length markers at the nap's ends.
                scoring.Add(new Marker(new Period(nap.From, nap.From), FullTypes.Period.NapStart));
                scoring.Add(new Marker(new Period(nap.To, nap.To), FullTypes.Period.NapStop));
            }
            // 41 minutes, so the signal and the active period reach past nap 2's end at 40 min.
            var manager = ManagerOf(scorings, 41 * 60);
            var parameters = GeneralParametersTests.Registered(PSGParameters.RegisterParameters);

            // nap 1 sleep latency
            Assert.Equal(TimeSpan.FromMinutes(6), Value(parameters, "c2d76440", manager));
            // nap 2: no sleep, no value
            Assert.Equal(TimeSpan.MinValue, Value(parameters, "c2d7642e", manager));
            // MSLT mean: (6 + 20) / 2
            Assert.Equal(TimeSpan.FromMinutes(13), Value(parameters, "c2d76443", manager));
            // naps with REM
            Assert.Equal(1, Value(parameters, "c2d763f8", manager));
            // REM 4 min after onset
            Assert.Equal(1, Value(parameters, "c2d763f4", manager));
        }
            /// <summary>
            /// The events at 13 and 14 min lie outside 2-10 min and add no cycles; the gaps run
            /// from one event's end to the next one's start, 3:15 to 4:00 and 4:20 to 5:00, and (45
            /// + 40) / 2 = 42.5.
            /// </summary>
            [Fact]
        public void Periodic_breathing_counts_the_cycles_between_the_events_inside_Cheyne_Stokes()
        {
            // Cheyne-Stokes 2-10 min over the apneas at 3:00-3:15 and 5:00-5:15 and the hypopnea at 4:00-4:20:
            // two cycles between them, 45 s and 40 s.
            var manager = MadeNight(new Marker(Minutes(2, 10), FullTypes.Breathing.CheyneStokes));
            var parameters = GeneralParametersTests.Registered(PSGParameters.RegisterParameters);

            // cycle count
            Assert.Equal(2, Value(parameters, "c2d76367", manager));
            // average cycle duration (s)
            Assert.Equal(42.5, (double)Value(parameters, "c2d7634c", manager), 6);
        }
    }
}
