using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BraneRix.SignalSheets.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The overview controls on the SignalOverviewControl, made by their tool-view plugins over a signal sheet of a
    // recording written by the writer: one bipolar EEG channel holding a 10 Hz sine (100 Hz sampling, 240 s).
    [Collection("PluginLoader")]
    public class TrendOverviewControlsTests
    {
        // SignalSheetTests' application, whose plugins hold the periodogram (the spectrogram's derived signal)
        public class AppProxy : SignalSheetTests.AppProxy
        {
            static readonly BraneRix.UI.Core.AppPlugins Plugins = new BraneRix.UI.Core.AppPlugins(new IPlugin[] { new Lorvitor.DerivedSignals.CustomDerivedSignals.PeriodogramSignalPlugin() });
            protected override object Invoke(MethodInfo method, object[] args) =>
                method.Name == "get_Plugins" ? Plugins : base.Invoke(method, args);
        }

        static SignalSheet OpenSineSheet()
        {
            var dir = Path.Combine(Path.GetTempPath(), "overview-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var template = new ChannelTemplate { Type = SignalTypes.EEG_C4_A1, Label = "C4-A1", SamplingRate = 100, Format = DataFormat.Int16, Scale = 0.5, Offset = 0, HASH = "rec-1" };
            var signal = (Lorvitor.PriraRa.LorvitorSignal3)new Lorvitor.PriraRa.LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(DateTime.Parse("2024-03-01 22:00:00"));
            Assert.True(signal.ActiveSession.Write(Enumerable.Range(0, 100 * 240).Select(i => 100 * Math.Sin(2 * Math.PI * 10 * i / 100.0)).ToArray()));
            signal.ActiveSession.Close();
            signal.Dispose();
            var scan = new Lorvitor.PriraRa.LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var workspace = new BraneRix.UI.Core.Workspace(true, DispatchProxy.Create<IApplication, AppProxy>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            var sheet = (SignalSheet)workspace.AddNewSheet(new SignalSheetPlugin(), true);
            sheet.ActiveSignal = workspace.Recording.Signals.First();
            return sheet;
        }

        // the control shown in a form until its view's worker has drawn; its picture, saved as png
        static Bitmap Render(Control control, string png, Func<Bitmap, bool> done)
        {
            using (var form = new Form { Width = 640, Height = 300, StartPosition = FormStartPosition.Manual, Location = Point.Empty })
            {
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                form.Show();
                Bitmap bmp = null;
                for (var i = 0; i < 150 && (bmp == null || !done(bmp)); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(40);
                    control.Invalidate();
                    Application.DoEvents();
                    bmp?.Dispose();
                    bmp = new Bitmap(form.Width, form.Height);
                    using (var g = Graphics.FromImage(bmp)) g.CopyFromScreen(form.Location, Point.Empty, form.Size);
                }
                bmp.Save(Path.Combine(Path.GetTempPath(), png));
                form.Close();
                return bmp;
            }
        }

        static int Coloured(Bitmap bmp, Rectangle area) =>
            Enumerable.Range(area.Left, area.Width).Sum(x => Enumerable.Range(area.Top, area.Height).Count(y =>
            { var c = bmp.GetPixel(x, y); return Math.Max(c.R, Math.Max(c.G, c.B)) - Math.Min(c.R, Math.Min(c.G, c.B)) > 40; }));

        // the plot area (TimeGraphBase.ViewBounds): right of the y axis strip, above the 17-pixel time strip
        static Rectangle Plot(BraneRix.UI.Forms.Controls.TimeGraphBase c) => new Rectangle(c.YAxisWidth, 2, c.Width - c.YAxisWidth - c.Padding, c.Height - 19);

        // the colour most of a row of the plot takes: the row of the given frequency, across the plot
        static Color Row(Bitmap bmp, BraneRix.UI.Forms.Controls.TimeGraphBase control, double hz)
        {
            var bounds = Plot(control);
            int y = bounds.Top + (int)control.YAxis.ValueToPixel(hz);
            return Enumerable.Range(bounds.Left + 2, bounds.Width - 4).Select(x => bmp.GetPixel(x, y)).GroupBy(c => c).OrderByDescending(g => g.Count()).First().Key;
        }

        [Fact]
        public void The_spectrogram_of_a_made_sine_shows_its_frequency_band()
        {
            var sheet = OpenSineSheet();
            var plugin = new SpectrogramViewControlPlugin();
            var control = (BraneRix.TrendViews.SpectrogramViewControl)plugin.CreateUI(sheet);
            Assert.NotNull(control);
            control.YAxis.SetLowHigh(0, 25);
            var bmp = Render(control, "spectrogram.png", b => Coloured(b, new Rectangle(0, 0, b.Width, b.Height)) > 500);
            // the row of 10 Hz, and a row far from it (20 Hz)
            Assert.NotEqual(Row(bmp, control, 10), Row(bmp, control, 20));
        }
    }
}
