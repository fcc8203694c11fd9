/*
 * Checks that SignalViewControl draws a step signal (150 samples at 1 Hz, 25 then 75) as a line in
 * its set colour, both directly and when TrendViewGenerator builds it from an XML graph
 * description. The pixel probes follow the layout given in the test's comment: x = 25 + seconds
 * and y = 2 + (100 − value). The generator test stubs IRecording and IWorkspace with Proxy, reads
 * the generator's private _graphEntries through reflection and draws the stacked control again
 * into a bitmap. T0, MadeSignal and Proxy come from TrendResultViewsTests through the static
 * using.
 */
using System;
using System.Drawing;
using System.Reflection;
using BraneRix.DataEngine;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;
using static Tests.TrendResultViewsTests;

namespace Tests
{
    // The SignalViewControl (written here) and the TrendViewGenerator that stacks it, over a made signal:
    // 150 s at 1 Hz, 25 for the first half and 75 for the second.
    public class SignalViewTests
    {
        /// <summary>
        /// Covers all 150 one-second samples from T0.
        /// </summary>
        static readonly Period Whole = new Period(T0, TimeSpan.FromSeconds(150));

        static MadeSignal Steps()
        {
            var samples = new double[150];
            // Indices 0–74 hold 25 and indices 75–149 hold 75, so the step falls at 75 s.
            for (int i = 0; i < samples.Length; i++)
                samples[i] = i < 75 ? 25 : 75;
            // The SpO2 type is the one the XML's InputSignalType names, so the generator finds
            // this signal.
            return new MadeSignal(SignalType.Parse("SpO2"), samples);
        }

        [Fact]
        public void SignalViewControl_draws_the_samples_as_a_line_in_its_colour()
        {
            // 25 px y axis strip + 150 px plot + 2 px padding: a pixel a second; plot y 2..102 for 100..0.
            using (var control = new SignalViewControl { SignalColor = Color.Red, Size = new Size(177, 119) })
            using (var bmp = new Bitmap(177, 119))
            using (var g = Graphics.FromImage(bmp))
            {
                control.Initialize(Steps(), Whole);
                // Fixes the axis at 0..100 so the probe rows are known: 25 lands at y 77 and 75 at
                // y 27.
                control.YAxis.SetLowHigh(0, 100);
                control.RenderTo(g);
                // At 30 s the value is 25, giving x 55 and y 2 + 75 = 77.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(25 + 30, 2 + 75).ToArgb());
                // At 120 s the value is 75, giving x 145 and y 2 + 25 = 27.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(25 + 120, 2 + 25).ToArgb());
                // The swapped spots must not be red, so the control draws a line that follows the
                // step and does not fill the area.
                Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(25 + 30, 2 + 25).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), bmp.GetPixel(25 + 120, 2 + 75).ToArgb());
            }
        }

        [Fact]
        public void TrendViewGenerator_renders_a_described_signal_graph_of_the_recording()
        {
            var signals = new Signals(new ISignal[] { Steps() });
            // The stub answers only the Signals getter; every other member returns null.
            var recording = Proxy<IRecording>(m => m.Name == "get_Signals" ? signals : null);
            var workspace = Proxy<IWorkspace>(m => m.Name == "get_Recording" ? recording : null);
            string Property(string key, Type type, string value) =>
                $"<Property><Key>{key}</Key><Type>{type.FullName}</Type><Value>{value}</Value></Property>";
            // The graph properties match the direct test: a red line, a fixed 0..100 axis with no
            // autoscale, and a height of 99.
            string xml = "<TrendOverview><Graph><Type>SignalGraph</Type><Properties><Bag>"
                + Property("UseSignalGroup", typeof(bool), "False") + Property("InputSignalType", typeof(string), "SpO2")
                + Property("SignalColor", typeof(string), "#FF0000") + Property("AutoScale", typeof(bool), "False")
                + Property("AxisLow", typeof(double), "0") + Property("AxisHigh", typeof(double), "100") + Property("GraphHeight", typeof(int), "99")
                + "</Bag></Properties></Graph></TrendOverview>";

            var generator = new TrendViewGenerator(workspace);
            // The width of 177 matches the direct control, so the same pixel probes apply.
            using (var image = generator.RenderGraph(xml, 177, Whole, null))
            using (var bmp = new Bitmap(177, 119))
            using (var g = Graphics.FromImage(bmp))
            {
                Assert.NotNull(image);
                // libgdiplus records nothing into a metafile, so the graph stacked into it is taken from the
                // generator's entries and drawn again: 99 px high plus 20 for the time axis of the last graph.
                var entries = (System.Collections.IList)typeof(TrendViewGenerator).GetField("_graphEntries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(generator);
                var graph = (SignalViewControl)entries[0].GetType().GetProperty("Control").GetValue(entries[0]);
                Assert.Equal(new Size(177, 119), graph.Size);
                graph.RenderTo(g);
                // The same probes as in the direct test hold, so the XML settings produce the same
                // drawing.
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(25 + 30, 2 + 75).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(25 + 120, 2 + 25).ToArgb());
            }
        }
    }
}
