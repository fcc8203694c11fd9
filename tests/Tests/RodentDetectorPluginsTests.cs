using System;
using System.IO;
using System.Linq;
using BraneRix.AnalysisEngine;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using BraneRix.RodentDetectors;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;
// its made signals
using static Tests.MoreDetectorPluginsTests;

namespace Tests
{
    /// <summary>The activity detector plugin: listed by the program's loader and run by the analysis engine as a protocol names it.</summary>
    [Collection("PluginLoader")]
    public class RodentDetectorPluginsTests
    {
        private static readonly DateTime T0 = new DateTime(2026, 1, 1, 22, 0, 0);

        [Fact]
        public void The_programs_loader_lists_the_activity_detector_plugin_from_the_Plugins_folder()
        {
            string plugins = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Plugins");
            Directory.CreateDirectory(plugins);
            var dll = new Uri(typeof(ActivityDetectorPlugin).Assembly.CodeBase).LocalPath;
            File.Copy(dll, Path.Combine(plugins, Path.GetFileName(dll)));
            typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Assert.Equal(new[] { "ActivityDetectorPlugin", "RodentScoring2DetectorPlugin", "RodentSleepScoringDetectorPlugin", "ThetaDetectorPlugin" },
                PluginLoader.LoadPlugins(PluginType.Detector, plugins).Select(p => p.GetType().Name).OrderBy(n => n));
            Assert.Equal(new[] { "RodentScoring2TuningSheetPlugin" }, PluginLoader.LoadPlugins(PluginType.Sheet, plugins).Select(p => p.GetType().Name));
        }


        [Fact]
        public void Activity_detector_run_by_the_engine_stops_at_its_licence_check_unlicensed()
        {
            // A 10 Hz activity signal, still for 2 min with a 30 s burst of movement. The detector checks its licence
            // when made: unlicensed here, the engine skips the protocol's entry (as it does any detector it can't make) and
            // no movement is scored.
            var samples = Enumerable.Range(0, 1200).Select(i => i >= 300 && i < 600 ? 5.0 * Math.Sin(i) : 0.01).ToArray();
            var scorings = new Scorings();
            var plugin = new ActivityDetectorPlugin();
            var settings = plugin.CreateSettings();
            foreach (var input in settings.InputSources)
                input.Type = input.Name;
            var entry = new Lorvitor.ComponentModel.AnalysisProtocolEntry(plugin.ID, plugin.Version);
            entry.ApplySettings(settings);
            var protocol = new Lorvitor.ComponentModel.AnalysisProtocol("Rodent");
            protocol.AddDetector(entry);
            var recording = new Recording(null, new Signals(new ISignal[] { new MadeSignal("Sample 1", 10, samples) }), scorings, null, null);
            var analysis = new Analysis(recording, new SignalTypeManager(), new IPlugin[] { plugin }, false);
            analysis.Start(protocol, TimeSpan.FromSeconds(30), new Period(T0, TimeSpan.FromSeconds(119)), true);

            Assert.Empty(analysis.Entries);
            Assert.Empty(scorings.Keys.SelectMany(k => scorings.Queries.Open(k).Find(Period.Any, Period.Relation.Overlaps, Expression.All).ToMarkers()));
            Assert.Throws<System.ComponentModel.LicenseException>(() => plugin.CreateDetector());
        }
    }
}
