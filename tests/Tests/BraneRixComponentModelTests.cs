/*
 * Tests for the period, entry, marker-type, colour-map, percentile, histogram and plugin-loading
 * parts of the BraneRix component model, each test building its own objects. The shared helper P
 * makes periods as minute offsets from a fixed 22:00 start, so the period tests read as plain
 * minute spans. Two tests depend on process-wide state. The path test returns early when an
 * environment variable overrides the plugins folder. The plugin test swaps the private plugins
 * path and clears the static plugin cache through reflection, then restores both in a finally
 * block so later tests see the default folder again.
 */
using System;
using System.Drawing;
using System.IO;
using BraneRix.ComponentModel;
using Xunit;

namespace Tests
{
    // The old-API model and application model, AppUtilities.LoadPlugins among them.
    public class BraneRixComponentModelTests
    {
        static readonly DateTime T0 = new DateTime(2024, 1, 1, 22, 0, 0);
        /// <summary>
        /// P(25, 45), for example, spans 22:25 to 22:45 on the day of T0.
        /// </summary>
        static Period P(int fromMin, int toMin) => new Period(T0.AddMinutes(fromMin), T0.AddMinutes(toMin));

        [Fact]
        public void PathInfo_looks_for_plugins_in_a_Plugins_folder_beside_the_library()
        {
            // LORVITOR_PLUGINS_PATH, when set, takes the place of the default.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("LORVITOR_PLUGINS_PATH"))) return;

            // The expected folders are built from where the PathInfo assembly was loaded, not from
            // the current directory.
            string dir = Path.GetDirectoryName(typeof(PathInfo).Assembly.Location);
            Assert.Equal(Path.Combine(dir, "Plugins"), PathInfo.PluginsPath);
            Assert.Equal(Path.Combine(dir, "EULA"), PathInfo.EULAPath);
        }

        [Fact]
        public void Periods_Find_gives_the_run_of_stored_periods_that_overlap_and_an_insert_point_on_a_miss()
        {
            var stored = new[] { P(0, 10), P(20, 30), P(40, 50), P(60, 70) };

            // The span 25-45 overlaps 20-30 and 40-50, which sit at indexes 1 and 2; Start and
            // Stop name the first and the last overlapping index, both inclusive.
            var hit = Periods.Find(stored.Length, i => stored[i], P(25, 45));
            Assert.False(hit.IsEmpty);
            Assert.Equal(1, hit.Start);
            Assert.Equal(2, hit.Stop);

            // The span 32-38 falls in the gap between index 1 (20-30) and index 2 (40-50), so
            // nothing overlaps and Suggested is 2, the index a new period would take.
            var miss = Periods.Find(stored.Length, i => stored[i], P(32, 38));
            Assert.True(miss.IsEmpty);
            Assert.Equal(2, miss.Suggested);

            // A span after every stored period suggests index 4, equal to the stored count,
            // meaning an append.
            Assert.Equal(4, Periods.Find(stored.Length, i => stored[i], P(80, 90)).Suggested);
        }

        // a span subtracted over several stored periods removes those lying inside it, not only one equal to it
        [Fact]
        public void Periods_Subtract_removes_every_stored_period_inside_the_subtracted_one()
        {
            var periods = new Periods();
            foreach (var p in new[] { P(0, 10), P(20, 30), P(40, 50), P(60, 70) })
                periods.Add(p);

            // The span 15-55 wholly covers 20-30 and 40-50 but touches neither 0-10 nor 60-70, so
            // two periods remain: the first and the last.
            periods.Subtract(P(15, 55));

            Assert.Equal(2, periods.Count);
            Assert.Equal(P(0, 10).To, periods.First.To);
            Assert.Equal(P(60, 70).From, periods.Last.From);
        }

        // a span in a gap between the stored periods takes nothing away
        [Fact]
        public void Periods_Subtract_of_a_span_that_overlaps_none_keeps_the_stored_periods()
        {
            var periods = new Periods();
            periods.Add(P(0, 10));
            periods.Add(P(20, 30));

            // The span 12-18 lies between 0-10 and 20-30 and touches neither.
            periods.Subtract(P(12, 18));

            Assert.Equal(2, periods.Count);
        }

        // an entry read back and given a new signal quality stores that quality, not the one it was read with
        [Fact]
        public void RecordingEntry_written_again_keeps_its_new_signal_quality()
        {
            // The record is laid out by the entry's schema, so WriteTo and ReadFrom agree on its
            // columns.
            var stored = new BraneRix.ComponentModel.Record(RecordingEntry.Schema);
            new RecordingEntry { Guid = "a", SignalQuality = 0.5 }.WriteTo(stored);
            // as a database row gives them back
            foreach (var column in new[] { RecordingEntry.Columns.Tags, RecordingEntry.Columns.DeviceSerial, RecordingEntry.Columns.FileFormat, RecordingEntry.Columns.Name })
                stored[column] = "";
            // The entry is filled only through ReadFrom, so the quality it carries comes from the
            // stored record before it is changed.
            var entry = new RecordingEntry();
            entry.ReadFrom(stored);

            entry.SignalQuality = 0.9;
            var written = new BraneRix.ComponentModel.Record(RecordingEntry.Schema);
            entry.WriteTo(written);

            Assert.Equal(0.9, written[RecordingEntry.Columns.SignalQuality]);
        }

        // "not obstructive" keeps the other classifications and leaves out the obstructive type
        [Fact]
        public void Inverted_TypeClassification_excludes_its_own_classification()
        {
            var obstructive = MarkerType.Parse("Apnea Obstructive");
            // Applying ! to the classification gives a classification that matches the types the
            // original one would not.
            var notObstructive = !obstructive.Classification;

            Assert.False(notObstructive.Matches(obstructive));
            Assert.True(notObstructive.Matches(MarkerType.Parse("Apnea Central")));
        }

        [Fact]
        public void MarkerType_splits_name_and_classification_and_survives_its_filter_definition()
        {
            // The parsed name comes back lower-cased, and the words after the name form the
            // classification.
            var type = MarkerType.Parse("Apnea Obstructive Long");
            Assert.Equal("apnea", type.Name.ToString());

            string definition = ((IFilterDef)type).AsFilterDefinition();
            Assert.True(MarkerType.MatchesFilterDef(definition));
            Assert.Equal(type, MarkerType.FromFilterDef(definition));
            // A definition carrying a different prefix is not a marker-type definition, so
            // FromFilterDef gives null instead of throwing.
            Assert.Null(MarkerType.FromFilterDef("Signal:" + type));
        }

        [Fact]
        public void ColorMap_blends_between_its_colours_clamps_outside_and_shows_NaN_red()
        {
            // The map runs from 0 at black to 10 at white.
            var map = ColorMap.BlackWhite(0, 10);

            // read from the part's resources
            Assert.Equal("BlackWhite", map.Label);
            // Value 5 lies halfway along the range, and halfway from 0 to 255 is 127.5, which the
            // map gives as 127 in each channel.
            Assert.Equal(Color.FromArgb(255, 127, 127, 127), map.ValueToColor(5));
            // These compare ToArgb values because Color equality also tells named colours apart
            // from colours built from their numbers.
            Assert.Equal(Color.White.ToArgb(), map.ValueToColor(25).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), map.ValueToColor(-3).ToArgb());
            Assert.Equal(Color.Red, map.ValueToColor(double.NaN));
        }

        [Fact]
        public void FuzzyPercentileCalculator_is_exact_while_buffering_and_close_after_switching_to_its_bucket_histogram()
        {
            var calculator = new FuzzyPercentileCalculator();
            // With nothing added, every centile is NaN.
            Assert.True(double.IsNaN(calculator.Centile(0.5)));

            for (int i = 1; i <= 10; i++) calculator.Add(i);
            // sorted copy, index 10*0.9-1
            Assert.Equal(9, calculator.Centile(0.9));

            // past 2000 samples: buckets
            for (int i = 11; i <= 10000; i++) calculator.Add(i);
            // With 1 to 10000 added, the exact 90th centile lies near 9000; the range allows for
            // the coarser bucketed answer.
            Assert.InRange(calculator.Centile(0.9), 8900, 9100);
            Assert.InRange(calculator.Centile(0.1), 900, 1100);
        }

        // a far outlier that needs eleven or more doublings keeps a bucket of its own
        [Fact]
        public void FuzzyPercentileCalculator_keeps_a_far_outlier_apart_from_the_collapsed_values()
        {
            var calculator = new FuzzyPercentileCalculator();
            for (int i = 1; i <= 2000; i++) calculator.Add(i);

            // This 2001st sample lies thousands of times above the largest earlier value of 2000.
            calculator.Add(1e7);

            // Centile 1.0 is the largest value, and it must come back exactly rather than folded
            // into a shared bucket.
            Assert.Equal(1e7, calculator.Centile(1.0));
        }

        [Fact]
        public void Histogram_rounds_the_bin_count_up_and_drops_samples_outside_its_range()
        {
            // bins 0-3, 3-6, 6-9, 9-12
            var histogram = new Histogram(0, 10, 3);

            // 1 falls in 0-3, 4 and 4.5 in 3-6, and 11 in 9-12, which holds 11 because the last
            // bin reaches 12 even though the range ends at 10.
            histogram.Add(new[] { 1.0, 4.0, 4.5, 11.0, -5.0, 12.5 });

            Assert.Equal(4, histogram.Bins.Length);
            // -5 and 12.5 are dropped
            Assert.Equal(4, histogram.TotalCount);
            Assert.Equal(new[] { 1, 2, 0, 1 }, Array.ConvertAll(histogram.Bins, b => b.Count));
            // The last bin's cumulative count is the sum over every bin: 1+2+0+1 = 4.
            Assert.Equal(4, histogram.Bins[3].CumulativeCount);
        }

        [Fact]
        public void Histogram_counts_all_samples_above_a_value_below_its_range_and_below_one_past_it()
        {
            var histogram = new Histogram(0, 10, 3);
            histogram.Add(new[] { 1.0, 4.0, 4.5, 11.0 });

            // A threshold below the range counts every kept sample, and one above the range counts
            // them all as below it.
            Assert.Equal(4, histogram.CountAbove(-5));
            Assert.Equal(4, histogram.CountBelow(20));
        }

        [Fact]
        public void DataPeriods_searching_down_into_a_gap_finds_the_period_after_it()
        {
            var periods = new DataPeriods<Period>();
            // One long period is followed by short periods packed two minutes apart, so an index
            // is not proportional to time along the list.
            foreach (var p in new[] { P(0, 50), P(60, 61), P(62, 63), P(64, 65), P(66, 67), P(68, 69), P(70, 71), P(72, 100) })
                periods.Add(p);

            // the estimate lands on 64-65, so the search walks down to 0-50
            Assert.Equal(1, periods.FindFirstMatchingIndex(P(55, 58)));
        }

        /// <summary>
        /// The source subclasses the old-API ToolPlugin and overrides only its ID, name, workspace
        /// flag and RunTool.
        /// </summary>
        const string OldToolPluginSource = @"
public class OldTool : BraneRix.ComponentModel.ToolPlugin
{
    public override string ID { get { return ""OLD_TOOL""; } }
    public override string Name { get { return ""Old tool""; } }
    public override bool IsWorkspacePlugin { get { return false; } }
    public override void RunTool(BraneRix.ComponentModel.IWorkspace workspace) { }
}
";

        [Fact]
        public void AppUtilities_loads_a_tool_plugin_on_021s_base_from_the_plugins_folder()
        {
            // A random temp folder keeps this plugins folder apart from those of any other test.
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            var options = new System.CodeDom.Compiler.CompilerParameters { OutputAssembly = Path.Combine(plugins, "OldTool.Plugin.dll") };
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add(typeof(AppUtilities).Assembly.Location);
            // The compiled DLL lands straight in the plugins folder, referencing only System.dll
            // and the assembly holding AppUtilities.
            var result = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, OldToolPluginSource);
            Assert.False(result.Errors.HasErrors);
            // Both members are private statics: the path setter picks the folder to scan, and
            // clearing _plugins makes the next LoadPlugins scan it instead of returning an earlier
            // list.
            var setPluginsPath = typeof(PathInfo).GetMethod("SetPluginsPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var cache = typeof(AppUtilities).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The current path is saved so the finally block can put it back.
            string pluginsPath = PathInfo.PluginsPath;
            setPluginsPath.Invoke(null, new object[] { plugins });
            cache.SetValue(null, null);
            try
            {
                var plugin = Assert.Single(AppUtilities.LoadPlugins(null, PluginType.Tool));

                Assert.Equal("OLD_TOOL", plugin.ID);
                // A plugin from this folder is expected to report a valid licence.
                Assert.Equal(LicensingStatus.HasValidLicense, plugin.Licensing);
                // The folder holds only a tool, so a sheet query finds nothing.
                Assert.Empty(AppUtilities.LoadPlugins(null, PluginType.Sheet));
            }
            finally
            {
                // Restoring the path and clearing the cache again stops later tests from seeing
                // this temporary plugin.
                setPluginsPath.Invoke(null, new object[] { pluginsPath });
                cache.SetValue(null, null);
            }
        }
    }
}
