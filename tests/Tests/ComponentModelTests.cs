using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    [Collection("PluginLoader")] // PluginLoader's cache is process-wide: not in parallel with UICoreTests' AppPlugins test
    public class ComponentModelTests
    {
        const string PluginSource = @"
using System;
using Lorvitor.ComponentModel;
public class SamplePlugin : IPlugin
{
    public string ID => ""SAMPLE_PLUGIN"";
    public string Name => ""Sample"";
    public string Description => """";
    public LicensingStatus Licensing => LicensingStatus.NoneRequired;
    public PluginType Type => PluginType.Sheet;
    public PluginStatus Status { get; set; }
    public Version Version => new Version(1, 0);
}
public abstract class AbstractPlugin : IPlugin
{
    public abstract string ID { get; }
    public string Name => """";
    public string Description => """";
    public LicensingStatus Licensing => LicensingStatus.NoneRequired;
    public PluginType Type => PluginType.Sheet;
    public PluginStatus Status { get; set; }
    public Version Version => null;
}
public class NotAPlugin { }
";

        [Fact]
        public void PluginLoader_finds_the_exported_IPlugin_of_a_dll_in_the_Plugins_folder()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            var options = new CompilerParameters { OutputAssembly = Path.Combine(plugins, "Sample.Plugin.dll") };
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add(typeof(IPlugin).Assembly.Location);
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, PluginSource);
            Assert.False(result.Errors.HasErrors, string.Join("\n", result.Errors.Cast<CompilerError>()));
            File.WriteAllText(Path.Combine(plugins, "readme.txt"), "not a plugin");

            ForgetLoadedPlugins();
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler) null, plugins);

            var plugin = Assert.Single(found);
            Assert.Equal("SAMPLE_PLUGIN", plugin.ID);
            Assert.Equal(PluginType.Sheet, plugin.Type);
        }

        // PluginLoader keeps the first load for the whole process; the tests of this class (run one by one) each load their own folder.
        static void ForgetLoadedPlugins() =>
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);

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

        [Fact]
        public void PluginLoader_finds_a_plugin_written_against_the_older_BraneRix_base()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            var options = new CompilerParameters { OutputAssembly = Path.Combine(plugins, "Old.Plugin.dll") };
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add(typeof(IPlugin).Assembly.Location);
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, OldBasePluginSource);
            Assert.False(result.Errors.HasErrors, string.Join("\n", result.Errors.Cast<CompilerError>()));

            ForgetLoadedPlugins();
            var plugin = Assert.Single(PluginLoader.LoadPlugins(PluginType.FileFormat, plugins));

            Assert.Equal("OLD_FORMAT", plugin.ID);
            Assert.Equal(LicensingStatus.HasValidLicense, plugin.Licensing);
            plugin.Status = PluginStatus.VersionIncompatibility;
            Assert.Equal(BraneRix.ComponentModel.PluginStatus.VersionIncompatibility, ((BraneRix.ComponentModel.IPlugin) plugin).Status);
        }

        [Fact]
        public void PathInfo_plugins_path_is_the_Plugins_folder_beside_the_program_unless_NGENPLUGINS_is_set()
        {
            Assert.Null(Environment.GetEnvironmentVariable("NGENPLUGINS"));
            string programFolder = Path.GetDirectoryName(typeof(Lorvitor.ApplicationModel.PathInfo).Assembly.Location);

            Assert.Equal(Path.Combine(programFolder, "Plugins"), Lorvitor.ApplicationModel.PathInfo.PluginsPath);
        }

        [Fact]
        public void ArousalToolConfiguration_checks_durations_only_of_applied_arousals()
        {
            var config = new ArousalToolConfiguration
            {
                ApplyRespiratoryArousal = true, RespiratoryArousalDuration = -1,
                ApplyPLMArousal = false, PLMArousalDuration = -1,
                ApplyLMArousal = true, LMArousalDuration = double.NaN,
            };

            var validation = config.Validate();

            Assert.False(validation.Valid);
            Assert.Equal("RespiratoryArousalDuration must be greater or equal to 0;LMArousalDuration must be greater or equal to 0", validation.ErrorMessage);
            config.RespiratoryArousalDuration = config.LMArousalDuration = 3;
            Assert.True(config.Validate().Valid);
        }

        static readonly DateTime T0 = new DateTime(2024, 1, 1, 22, 0, 0);

        [Fact]
        public void Period_intersection_is_the_overlap_or_empty()
        {
            var a = new Period(T0, T0.AddMinutes(30));
            var b = new Period(T0.AddMinutes(20), T0.AddMinutes(60));
            var c = new Period(T0.AddHours(2), T0.AddHours(3));

            Assert.Equal(new Period(T0.AddMinutes(20), T0.AddMinutes(30)), a & b);
            Assert.Equal(Period.Empty, a & c);
        }

        [Fact]
        public void Period_complement_cuts_out_the_inner_period_and_contains_is_inclusive()
        {
            var outer = new Period(T0.AddMinutes(10), T0.AddMinutes(14));
            var inner = new Period(T0.AddMinutes(11), T0.AddMinutes(12));

            var rest = outer.ComplementOf(inner).ToArray();

            Assert.Equal(new[] { new Period(T0.AddMinutes(10), T0.AddMinutes(11)), new Period(T0.AddMinutes(12), T0.AddMinutes(14)) }, rest);
            Assert.True(outer.Contains(outer.To));
            Assert.False(outer.Contains(outer.To.AddTicks(1)));
        }
    }
}
