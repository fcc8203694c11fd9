/*
 * Checks several core pieces. It covers which recording folders an index rescans, keeps or drops,
 * and how the event visibility setting treats a wake-critical marker inside wake. It also tests a
 * sticky note's hit test, the round trip of the powerband setting text, and plugin scanning that
 * skips excluded IDs. Static settings, PluginsPath and PluginLoader's private cache are changed
 * during the tests and put back in finally blocks, so later tests see them as they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.UI.Core;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Lorvitor.ScoringEngine.Core;
using Settings = Lorvitor.ComponentModel.Constants.Settings;
using EventVisibility = Lorvitor.ComponentModel.Constants.EventVisibility;
using Xunit;

namespace Tests
{
    // PluginLoader's cache is process-wide: not in parallel with ComponentModelTests
    [Collection("PluginLoader")]
    public class UICoreTests
    {
        private static readonly DateTime LastScan = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc);

        private static BasicFolderInfo Folder(string name, DateTime modified) =>
            new BasicFolderInfo { Name = name, FullName = "/data/" + name, UtcLastModified = modified };

        [Fact]
        public void RecordingIndex_ScansChangedAndNewFolders_AndDropsVanishedOnes()
        {
            var scanned = new HashSet<string> { "old", "changed", "gone" };
            var folders = new[]
            {
                Folder("old", LastScan.AddHours(-1)),
                Folder("changed", LastScan.AddHours(1)),
                Folder("new", LastScan.AddHours(-2)),
            };

            // "old" was scanned and not modified since the last scan, so it is skipped, while
            // "changed" was modified after that scan. "new" is older but was never scanned, and
            // "gone" was scanned but is no longer among the folders, so it is to be removed.
            var result = RecordingIndexerUtilities.DetermineIndex(folders, LastScan, scanned);

            Assert.Equal(new[] { "/data/changed", "/data/new" }, result.FoldersThatRequireScanning.Select(t => t.Item2));
            // Item1 is each folder's position in the input array: "changed" sits at 1 and "new" at
            // 2.
            Assert.Equal(new[] { 1, 2 }, result.FoldersThatRequireScanning.Select(t => t.Item1));
            Assert.Equal(new[] { "gone" }, result.ItemsToRemoveFromIndex.ToArray());
            Assert.Equal(3, result.FoldersCheckedCount);
            // The new scan string joins the names of every checked folder in input order with
            // semicolons, and "gone" is no longer in it.
            Assert.Equal("old;changed;new", result.UpdatedScanResultString);
        }
        [Fact]
        public void EventVisibility_HidesOrGreysAWakeCriticalMarkerInWake_AsTheSettingSays()
        {
            var t0 = new DateTime(2026, 1, 1, 22, 0, 0);
            var epoch = TimeSpan.FromSeconds(30);
            var scorings = new Scorings();
            // The only scoring holds one Wake marker over the 30-s epoch from t0, so the arousal
            // time below falls inside wake.
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, t0));
            scoring.Add(new Marker(new Period(t0, epoch), FullTypes.Sleep.Wake));
            // Both static settings are kept before being changed and are restored in the finally,
            // because every test in the process reads them.
            string[] defs = Settings.WakeCriticalMarkerDefinitions;
            EventVisibility visibility = Settings.EventVisibility;
            // Only arousals count as wake-critical here.
            Settings.WakeCriticalMarkerDefinitions = new[] { FullTypes.Arousal.Default.Name.AsFilterDefinition() };
            try
            {
                // Ten seconds into the wake epoch, Hidden hides the arousal without greying it,
                // GrayedOut greys it without hiding it, and Editable leaves it ungreyed.
                var inWake = t0 + TimeSpan.FromSeconds(10);
                Settings.EventVisibility = EventVisibility.Hidden;
                Assert.True(scorings.Active.ShouldBeHidden(FullTypes.Arousal.Default, inWake));
                Assert.False(scorings.Active.ShouldBeGrayedOut(FullTypes.Arousal.Default, inWake));
                Settings.EventVisibility = EventVisibility.GrayedOut;
                Assert.False(scorings.Active.ShouldBeHidden(FullTypes.Arousal.Default, inWake));
                Assert.True(scorings.Active.ShouldBeGrayedOut(FullTypes.Arousal.Default, inWake));
                Settings.EventVisibility = EventVisibility.Editable;
                Assert.False(scorings.Active.ShouldBeGrayedOut(FullTypes.Arousal.Default, inWake));
            }
            finally
            {
                Settings.WakeCriticalMarkerDefinitions = defs;
                Settings.EventVisibility = visibility;
            }
        }
        [Fact]
        public void StickyNote_HitTest_FindsTheCloseBoxInsideTheTitleBar()
        {
            // On a 100 by 100 note, a point 4 px down near the right edge is in the close box,
            // while one in the middle of the same strip is only in the title bar.
            var note = new StickyNoteVm(new System.Drawing.Rectangle(0, 0, 100, 100), false);
            Assert.Equal(DragHitTest.InCloseBox, note.HitTest(new System.Drawing.Point(91, 4)));
            Assert.Equal(DragHitTest.InTitleBar, note.HitTest(new System.Drawing.Point(50, 4)));
        }
        [Fact]
        public void Powerbands_SettingText_ReadsBackTheBands_AndBadTextGivesNone()
        {
            // The null entry does not come back, so only Alpha and Beta are read, each with its
            // bounds and colour.
            var text = PowerbandDescription.ToXml(new[] { PowerbandDescription.Alpha, null, PowerbandDescription.Beta });
            var back = PowerbandDescription.FromXml(text);

            Assert.Equal(new[] { "Alpha", "Beta" }, back.Select(b => b.Name));
            Assert.Equal(8.0, back[0].LowerBounds);
            Assert.Equal(24.0, back[1].UpperBounds);
            Assert.Equal(System.Drawing.Color.Orange.ToArgb(), back[1].ForeColor.ToArgb());
            // Malformed text gives an empty array instead of an exception.
            Assert.Empty(PowerbandDescription.FromXml("<not xml"));
            Assert.Equal(5, PowerbandDescription.StandardBands.Length);
        }

        /// <summary>
        /// Two plugins are compiled at run time: KEPT of sheet type and EXCLUDED of tool type.
        /// </summary>
        const string TwoPluginsSource = @"
using System;
using Lorvitor.ComponentModel;
public class KeptPlugin : IPlugin
{
    public string ID => ""KEPT"";
    public string Name => ""Kept"";
    public string Description => """";
    public LicensingStatus Licensing => LicensingStatus.NoneRequired;
    public PluginType Type => PluginType.Sheet;
    public PluginStatus Status { get; set; }
    public Version Version => new Version(1, 0);
}
public class ExcludedPlugin : IPlugin
{
    public string ID => ""EXCLUDED"";
    public string Name => ""Excluded"";
    public string Description => """";
    public LicensingStatus Licensing => LicensingStatus.NoneRequired;
    public PluginType Type => PluginType.Tool;
    public PluginStatus Status { get; set; }
    public Version Version => new Version(1, 0);
}
";

        [Fact]
        public void AppPlugins_Scan_registers_the_plugins_of_a_Plugins_folder_and_skips_one_named_in_PluginExcludes()
        {
            string plugins = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName(), "Plugins");
            System.IO.Directory.CreateDirectory(plugins);
            // The assembly is written into a fresh temporary Plugins folder and references
            // System.dll and the assembly that defines IPlugin.
            var options = new System.CodeDom.Compiler.CompilerParameters { OutputAssembly = System.IO.Path.Combine(plugins, "Two.Plugins.dll") };
            options.ReferencedAssemblies.Add("System.dll");
            options.ReferencedAssemblies.Add(typeof(IPlugin).Assembly.Location);
            var built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(options, TwoPluginsSource);
            Assert.False(built.Errors.HasErrors, string.Join("\n", built.Errors.Cast<System.CodeDom.Compiler.CompilerError>()));
            // The private static cache is cleared so no earlier load is reused, and PluginsPath is
            // pointed at the temporary folder; the finally restores the path and clears the cache
            // again.
            var cache = typeof(PluginLoader).GetField("_plugins", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            var pluginsPath = typeof(ComponentModelUtilities).GetProperty("PluginsPath");
            string programPlugins = ComponentModelUtilities.PluginsPath;
            cache.SetValue(null, null);
            pluginsPath.SetValue(null, plugins);
            // The setting holds semicolon-separated IDs, including an empty entry and an ID no
            // plugin has; only EXCLUDED matches a compiled plugin.
            var settings = Answering<IAppSettings>.Make(new Dictionary<string, object> { ["get_PluginExcludes"] = "OTHER;;EXCLUDED" });
            var application = Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object> { ["get_Settings"] = settings });

            var appPlugins = new AppPlugins();
            try { appPlugins.Scan(application); }
            finally { pluginsPath.SetValue(null, programPlugins); cache.SetValue(null, null); }

            // Only KEPT is registered. Contains finds it by a lower-case ID, and no Tool plugin is
            // left because the only one was excluded.
            var plugin = Assert.Single(appPlugins.Items);
            Assert.Equal("KEPT", plugin.ID);
            Assert.True(appPlugins.Contains("kept"));
            Assert.Empty(appPlugins.FindByType(PluginType.Tool));
        }
    }
}
