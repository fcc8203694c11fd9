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

            var result = RecordingIndexerUtilities.DetermineIndex(folders, LastScan, scanned);

            Assert.Equal(new[] { "/data/changed", "/data/new" }, result.FoldersThatRequireScanning.Select(t => t.Item2));
            Assert.Equal(new[] { 1, 2 }, result.FoldersThatRequireScanning.Select(t => t.Item1));
            Assert.Equal(new[] { "gone" }, result.ItemsToRemoveFromIndex.ToArray());
            Assert.Equal(3, result.FoldersCheckedCount);
            Assert.Equal("old;changed;new", result.UpdatedScanResultString);
        }
        [Fact]
        public void EventVisibility_HidesOrGreysAWakeCriticalMarkerInWake_AsTheSettingSays()
        {
            var t0 = new DateTime(2026, 1, 1, 22, 0, 0);
            var epoch = TimeSpan.FromSeconds(30);
            var scorings = new Scorings();
            var scoring = (IAddMarkers)scorings.New(new ScoringKey("tech", "manual", ScoringType.Manual, t0));
            scoring.Add(new Marker(new Period(t0, epoch), FullTypes.Sleep.Wake));
            string[] defs = Settings.WakeCriticalMarkerDefinitions;
            EventVisibility visibility = Settings.EventVisibility;
            Settings.WakeCriticalMarkerDefinitions = new[] { FullTypes.Arousal.Default.Name.AsFilterDefinition() };
            try
            {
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
        public void Powerbands_SettingText_ReadsBackTheBands_AndBadTextGivesNone()
        {
            var text = PowerbandDescription.ToXml(new[] { PowerbandDescription.Alpha, null, PowerbandDescription.Beta });
            var back = PowerbandDescription.FromXml(text);

            Assert.Equal(new[] { "Alpha", "Beta" }, back.Select(b => b.Name));
            Assert.Equal(8.0, back[0].LowerBounds);
            Assert.Equal(24.0, back[1].UpperBounds);
            Assert.Equal(System.Drawing.Color.Orange.ToArgb(), back[1].ForeColor.ToArgb());
            Assert.Empty(PowerbandDescription.FromXml("<not xml"));
            Assert.Equal(5, PowerbandDescription.StandardBands.Length);
        }
    }
}
