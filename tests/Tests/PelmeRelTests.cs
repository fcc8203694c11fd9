/*
 * Runs the PelmeRel plugin three ways. The loader test copies the plugin's assembly into a
 * temporary Plugins folder, empties the loader's private static _plugins field by reflection and
 * loads from that folder. The second test opens a sheet on the Workspace holding the shared test
 * recording, then builds report statistics on that same recording for the parameter managers. The
 * third test feeds one parameter manager a chain of interface objects, each answering member names
 * from a dictionary. The first two tests share the PluginLoader collection with other tests that
 * touch the loader's static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BraneRix.PelmeRel;
using BraneRix.PelmeRel.ParameterManagers;
using BraneRix.Statistics;
using BraneRix.TrendViews;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Xunit;

namespace Tests
{
    // The plugin: listed by the program's loader; its online settings start page created through its plugin
    // by the Workspace holding a recording written by the writer; its parameter managers run on that recording.
    [Collection("PluginLoader")]
    public class PelmeRelTests
    {
        [Fact]
        public void The_program_loader_lists_the_PelmeRel_plugin()
        {
            string plugins = Path.Combine(Path.GetTempPath(), "pelmerel-" + Guid.NewGuid().ToString("N"), "Plugins");
            Directory.CreateDirectory(plugins);
            var location = typeof(OnlineSettingsStartPageSheetPlugin).Assembly.Location;
            File.Copy(location, Path.Combine(plugins, Path.GetFileName(location)));

            // Nulls the loader's static _plugins field so the load below depends on the folder
            // given here and not on what an earlier test left behind.
            typeof(PluginLoader).GetField("_plugins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var found = PluginLoader.LoadPlugins((PluginLoader.PluginLoadedEventHandler)null, plugins);

            // The one copied assembly yields four plugins. Names are sorted ordinally so the check
            // holds whatever order the loader returns them in.
            Assert.Equal(new[] { "LorvitorStartPageSheetPlugin", "OnlineSettingsStartPageSheetPlugin", "OnlineStartPageSheetPlugin", "SleepHeadPlugin" }, found.Select(p => p.GetType().Name).OrderBy(n => n, StringComparer.Ordinal));
            // Of the four, SleepHeadPlugin is the tool view; each of the other three is a sheet
            // plugin.
            Assert.All(found, p => Assert.Equal(p.GetType().Name == "SleepHeadPlugin" ? PluginType.ToolView : PluginType.Sheet, p.Type));
        }

        [Fact]
        public void The_online_settings_start_page_opens_on_the_workspace_and_the_parameter_managers_read_its_recording()
        {
            var workspace = SheetsTests.OpenRecording();
            var sheet = workspace.AddNewSheet(new OnlineSettingsStartPageSheetPlugin(), true);
            // an empty name: the start page caption
            Assert.Equal("StartPage", sheet.Name);
            // The page's control must hold the very Workspace the sheet was added to.
            SheetsTests.Show(sheet, "online-settings-start-page.png", c => Assert.Same(workspace, ((OnlineSettingsStartPageControl)c).Workspace));

            // the parameter panel's managers, on the made recording's whole period
            var recording = (BraneRix.DataEngine.Recording)workspace.Recording;
            // SheetsTests' recording
            var whole = new Period(new DateTime(2024, 3, 1, 22, 0, 0), TimeSpan.FromSeconds(120));
            // The statistics take the recording's active scoring, its signals and period handler
            // over the two-minute period from 22:00. The same period is also the StatsInPeriod
            // window that the managers read.
            var info = new BraneRix.PelmeRel.SleepPlotInfo { Workspace = workspace, ReportPeriod = new StatsInPeriod(new Statistics(recording.Scorings.Active, recording.Signals, recording.PeriodHandler, whole, null), whole) };
            var managers = new ParameterManagers();
            // Entries either carry a Result or are Remove updates naming the row to drop by
            // IdToRemove.
            var results = managers.CalculateAll(info).ToList();
            var thorax = results.Single(r => r.Result?.Identifier == "ThoraxQualityParameter").Result;
            // The thorax row is a percentage: the thorax signal's quality over
            // ReportPeriod.InAnalysis times 100, so a quality of 0.85 should read 85. It is
            // compared to 6 decimal places.
            var expected = 100 * SignalUtility.GetThoraxSignal(workspace).GetQuality(info.ReportPeriod.InAnalysis);
            Assert.Equal(expected, thorax.ValueAsDouble(), 6);
            Assert.Equal(ParameterCategory.Indicator, thorax.Category);
            // the made recording has no saturation signal: no ODI row
            Assert.Contains(results, r => r.UpdateType == ParameterUpdateType.Remove && r.IdToRemove == "ODIParameter");

            // switched off through the shared "SignalIndicators" entry: its rows are removed
            managers.SetEnabled("SignalIndicators", false);
            // Disabling the shared SignalIndicators entry turns the thorax row into a Remove
            // update on the next CalculateAll.
            Assert.Contains(managers.CalculateAll(info), r => r.UpdateType == ParameterUpdateType.Remove && r.IdToRemove == "ThoraxQualityParameter");
        }

        [Fact]
        public void The_snore_percentage_of_a_snoring_index_with_no_value_yet_is_0_percent()
        {
            // the registry's snoring index, whose value is still missing (null)
            var index = TrendViewsTests.Answers.Of<IInterpretableParameter>(new Dictionary<string, object> { ["get_Description"] = "Snoring" });
            // The manager reaches the snoring index through workspace, application and parameters.
            // Each dictionary names the member it answers, and Get on the parameters returns the
            // index.
            var parameters = TrendViewsTests.Answers.Of<Lorvitor.ParameterLibrary.IParameters>(new Dictionary<string, object> { ["Get"] = index });
            var application = TrendViewsTests.Answers.Of<IApplication>(new Dictionary<string, object> { ["get_Parameters"] = parameters });
            var workspace = TrendViewsTests.Answers.Of<IWorkspace>(new Dictionary<string, object> { ["get_Application"] = application });
            // The index answers its description but has no entry for its value, and the manager
            // still reports 0% and not a missing value.
            var result = new BraneRix.PelmeRel.ParameterManagers.Audio.SnorePercentageParameterManager().Calculate(new BraneRix.PelmeRel.SleepPlotInfo { Workspace = workspace });
            Assert.Equal("0%", result.Result?.Value);
        }
    }
}
