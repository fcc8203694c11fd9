/*
 * Draws result views and a 3D pie chart into bitmaps and checks pixel colours against
 * ReportFormat's colour functions or counts them. MadeInfo does the shared setup. It builds
 * scorings from 30 s stage epochs plus extra markers, a recording around one made signal,
 * statistics over the 150 s span, a statistics manager and a 150 px time axis. It hands these to
 * each view through a SleepPlotInfo whose sheet and workspace are dispatch proxies. The two Proxy
 * overloads differ only in whether the answer function also sees the call's arguments, which the
 * hypnogram test needs to colour each stage.
 */
using System;
using System.Drawing;
using System.Reflection;
using BraneRix.DataEngine;
using BraneRix.Statistics;
using BraneRix.TrendViews;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ApplicationModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    // The result views on the new API (oximeter, movement) and the pie chart their tooltips draw; the workspace
    // and sheet are proxies answering only what the views ask, the recording and statistics are made (test only).
    public class TrendResultViewsTests
    {
        /// <summary>
        /// Start of every made session, epoch and marker; all times in the tests are offsets from
        /// it.
        /// </summary>
        internal static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);

        internal static T Proxy<T>(Func<MethodInfo, object> answer)
        {
            // DispatchProxy.Create takes no state, so the answer is stored afterwards; the cast
            // goes through object because T and AnswerProxy are unrelated at compile time.
            var proxy = DispatchProxy.Create<T, UndoTests.AnswerProxy>();
            ((UndoTests.AnswerProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        /// <summary>150 s at 1 Hz of the given samples.</summary>
        sealed class MadeSession : Session
        {
            readonly double[] _samples;
            public MadeSession(double[] samples) : base(T0, 1, false) { _samples = samples; }
            /// <summary>
            /// At one sample a second from T0, the stop time is T0 plus the sample count, e.g. 150
            /// samples end at T0 + 150 s.
            /// </summary>
            public override DateTime StopTime => StartTime.AddSeconds(_samples.Length);
            public override long NumberOfSamples => _samples.Length;
            public override double[] ReadSamples(long index, long length, ReadOptions options)
            {
                // Clamps the requested window to the array: index -5, length 10 on 150 samples
                // gives from 0, to 5, so 5 samples; index 200 gives from = to = 150 and an empty
                // array; a window wholly before 0 has a negative to, which Math.Max turns into
                // length 0.
                long from = Math.Min(_samples.Length, Math.Max(0, index)), to = Math.Min(_samples.Length, index + length);
                var result = new double[Math.Max(0, to - from)];
                Array.Copy(_samples, from, result, 0, result.Length);
                return result;
            }
        }

        internal sealed class MadeSignal : Signal
        {
            /// <summary>
            /// The label is the type's text and the rate 1 matches the session's one sample a
            /// second.
            /// </summary>
            public MadeSignal(SignalType type, double[] samples) : base(new ChannelTemplate { Label = type.ToString(), Type = type, SamplingRate = 1 })
            {
                Sessions.Add(new MadeSession(samples));
            }
        }

        /// <summary>A plot info over a made recording of the given signal and markers, 150 s at one pixel a second.</summary>
        static SleepPlotInfo MadeInfo(ISignal signal, IApplication application, MarkerType[] stages, params Marker[] markers)
        {
            var scorings = new Scorings();
            // One 30 s epoch per stage given; in bed is the sleep period, from the first sleep epoch on.
            for (int e = 0; e < stages.Length; e++)
                scorings.Active.Add(new Marker(new Period(T0.AddSeconds(30 * e), TimeSpan.FromSeconds(30)), stages[e]));
            // Extra markers join the stages in the same active scoring, so the statistics count
            // them together.
            foreach (var marker in markers)
                scorings.Active.Add(marker);
            var recording = new Recording(null, new Signals(new[] { signal }), scorings, null, null);
            var whole = new Period(T0, TimeSpan.FromSeconds(150));
            // The statistics cover the whole 150 s, which is also the report period handed to the
            // view.
            var statistics = new Statistics(scorings.Active, recording.Signals, recording.PeriodHandler, whole, null);
            var recordingInfo = Proxy<IRecordingInfo>(m => null);
            // Only the listed getters answer, from the real recording and scorings; any other
            // member returns null. The (object) cast gives the nested conditional chain one type.
            var shown = Proxy<IRecording>(m => m.Name == "get_Signals" ? recording.Signals : m.Name == "get_Scorings" ? scorings : m.Name == "get_Info" ? recordingInfo
                : m.Name == "get_StartTime" ? T0 : m.Name == "get_StopTime" ? (object)T0.AddSeconds(150) : m.Name == "get_PeriodHandler" ? recording.PeriodHandler : null);
            // The manager is initialised over the proxied recording and served as the workspace's
            // Statistics.
            var manager = new StatisticsManager(new PeriodInfo());
            manager.Initialize(shown, null);
            // Application may be null, as the oximeter, movement and flattening tests pass it;
            // IsSleepScoringAvailable is boxed false.
            var workspace = Proxy<IWorkspace>(m => m.Name == "get_Recording" ? shown : m.Name == "get_Statistics" ? manager : m.Name == "get_Application" ? application : m.Name == "get_IsSleepScoringAvailable" ? (object)false : null);
            var axis = new BraneRix.UI.Core.TimeAxis();
            axis.Initialize(T0, T0.AddSeconds(150), T0, TimeSpan.FromSeconds(150));
            axis.SetAxisWidth(150, false);
            // The sheet proxy answers only get_Workspace; every other call on it returns null.
            return new SleepPlotInfo { ReportPeriod = new StatsInPeriod(statistics, whole), TimeAxis = axis, Sheet = Proxy<ISheet>(m => m.Name == "get_Workspace" ? workspace : null) };
        }

        /// <summary>
        /// Five 30 s N2 epochs, so sleep runs from T0 across all 150 s.
        /// </summary>
        static readonly MarkerType[] N2Throughout = { FullTypes.Sleep.N2, FullTypes.Sleep.N2, FullTypes.Sleep.N2, FullTypes.Sleep.N2, FullTypes.Sleep.N2 };

        /// <summary>A proxy that is given the call's arguments too.</summary>
        public class ArgsProxy : DispatchProxy
        {
            public Func<MethodInfo, object[], object> Answer;
            protected override object Invoke(MethodInfo method, object[] args) => Answer(method, args);
        }

        /// <summary>
        /// Same as the Proxy above, but the answer also gets the call's arguments.
        /// </summary>
        static T Proxy<T>(Func<MethodInfo, object[], object> answer)
        {
            var proxy = DispatchProxy.Create<T, ArgsProxy>();
            ((ArgsProxy)(object)proxy).Answer = answer;
            return proxy;
        }

        /// <summary>
        /// A 300 x 80 white canvas drawn at width 300; the caller owns and disposes the returned
        /// bitmap.
        /// </summary>
        static Bitmap DrawResults(ResultView view)
        {
            var bitmap = new Bitmap(300, 80);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                view.DrawResults(g, 300, false);
            }
            return bitmap;
        }

        [Fact]
        public void OximeterResultView_shows_the_drop_index_and_the_minimum_of_a_made_saturation()
        {
            // 95 % throughout but 85 % from 60 to 70 s, with two drops in the 150 s: 48 drops an hour.
            var samples = new double[150];
            for (int i = 0; i < samples.Length; i++)
                samples[i] = i >= 60 && i < 70 ? 85 : 95;
            var signal = new MadeSignal(SignalTypeUtilities.GetSpO2SignalTypes()[0], samples);
            // 2 drops x 3600 / 150 s = 48 an hour; the first drop marker spans 58 to 72 s, around
            // the 85 % stretch.
            var info = MadeInfo(signal, null, N2Throughout,
                new Marker(new Period(T0.AddSeconds(58), TimeSpan.FromSeconds(14)), FullTypes.OxygenSaturation.Drop),
                new Marker(new Period(T0.AddSeconds(100), TimeSpan.FromSeconds(12)), FullTypes.OxygenSaturation.Drop));
            var view = new OximeterResultView(info) { Bounds = new Rectangle(0, 0, 150, 80) };
            // Asserted before UpdateResultValues: with an SpO2 signal in the recording the view is
            // shown already.
            Assert.True(view.Visible);

            view.UpdateResultValues(info.ReportPeriod);
            using (var bitmap = DrawResults(view))
            {
                // Three 49 px boxes centred in 300 px (ODI at 75, minimum at 126, average at 177), read
                // left of their centred text and below their gloss.
                Assert.Equal(BraneRix.ComponentModel.ReportFormat.GetAHIColor(48, 255, -1).ToArgb(), bitmap.GetPixel(80, 24).ToArgb());
                // 131 is 5 px right of the minimum box's centre at 126, the same offset as 80 from
                // 75.
                Assert.Equal(BraneRix.ComponentModel.ReportFormat.GetSpO2MinColor(85, 255).ToArgb(), bitmap.GetPixel(131, 24).ToArgb());
            }
        }

        [Fact]
        public void MovementResultView_estimates_the_sleep_efficiency_from_the_movement_time()
        {
            // Without sleep scoring the efficiency is in-bed time less movement: 30 s moving in 150 s gives 80 %.
            var signal = new MadeSignal(SignalType.Parse("Activity"), new double[150]);
            // The movement marker spans 60 to 90 s: (150 - 30) / 150 = 0.8.
            var info = MadeInfo(signal, null, N2Throughout, new Marker(new Period(T0.AddSeconds(60), TimeSpan.FromSeconds(30)), FullTypes.Activity.Movement));
            var view = new MovementResultView(info) { Bounds = new Rectangle(0, 0, 150, 80) };

            view.UpdateResultValues(info.ReportPeriod);
            // The efficiency box (73 to 149 across, 26 to 53 down) is filled in the colour of 80 %, around its text.
            int filled = 0, colour = BraneRix.ComponentModel.ReportFormat.GetSleepEffeciencyColor(0.8, 255).ToArgb();
            using (var bitmap = DrawResults(view))
                for (int x = 73; x < 149; x++)
                    for (int y = 26; y < 53; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == colour) filled++;
            // The region is 76 x 27 = 2052 pixels; over 200 in the exact colour shows the box is
            // filled around its text.
            Assert.True(filled > 200);
        }

        [Fact]
        public void FlatteningResultView_gives_the_share_of_flow_limited_breaths()
        {
            // One flow-limited breath period and three normal ones in bed: an index of 25 %, its box in that colour.
            var signal = new MadeSignal(SignalType.Parse("Resp.Flattening", "Cannula.Nasal"), new double[150]);
            // Four breath markers in bed, one of them limited: 1 / 4 = 0.25.
            var info = MadeInfo(signal, null, N2Throughout,
                new Marker(new Period(T0.AddSeconds(10), TimeSpan.FromSeconds(5)), FullTypes.Breath.Limitation),
                new Marker(new Period(T0.AddSeconds(30), TimeSpan.FromSeconds(5)), FullTypes.Breath.Normal),
                new Marker(new Period(T0.AddSeconds(50), TimeSpan.FromSeconds(5)), FullTypes.Breath.Normal),
                new Marker(new Period(T0.AddSeconds(70), TimeSpan.FromSeconds(5)), FullTypes.Breath.Normal));
            var view = new FlatteningResultView(info) { Bounds = new Rectangle(0, 0, 150, 80) };

            view.UpdateResultValues(info.ReportPeriod);
            // Here the box region is 114 to 184 across and 11 to 37 down, 71 x 27 pixels, of which
            // over 200 must match.
            int filled = 0, colour = BraneRix.ComponentModel.ReportFormat.GetFlatteningColor(0.25, 255).ToArgb();
            using (var bitmap = DrawResults(view))
                for (int x = 114; x < 185; x++)
                    for (int y = 11; y < 38; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == colour) filled++;
            Assert.True(filled > 200);
        }

        [Fact]
        public void HypnogramResultsView_tooltip_draws_each_stage_by_its_share_of_sleep()
        {
            // Wake, then N2 for 90 s and REM for 30 s: after sleep onset N2 holds three quarters, REM one. The
            // application's event types give REM red and the other stages blue (no scoring group: the hypnogram stays empty).
            var types = Proxy<IEventTypes>((m, a) => Proxy<IEventType>((n, b) => n.Name == "get_IsScoring" ? (object)false
                : n.Name == "get_Properties" ? Proxy<IEventTemplate>((o, c) => o.Name == "get_CaptionColor" ? (object)(Equals(a[0], FullTypes.Sleep.REM) ? Color.Red : Color.Blue) : "stage") : null));
            // A group count of 0 stands for the missing scoring group.
            var groups = Proxy<IEventGroups>((m, a) => m.Name == "get_Count" ? (object)0 : null);
            var events = Proxy<IEventManager>((m, a) => m.Name == "get_Types" ? types : m.Name == "get_Groups" ? (object)groups : null);
            var application = Proxy<IApplication>((m, a) => m.Name == "get_Events" ? events : null);
            // Wake 0 to 30 s, N2 30 to 120 s, REM 120 to 150 s: 90 s against 30 s after sleep
            // onset.
            var stages = new[] { FullTypes.Sleep.Wake, FullTypes.Sleep.N2, FullTypes.Sleep.N2, FullTypes.Sleep.N2, FullTypes.Sleep.REM };
            var info = MadeInfo(new MadeSignal(SignalType.Parse("Activity"), new double[150]), application, stages);
            var above = new SleepPeriodView(info, 20);
            // The hypnogram view is built over a SleepPeriodView on the same info.
            var view = new HypnogramResultsView(info, above);

            int red = 0, blue = 0;
            using (var bitmap = new Bitmap(250, 250))
            {
                using (var g = Graphics.FromImage(bitmap))
                    view.OnResultTooltipDraw(new System.Windows.Forms.DrawToolTipEventArgs(g, null, null, new Rectangle(0, 0, 250, 250), "", Color.White, Color.Black, SystemFonts.DefaultFont));
                for (int x = 0; x < 250; x++)
                    for (int y = 0; y < 250; y++)
                    {
                        Color c = bitmap.GetPixel(x, y);
                        // A pixel counts only when one channel beats the other by more than 60, so
                        // white, black and greys count for neither.
                        if (c.R > c.B + 60) red++;
                        if (c.B > c.R + 60) blue++;
                    }
            }
            // N2 to REM is 3 to 1; the range 2.2 to 4 allows for edges and the other drawn parts.
            Assert.InRange((double)blue / red, 2.2, 4);
        }

        [Fact]
        public void PieChart3D_gives_each_value_a_slice_in_proportion()
        {
            // Values 3 and 1 should take three quarters and one quarter of the pie, inside a
            // rectangle 10 px in from the bitmap's edges.
            var chart = new PieChart3D(new Rectangle(10, 10, 180, 180), new double[] { 3, 1 }, 0.15f)
            {
                Colors = new[] { Color.Red, Color.Blue },
                EdgeColorType = BraneRix.UI.Core.Drawing.Enums.EdgeColorType.NoEdge,
            };
            int red = 0, blue = 0;
            using (var bitmap = new Bitmap(200, 200))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    chart.Draw(g);
                }
                for (int x = 0; x < 200; x++)
                    for (int y = 0; y < 200; y++)
                    {
                        int argb = bitmap.GetPixel(x, y).ToArgb();
                        // Only exact ARGB matches count, so blended edge pixels fall out of both
                        // tallies.
                        if (argb == Color.Red.ToArgb()) red++;
                        if (argb == Color.Blue.ToArgb()) blue++;
                    }
            }
            // Expected 3 to 1, within 0.2 either way.
            Assert.InRange((double)red / blue, 2.8, 3.2);
        }
    }
}
