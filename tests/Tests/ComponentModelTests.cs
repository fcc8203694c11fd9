/*
 * Tests the component model: plugin discovery from a folder, the default plugins path, arousal
 * duration checks, time periods and period sets, a percentile estimator, settings values and
 * marker expressions. The two plugin tests share the loader's static cache. Each one clears that
 * cache by reflection and then loads from a new folder under the temporary path. The other tests
 * build their objects locally, with periods given as offsets from one fixed start time.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    // PluginLoader's cache is process-wide: not in parallel with UICoreTests' AppPlugins test
    [Collection("PluginLoader")]
    public class ComponentModelTests
    {
        /// <summary>
        /// Copies the assembly that holds the file-format plugin into a new Plugins folder beside a
        /// plain text file. The loader must find exactly the two plugin types in that assembly, and
        /// the text file must give none.
        /// </summary>
        [Fact]
        public void PluginLoader_finds_the_programs_file_format_and_export_plugins_in_a_Plugins_folder()
        {
            // A random folder name under the temporary path gives each run its own empty Plugins
            // folder.
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            // The plugin assembly (build/Lorvitor → out/Plugins/Lorvitor.dll), as the program's output folder holds it
            var dll = new Uri(typeof(BraneRix.DataEngine.LorvitorFileFormat.JaltaLia).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            File.WriteAllText(Path.Combine(plugins, "readme.txt"), "not a plugin");

            // Without this reset the loader would return whatever an earlier test loaded instead
            // of scanning this folder.
            ForgetLoadedPlugins();
            // The null is cast to the handler delegate type to pick the overload that takes an
            // event handler and a folder.
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler) null, plugins);

            // The names are sorted before comparing, so the order in which the loader finds the
            // types doesn't matter.
            Assert.Equal(new[] { "BraneRix.DataEngine.LorvitorFileFormat.JaltaLia", "Lorvitor.DalbevikFileFormat.LorvitorExportPlugin" },
                found.Select(p => p.GetType().FullName).OrderBy(n => n));
            // The plugin with this ID must report the file-format type.
            Assert.Equal(PluginType.FileFormat, found.Single(p => p.ID == "E6162738-C1E7-11E0-B338-AFBC4924019B").Type);
        }

        // PluginLoader keeps the first load for the whole process; the tests of this class (run one by one) each load their own folder.
        static void ForgetLoadedPlugins() =>
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);

        /// <summary>
        /// Plugin source that derives from the older base class and overrides only ID, Name,
        /// Version, FileType and CreateScanner. Licensing and Status come from the base or the
        /// loader.
        /// </summary>
        const string OldBasePluginSource = @"
using System;
public class OldFormatPlugin : BraneRix.ComponentModel.FileFormatPlugin
{
    public override string ID { get { return ""OLD_FORMAT""; } }
    public override string Name { get { return ""Old format""; } }
    public override Version Version { get { return new Version(1, 0); } }
    public override string FileType { get { return "".old""; } }
    public override BraneRix.ComponentModel.IScanner CreateScanner() { return null; }
}
";

        /// <summary>
        /// Compiles the older-base plugin at run time into a fresh Plugins folder. The loader must
        /// then accept it under the file-format filter, give it a valid licence status, and let a
        /// status set through the newer interface be read back through the older one.
        /// </summary>
        [Fact]
        public void PluginLoader_finds_a_plugin_written_against_the_older_BraneRix_base()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            // The compiled assembly is written straight into the Plugins folder, where the loader
            // will scan.
            var options = new CompilerParameters { OutputAssembly = Path.Combine(plugins, "Old.Plugin.dll") };
            options.ReferencedAssemblies.Add("System.dll");
            // The source compiles against only System.dll and this assembly, so the older base
            // class must resolve from the assembly that defines IPlugin.
            options.ReferencedAssemblies.Add(typeof(IPlugin).Assembly.Location);
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, OldBasePluginSource);
            // All compiler errors are joined into the assertion message, so a failed build shows
            // why.
            Assert.False(result.Errors.HasErrors, string.Join("\n", result.Errors.Cast<CompilerError>()));

            ForgetLoadedPlugins();
            // Filtered to file formats, the folder must yield exactly one plugin, the compiled
            // one.
            var plugin = Assert.Single(PluginLoader.LoadPlugins(PluginType.FileFormat, plugins));

            Assert.Equal("OLD_FORMAT", plugin.ID);
            Assert.Equal(LicensingStatus.HasValidLicense, plugin.Licensing);
            // The status is set through the object the loader returned. The cast below reads it
            // through the older interface, and both must agree.
            plugin.Status = PluginStatus.VersionIncompatibility;
            Assert.Equal(BraneRix.ComponentModel.PluginStatus.VersionIncompatibility, ((BraneRix.ComponentModel.IPlugin) plugin).Status);
        }

        [Fact]
        public void PathInfo_plugins_path_is_the_Plugins_folder_beside_the_program_unless_NGENPLUGINS_is_set()
        {
            // Precondition: if NGENPLUGINS is set in the test environment, the test stops here
            // instead of comparing paths.
            Assert.Null(Environment.GetEnvironmentVariable("NGENPLUGINS"));
            string programFolder = Path.GetDirectoryName(typeof(Lorvitor.ApplicationModel.PathInfo).Assembly.Location);

            // With the variable unset, the path is the Plugins folder in the folder of the
            // assembly that defines PathInfo.
            Assert.Equal(Path.Combine(programFolder, "Plugins"), Lorvitor.ApplicationModel.PathInfo.PluginsPath);
        }

        [Fact]
        public void ArousalToolConfiguration_checks_durations_only_of_applied_arousals()
        {
            // PLM is not applied, so its -1 is not checked. NaN fails the greater-or-equal check
            // just as -1 does, so two errors are expected.
            var config = new ArousalToolConfiguration
            {
                ApplyRespiratoryArousal = true, RespiratoryArousalDuration = -1,
                ApplyPLMArousal = false, PLMArousalDuration = -1,
                ApplyLMArousal = true, LMArousalDuration = double.NaN,
            };

            var validation = config.Validate();

            Assert.False(validation.Valid);
            // The errors are joined with ";" in the order respiratory, then LM.
            Assert.Equal("RespiratoryArousalDuration must be greater or equal to 0;LMArousalDuration must be greater or equal to 0", validation.ErrorMessage);
            // Once both applied durations are 3, the configuration is valid even though the
            // unapplied PLM duration is still -1.
            config.RespiratoryArousalDuration = config.LMArousalDuration = 3;
            Assert.True(config.Validate().Valid);
        }

        /// <summary>
        /// The shared start for every period in this class; only the offsets from it matter.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2024, 1, 1, 22, 0, 0);

        [Fact]
        public void Period_intersection_is_the_overlap_or_empty()
        {
            // a runs from 0 to 30 minutes, b from 20 to 60, and c from 2 to 3 hours.
            var a = new Period(T0, T0.AddMinutes(30));
            var b = new Period(T0.AddMinutes(20), T0.AddMinutes(60));
            var c = new Period(T0.AddHours(2), T0.AddHours(3));

            // a & b overlap from 20 to 30 minutes. a and c share nothing, so their intersection is
            // Period.Empty.
            Assert.Equal(new Period(T0.AddMinutes(20), T0.AddMinutes(30)), a & b);
            Assert.Equal(Period.Empty, a & c);
        }

        // the scoring cache (132's CachedContent) subtracts an invalidated span: every covered period inside it goes
        [Fact]
        public void Periods_Subtract_removes_every_stored_period_inside_the_subtracted_one()
        {
            // Four 10-minute periods with 10-minute gaps between them stay four separate entries.
            var periods = new Periods();
            foreach (var m in new[] { 0, 20, 40, 60 })
                periods.Add(new Period(T0.AddMinutes(m), T0.AddMinutes(m + 10)));

            // Subtracting 15 to 55 minutes: 20–30 and 40–50 lie wholly inside and are removed,
            // while 0–10 and 60–70 lie wholly outside and stay.
            periods.Subtract(new Period(T0.AddMinutes(15), T0.AddMinutes(55)));

            Assert.Equal(new[] { new Period(T0, T0.AddMinutes(10)), new Period(T0.AddMinutes(60), T0.AddMinutes(70)) }, periods.ToArray());
        }

        // a far outlier that needs eleven or more doublings keeps a bin of its own
        [Fact]
        public void FuzzyPercentileCalculator_keeps_a_far_outlier_apart_from_the_packed_values()
        {
            // The values 1 to 2000 are packed close together; 1e7 is far above them.
            var calculator = new FuzzyPercentileCalculator();
            for (int i = 1; i <= 2000; i++) calculator.Add(i);

            calculator.Add(1e7);

            // The 100th centile returns the outlier exactly, so it was not merged into a bin with
            // the packed values.
            Assert.Equal(1e7, calculator.Centile(1.0));
        }

        // an invalidated span in a gap between the covered periods takes none of them away
        [Fact]
        public void Periods_Subtract_of_a_span_that_overlaps_none_keeps_the_stored_periods()
        {
            // Two periods, 0–10 and 20–30 minutes. The subtracted span of 12–18 falls in the gap
            // between them.
            var periods = new Periods();
            periods.Add(new Period(T0, T0.AddMinutes(10)));
            periods.Add(new Period(T0.AddMinutes(20), T0.AddMinutes(30)));

            periods.Subtract(new Period(T0.AddMinutes(12), T0.AddMinutes(18)));

            Assert.Equal(2, periods.Count);
        }

        [Fact]
        public void Period_complement_cuts_out_the_inner_period_and_contains_is_inclusive()
        {
            // outer runs from 10 to 14 minutes and inner from 11 to 12, so the complement is 10–11
            // plus 12–14.
            var outer = new Period(T0.AddMinutes(10), T0.AddMinutes(14));
            var inner = new Period(T0.AddMinutes(11), T0.AddMinutes(12));

            var rest = outer.ComplementOf(inner).ToArray();

            Assert.Equal(new[] { new Period(T0.AddMinutes(10), T0.AddMinutes(11)), new Period(T0.AddMinutes(12), T0.AddMinutes(14)) }, rest);
            // Contains includes the end instant itself but not one tick after it.
            Assert.True(outer.Contains(outer.To));
            Assert.False(outer.Contains(outer.To.AddTicks(1)));
        }

        // a merged period keeps what it was merged from, each once: a night's touching epochs
        [Fact]
        public void Periods_merged_from_touching_periods_keep_each_once_as_a_sub_period()
        {
            // The four 10-minute periods end where the next one starts, so they merge into a
            // single 0–40 period.
            var periods = new Periods();
            foreach (var m in new[] { 0, 10, 20, 30 })
                periods.Add(new Period(T0.AddMinutes(m), T0.AddMinutes(m + 10)));

            Assert.Equal(new Period(T0, T0.AddMinutes(40)), periods.Single());
            // The merged period keeps all four originals as sub-periods.
            Assert.Equal(4, periods.Single().SubPeriods.Length);
            // Overlapping periods of 0–10 and 5–20 minutes union into one period that keeps both
            // as sub-periods.
            Assert.Equal(2, Period.Union(new Period(T0, T0.AddMinutes(10)), new Period(T0.AddMinutes(5), T0.AddMinutes(20))).SubPeriods.Length);
        }

        // a value set under the set's user name replaces the one UpdateValue stored under the program's user name
        [Fact]
        public void Settings_value_set_by_a_user_replaces_the_stored_value_of_its_key()
        {
            // The set is made with a group and a user name, and then named.
            var properties = new SettingsProperties("Display", "night technician") { Name = "Sheet" };
            properties.UpdateValue("Color", "Red", false);
            properties.SetValue("Color", "Blue");

            Assert.Equal("Blue", properties["Color"].Value);
            Assert.Equal("Blue", Assert.Single(properties.GetUserDefinedValues()).Value);
        }

        // parts are taken left to right without precedence: one that cannot change the result is skipped, not the rest
        [Fact]
        public void ExpressionSet_goes_on_past_a_part_that_cannot_change_the_result()
        {
            // A 30-second marker starting at T0, typed as the second sleep stage; this Period
            // constructor takes a start and a duration.
            var n2 = new Marker(new Period(T0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2);
            var set = new ExpressionSet(FullTypes.Sleep.Wake);
            // Read left to right, the set means (Wake and S1) or S2. Wake and S1 can't both hold
            // for one marker, yet the S2 part must still be checked.
            set.And(FullTypes.Sleep.S1);
            set.Or(FullTypes.Sleep.S2);

            Assert.True(set.Matches(n2));
            // A REM marker matches none of the parts.
            Assert.False(set.Matches(new Marker(new Period(T0, TimeSpan.FromSeconds(30)), FullTypes.Sleep.REM)));
        }
    }
}
