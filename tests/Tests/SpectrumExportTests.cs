using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BraneRix.SpectrumExport;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The spectrum export: its wizard's signal page picks the signal of a recording written by the program's own writer,
    // and the export run writes one spectrum row per epoch to the .txt.
    public class SpectrumExportTests
    {
        [Fact]
        public void The_programs_loader_lists_the_spectrum_export_tool()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(SRIExportPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Assert.Equal(new[] { "SRIExportPlugin" }, PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins).Select(p => p.GetType().Name).ToArray());
        }

        [Fact]
        public void Export_of_a_made_sine_writes_its_peak_at_the_sine_frequency()
        {
            // 64 Hz, a 4 Hz sine: 4 s epochs give a 256-point FFT, 0.25 Hz per bin, the peak in bin 16
            var workspace = ToolsTests.Open(40, 64, i => 80 * Math.Sin(2 * Math.PI * 4 * i / 64.0));
            var parameters = new ExportParameters { EpochDuration = TimeSpan.FromSeconds(4), Processing = ProcessingMethod.FFT,
                OutputPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };
            Directory.CreateDirectory(parameters.OutputPath);
            using (var form = new Form())
            {
                var page = new SignalSelectionPage(workspace, parameters);
                form.Controls.Add(page);
                form.Show();
                var list = (ListView)typeof(SignalSelectionPage).GetField("_listView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
                Assert.Equal(1, list.Items.Count);
                list.Items[0].Checked = true;
                page.OnApply();
            }
            Assert.Single(parameters.Signals);
            using (new FormsContext()) // the worker's progress and completion come back to this thread, not a pool thread
            using (var dialog = new ExportProgressDialog(workspace, parameters))
                dialog.ShowDialog();

            var lines = File.ReadAllLines(Directory.GetFiles(parameters.OutputPath, "*.txt").Single());
            var rows = lines.Where(l => l.Length > 0 && char.IsDigit(l[0])).Select(l => l.TrimEnd('\t').Split('\t')).ToArray();
            // whole epochs inside the active period, which ends at the last sample (39.98 s)
            Assert.Equal(9, rows.Length);
            var header = lines.Single(l => l.StartsWith("Epoch")).TrimEnd('\t').Split('\t');
            foreach (var row in rows)
            {
                Assert.Equal(header.Length, row.Length);
                var values = row.Skip(5).Select(v => double.Parse(v, System.Globalization.CultureInfo.CurrentCulture)).ToArray();
                int peak = Array.IndexOf(values, values.Max());
                Assert.Equal("4 Hz", header[5 + peak]);
            }
        }

        // The made sine's export with the given settings: each row's fields after the epoch, stage and timestamp ones
        private static string[][] Export(Action<ExportParameters> set)
        {
            var workspace = ToolsTests.Open(40, 64, i => 80 * Math.Sin(2 * Math.PI * 4 * i / 64.0));
            var parameters = new ExportParameters { EpochDuration = TimeSpan.FromSeconds(4), Processing = ProcessingMethod.FFT,
                OutputPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };
            set(parameters);
            parameters.Signals = workspace.Recording.Signals.Cast<ISignal>().ToArray();
            Directory.CreateDirectory(parameters.OutputPath);
            using (new FormsContext())
            using (var dialog = new ExportProgressDialog(workspace, parameters))
                dialog.ShowDialog();
            return File.ReadAllLines(Directory.GetFiles(parameters.OutputPath, "*.txt").Single())
                .Where(l => l.Length > 0 && char.IsDigit(l[0])).Select(l => l.TrimEnd('\t').Split('\t').Skip(5).ToArray()).ToArray();
        }

        [Fact]
        public void A_power_spectrum_is_scaled_by_the_square_of_the_output_scale()
        {
            // the power is in the unit squared: milli instead of none makes it 1000^2 times as large
            double Peak(SIUnit.Scale scale) => Export(p => p.OutputScale = scale)[0].Select(v => double.Parse(v, System.Globalization.CultureInfo.CurrentCulture)).Max();
            Assert.InRange(Peak(SIUnit.Scale.milli) / Peak(SIUnit.Scale.none), 0.999e6, 1.001e6);
        }

        [Fact]
        public void A_periodogram_epoch_shorter_than_its_minimum_writes_no_values()
        {
            // order 11: 2048-point segments need 410 samples, a 4 s epoch at 64 Hz has 256; its samples are no spectrum
            var rows = Export(p => { p.Processing = ProcessingMethod.Periodogram; p.FFTOrder = 11; });
            Assert.NotEmpty(rows);
            Assert.All(rows, row => Assert.Empty(row));
        }
    }
}
