/*
 * Tests helpers and views of the trend-views assembly: noon-to-noon day splitting, hex conversion
 * of six-byte addresses and chart settings read through the non-public SettingsDeserializer by
 * reflection. It also tests the sleep period bar, the artifacts view's tooltip and the
 * spectrogram's results. The view tests share a flat 150 s, 1 Hz signal and a time axis of 200 s
 * across 200 px, so x is seconds after T0. OnSheet wraps a recording in sheet and workspace
 * proxies made by Answers, which returns the mapped value for a member name or else a default.
 */
using System;
using System.Drawing;
using System.Linq;
using BraneRix.DataEngine;
using BraneRix.Statistics;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using LorvitorUtilities = BraneRix.TrendViews.LorvitorUtilities;
using BraneRix.TrendViews;
using Lorvitor.ChartingLib.Settings;
using Xunit;
using System.Collections.Generic;
using System.Reflection;

namespace Tests
{
    public class TrendViewsTests
    {
        [Fact]
        public void GetDays_SplitsARangeIntoNoonToNoonDays()
        {
            // A night from 22:00 to 07:00 next morning lies in one noon-to-noon day; a range
            // running past noon touches a second one, which Periods joins to the first.
            var from = new DateTime(2020, 3, 1, 22, 0, 0);
            // 22:00 on 1 March is after that day's noon, so its day runs from noon 1 March to noon
            // 2 March, which holds 07:00 next morning.
            var night = LorvitorUtilities.GetDays(from, new DateTime(2020, 3, 2, 7, 0, 0));
            Assert.Equal(1, night.Count);
            Assert.Equal(new DateTime(2020, 3, 1, 12, 0, 0), night[0].From);
            Assert.Equal(new DateTime(2020, 3, 2, 12, 0, 0), night[0].To);

            // Ending at 15:00 on 2 March passes that noon, so the day to noon 3 March is touched
            // too, and the two come back as one period.
            var longer = LorvitorUtilities.GetDays(from, new DateTime(2020, 3, 2, 15, 0, 0));
            Assert.Equal(1, longer.Count);
            Assert.Equal(new DateTime(2020, 3, 3, 12, 0, 0), longer[0].To);
        }

        [Fact]
        public void HexString_RoundTripsASixByteAddressOnly()
        {
            var mac = new byte[] { 0x00, 0x1A, 0x2B, 0xC3, 0xD4, 0xFF };
            // Two upper-case hex digits per byte, with no separators.
            Assert.Equal("001A2BC3D4FF", LorvitorUtilities.GetHexString(mac));
            Assert.Equal(mac, LorvitorUtilities.GetByteArray("001A2BC3D4FF"));
            // Two bytes are not six, so the result is empty.
            Assert.Equal(string.Empty, LorvitorUtilities.GetHexString(new byte[] { 1, 2 }));
        }

        [Fact]
        public void ChartSettings_AreReadFromTheThirdPartOfARecord()
        {
            // Looked up by bare type name; true makes a missing type throw instead of returning
            // null.
            var deserializer = typeof(PositionChartData).Assembly.GetType("SettingsDeserializer", true);
            // Deserialize is static, non-public and generic, so it is closed over
            // PositionChartData before Invoke.
            var method = deserializer.GetMethod("Deserialize", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .MakeGenericMethod(typeof(PositionChartData));

            // Semicolon-separated record: a name, a number, then the JSON object whose fields set
            // the properties.
            var data = (PositionChartData)method.Invoke(null, new object[] { "Position;1;{\"MarkerGroup\":\"Body\",\"ShowXAxis\":true}" });
            Assert.Equal("Body", data.MarkerGroup);
            Assert.True(data.ShowXAxis);
            // With no third part there are no settings and the result is null.
            Assert.Null(method.Invoke(null, new object[] { "Position;1" }));
        }

        private static readonly DateTime T0 = new DateTime(2020, 1, 1, 23, 0, 0);

        /// <summary>150 s of a flat 1 Hz signal: the span the sleep period is sought in.</summary>
        private sealed class FlatSession : Session
        {
            public FlatSession() : base(T0, 1, false) { }
            public override DateTime StopTime => StartTime.AddSeconds(150);
            public override long NumberOfSamples => 150;
            /// <summary>
            /// Zeros for the part of the window inside 0 to 150: index 140, length 20 gives 150 -
            /// 140 = 10 samples.
            /// </summary>
            public override double[] ReadSamples(long index, long length, ReadOptions options) => new double[Math.Max(0, Math.Min(150, index + length) - Math.Max(0, index))];
        }

        private sealed class FlatSignal : Signal
        {
            public FlatSignal() : base(new ChannelTemplate { Label = "SpO2", Type = new SignalType("SpO2"), SamplingRate = 1 })
            {
                Sessions.Add(new FlatSession());
            }
        }

        [Fact]
        public void SleepPeriodView_DrawsABarOverTheSleepPeriodOnly()
        {
            // Wake 0-30 s, N2 30-120 s, wake 120-150 s under a 150 s signal: the sleep period runs
            // from the first sleep epoch to the end of the scoring (30-150 s), drawn at one pixel
            // per second on the middle row of the view.
            var t0 = T0;
            var scorings = new Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, t0));
            scoring.Add(new Marker(new Period(t0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake));
            // Epochs 1 to 3 cover 30 to 120 s.
            for (int e = 1; e < 4; e++)
                scoring.Add(new Marker(new Period(t0.AddSeconds(30 * e), TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            scoring.Add(new Marker(new Period(t0.AddSeconds(120), TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake));
            var recording = new Recording(null, new Signals(new ISignal[] { new FlatSignal() }), scorings, null, null);
            var whole = new Period(t0, TimeSpan.FromSeconds(150));
            var statistics = new Statistics(scorings.Active, recording.Signals, recording.PeriodHandler, whole, null);

            var axis = new BraneRix.UI.Core.TimeAxis();
            // 200 s over 200 px, wider than the 150 s signal: x = 15 falls before sleep onset and
            // x = 180 past the data.
            axis.Initialize(t0, t0.AddSeconds(200), t0, TimeSpan.FromSeconds(200));
            axis.SetAxisWidth(200, false);
            var info = new SleepPlotInfo { ReportPeriod = new StatsInPeriod(statistics, whole), TimeAxis = axis };
            var view = new SleepPeriodView(info, 20) { Bounds = new Rectangle(0, 0, 200, 20) };

            using (var bitmap = new Bitmap(200, 20))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    view.Render(g, true);
                }
                // x = 75 is 75 s, inside 30 to 150 s; y = 10 is the middle row of the 20 px view.
                Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(75, 10).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(15, 10).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(180, 10).ToArgb());
            }
        }
            /// <summary>Answers a view's sheet/workspace calls by member name (test only).</summary>
        public class Answers : DispatchProxy
        {
            private Dictionary<string, object> _map;
            public static T Of<T>(Dictionary<string, object> map) { var p = Create<T, Answers>(); ((Answers)(object)p)._map = map; return p; }
            /// <summary>
            /// Unmapped members give null for reference and void returns and a default instance for
            /// value types, e.g. false for bool, so value-type getters never get null back.
            /// </summary>
            protected override object Invoke(MethodInfo m, object[] a) => _map.TryGetValue(m.Name, out var r) ? r : (m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null);
        }

        private static SleepPlotInfo OnSheet(Recording recording, IStatsInPeriod period = null)
        {
            var axis = new BraneRix.UI.Core.TimeAxis();
            axis.Initialize(T0, T0.AddSeconds(200), T0, TimeSpan.FromSeconds(200));
            axis.SetAxisWidth(200, false);
            // The workspace answers only get_Recording, the sheet only get_Workspace; all else
            // gets defaults.
            var workspace = Answers.Of<Lorvitor.ApplicationModel.IWorkspace>(new Dictionary<string, object> { ["get_Recording"] = recording });
            var sheet = Answers.Of<Lorvitor.ApplicationModel.ISheet>(new Dictionary<string, object> { ["get_Workspace"] = workspace });
            // ReportPeriod may stay null, as the artifacts tests leave it.
            return new SleepPlotInfo { Sheet = sheet, TimeAxis = axis, ReportPeriod = period };
        }

        [Fact]
        public void ArtifactsView_TipsTheFlaggedDeviceEventUnderThePointerOnly()
        {
            // An obstructive apnea (red flag) at 50 s and a log entry (no flag) at 60 s, one pixel per
            // second: pointing at the flag row at 55 s tips the apnea's time, not the log's.
            var events = new InMemoryDeviceEvents(new[] { new DeviceEvent(T0.AddSeconds(50), DeviceEventType.ApneaObstructive), new DeviceEvent(T0.AddSeconds(60), DeviceEventType.Log) });
            var info = OnSheet(new Recording(null, new Signals(new ISignal[0]), new Scorings(events), null, null));
            var view = new ArtifactsView(info) { Bounds = new Rectangle(0, 0, 200, 42) };
            // Updated with no period before hovering.
            view.UpdateResultValues(null);
            // x = 55 lies between the two events, near the foot of the 42 px view.
            view.MouseMove(new Point(55, 40));
            // The tip is the event's long time string followed by a space.
            Assert.Equal(T0.AddSeconds(50).ToLongTimeString() + " ", info.ToolTip);
        }

        [Fact]
        public void ArtifactsView_DrawsAndHoversBeforeItsFirstUpdate()
        {
            var info = OnSheet(new Recording(null, new Signals(new ISignal[0]), new Scorings(), null, null));
            var view = new ArtifactsView(info) { Bounds = new Rectangle(0, 0, 200, 42) };
            // No UpdateResultValues call before drawing and hovering; neither may throw, and the
            // tip must be empty.
            using (var bitmap = new Bitmap(200, 42))
            using (var g = Graphics.FromImage(bitmap))
                view.DrawInTopLayer(g);
            view.MouseMove(new Point(55, 40));
            Assert.Equal(string.Empty, info.ToolTip);
        }

        [Fact]
        public void SpectogramView_HidesWithoutEEGAndShowsTheInBedArousalIndex()
        {
            // Sleep from 30 s to the end at 150 s (in bed 120 s) with two arousals: 60 per hour, drawn
            // in the arousal-index colour on the results gel; no EEG, so the spectrogram hides itself.
            var scorings = new Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, T0));
            scoring.Add(new Marker(new Period(T0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.Wake));
            // Epochs 1 to 4 cover 30 to 150 s.
            for (int e = 1; e < 5; e++)
                scoring.Add(new Marker(new Period(T0.AddSeconds(30 * e), TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
            scoring.Add(new Marker(new Period(T0.AddSeconds(40), TimeSpan.FromSeconds(5)), FullTypes.Arousal.Default));
            // 2 arousals x 3600 / 120 s in bed = 60 an hour.
            scoring.Add(new Marker(new Period(T0.AddSeconds(90), TimeSpan.FromSeconds(5)), FullTypes.Arousal.Default));
            var recording = new Recording(null, new Signals(new ISignal[] { new FlatSignal() }), scorings, null, null);
            var whole = new Period(T0, TimeSpan.FromSeconds(150));
            var info = OnSheet(recording, new StatsInPeriod(new Statistics(scorings.Active, recording.Signals, recording.PeriodHandler, whole, null), whole));
            var view = new SpectogramView(info) { Bounds = new Rectangle(0, 0, 100, 60) };
            // Hidden from construction: the only signal is the flat one labelled SpO2.
            Assert.False(view.Visible);

            view.UpdateResultValues(info.ReportPeriod);
            using (var bitmap = new Bitmap(100, 60))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                view.DrawResults(g, 100, false);
                // (25, 36) must show the arousal-index colour for 60.
                Assert.Equal(BraneRix.ComponentModel.ReportFormat.GetArousalIndexColor(60, 255).ToArgb(), bitmap.GetPixel(25, 36).ToArgb());
            }
        }
    }
}
