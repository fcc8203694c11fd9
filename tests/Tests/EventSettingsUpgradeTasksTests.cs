/*
 * Runs event and application-settings upgrade tasks against pairs of freshly created old and new
 * settings databases, with each task found by type name through reflection, then reads one named
 * item back from the new database's settings. Each test seeds the old database with what the task
 * should carry over and the new one with an unrelated item. The checks then show what was copied,
 * tidied or reset. The settings manager keeps the databases the tasks set, so Dispose clears them
 * after each test.
 */
using System;
using System.IO;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using TordaTor;
using Xunit;

namespace Tests
{
    // The event and application-settings upgrade tasks, each run on settings databases of an older layout.
    public class EventSettingsUpgradeTasksTests : System.IDisposable
    {
        // the upgrade tasks hand their (deleted) databases to the settings manager, which later tests read: handed back
        public void Dispose() => Lorvitor.ComponentModel.SettingsPropertiesManager.SetDatabases(null, null);

        /// <summary>
        /// The key for single-click location groups is read from a non-public static field of
        /// EventTypeSettings, so the tests use the same key the task writes.
        /// </summary>
        static readonly string SingleClickKey = (string)typeof(DatabaseUpgrader).Assembly
            .GetType("Lorvitor.DataManagementFW.EventTypes.EventTypeSettings")
            .GetField("SingleClickLocationGroups", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);

        /// <summary>
        /// Builds both databases in a unique temp folder and lets the callers seed them. It then
        /// runs the named task and runs the optional check on the new database while it is still
        /// open. It returns the item called name from the category.
        /// </summary>
        static SettingsProperties Run(string task, Action<IData> makeOld, Action<IData> makeNew, string category, string name, Action<IData> check = null)
        {
            var dir = Path.Combine(Path.GetTempPath(), "evtask-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (var oldDb = DefaultData.Create(Path.Combine(dir, "old.ndb")))
            using (var newDb = DefaultData.Create(Path.Combine(dir, "new.ndb")))
            {
                makeOld(oldDb);
                makeNew(newDb);
                // The true argument lets Activator use a non-public parameterless constructor.
                var t = (TordaTor.UpgradeTasks.UpgradeTask)Activator.CreateInstance(typeof(DatabaseUpgrader).Assembly.GetType(task, true), true);
                // On failure, the task's Error becomes the assertion message.
                Assert.True(t.PerformUpgrade(oldDb, newDb), t.Error?.ToString());
                check?.Invoke(newDb);
                var props = SettingsPropertiesManager.GetImportableItems(newDb, category, string.Empty);
                props.Name = name;
                return props;
            }
        }

        [Fact]
        public void User_event_shortcuts_add_the_old_type_with_its_shortcut_and_a_tidied_single_click_location()
        {
            var types = Run("TordaTor.UpgradeTasks.UserEventShortcutsUpgradeTask", db =>
            {
                SettingsPropertiesManager.SaveDirect(db, "EventType", "Apnea", "ShortcutKey", 65L, false);
                // The spaces, the empty entry and resp (a case-only duplicate of Resp) are
                // expected to go, leaving Resp;EEG.
                SettingsPropertiesManager.SaveDirect(db, "EventType", "Apnea", SingleClickKey, " Resp ;;resp;EEG", false);
            }, db => SettingsPropertiesManager.SaveDirect(db, "EventType", "Arousal", "ShortcutKey", 66L, false), "EventType", "Apnea");
            Assert.Equal(65L, types.GetLongValue("ShortcutKey", 0L));
            Assert.Equal("Resp;EEG", types.GetStringValue(SingleClickKey, ""));
        }

        [Fact]
        public void User_event_shortcuts_add_the_old_users_event_group()
        {
            var groups = Run("TordaTor.UpgradeTasks.UserEventShortcutsUpgradeTask",
                db => SettingsPropertiesManager.SaveDirect(db, "EventGroup", "MyGroup", "Types", "Apnea", false),
                db => SettingsPropertiesManager.SaveDirect(db, "EventGroup", "Sleep", "Types", "Wake", false), "EventGroup", "MyGroup");
            Assert.Equal("Apnea", groups.GetStringValue("Types", ""));
        }

        [Fact]
        public void Language_task_writes_the_missing_directory_timeout()
        {
            // The old database stays empty, and the new one has ApplicationSettings without the
            // timeout, which the task is expected to add with the default constant.
            var settings = Run("Lorvitor.Upgrader.UpgradeTasks.Languages.DefaultSettingsUpgradeTask", db => { },
                db => SettingsPropertiesManager.SaveDirect(db, "Settings", "ApplicationSettings", "UserName", "Ann", false), "Settings", "ApplicationSettings");
            Assert.Equal(Lorvitor.ComponentModel.Constants.Settings.DirectoryExistsCheckTimeoutMilliseconds, settings.GetIntValue("DirectoryExistsCheckTimeoutMilliseconds", -1));
        }

        [Fact]
        public void Default_application_settings_carry_listed_and_prefixed_keys_and_reset_an_unknown_display_type()
        {
            var settings = Run("Lorvitor.Upgrader.UpgradeTasks.Default.DefaultApplicationSettingsUpgradeTask", db =>
            {
                SettingsPropertiesManager.SaveDirect(db, "Settings", "ApplicationSettings", "UserName", "Ann", false);
                SettingsPropertiesManager.SaveDirect(db, "Settings", "ApplicationSettings", "GDT.Port", "7", false);
                SettingsPropertiesManager.SaveDirect(db, "Settings", "ApplicationSettings", "Theme", "Dark", false);
            }, db => SettingsPropertiesManager.SaveDirect(db, "EventType", "Spike", "DisplayType", "CapPulseWidth", false), "Settings", "ApplicationSettings",
            db =>
            {
                // Checked while the new database is open: the unknown DisplayType value
                // CapPulseWidth on Spike is expected to be reset to Bar.
                var types = SettingsPropertiesManager.GetImportableItems(db, "EventType", string.Empty);
                types.Name = "Spike";
                Assert.Equal("Bar", types.GetStringValue("DisplayType", ""));
            });
            Assert.Equal("Ann", settings.GetStringValue("UserName", ""));
            Assert.Equal("7", settings.GetStringValue("GDT.Port", ""));
            // Theme is neither a listed key like UserName nor prefixed like GDT., so it is not
            // carried over.
            Assert.False(settings.ValueExists("Theme"));
        }
    }
}
