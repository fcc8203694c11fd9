using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.UI.Core;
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
    }
}
