using System;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using TordaTor;
using Xunit;

namespace Tests
{
    // The user signal-groups task: groups of the old settings database join the new one, except where the
    // new one has a group of that name already, whatever its case.
    public class UpgradeTasksTests : System.IDisposable
    {
        // the upgrade tasks hand their (deleted) databases to the settings manager, which later tests read: handed back
        public void Dispose() => Lorvitor.ComponentModel.SettingsPropertiesManager.SetDatabases(null, null);

        [Fact]
        public void UserSignalGroups_AddsTheOldGroups_ButKeepsANewGroupOfTheSameNameInAnyCase()
        {
            var dir = Path.Combine(Path.GetTempPath(), "upgtask-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var oldPath = Path.Combine(dir, "old.ndb");
            var newPath = Path.Combine(dir, "new.ndb");
            using (var db = DefaultData.Create(oldPath))
            {
                SettingsPropertiesManager.SaveDirect(db, "SignalGroup", "EEG", "Label", "old EEG", false);
                SettingsPropertiesManager.SaveDirect(db, "SignalGroup", "Resp", "Label", "old Resp", false);
            }
            using (var db = DefaultData.Create(newPath))
                SettingsPropertiesManager.SaveDirect(db, "SignalGroup", "RESP", "Label", "new RESP", false);

            var task = (TordaTor.UpgradeTasks.UpgradeTask)Activator.CreateInstance(
                typeof(DatabaseUpgrader).Assembly.GetType("TordaTor.UpgradeTasks.UserSignalGroupsUpgradeTask"), true);
            using (var oldDb = DefaultData.Create(oldPath))
            using (var newDb = DefaultData.Create(newPath))
            {
                Assert.True(task.PerformUpgrade(oldDb, newDb), task.Error?.ToString());
                var groups = SettingsPropertiesManager.GetImportableItems(newDb, "SignalGroup", string.Empty);
                Assert.Equal(new[] { "EEG", "RESP" }, groups.GetNames().OrderBy(n => n, StringComparer.Ordinal));
                groups.Name = "EEG";
                Assert.Equal("old EEG", groups.GetStringValue("Label", ""));
                groups.Name = "RESP";
                Assert.Equal("new RESP", groups.GetStringValue("Label", ""));
            }
        }
    }
}
