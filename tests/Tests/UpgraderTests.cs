/*
 * Drives TordaTor's database upgrade on temporary SQLite settings files. The tests cover a global
 * upgrade that installs the incoming database and merges the installed one's user data into it,
 * three single upgrade tasks created by type name, and a user upgrade run in place. Each
 * file-based test builds its databases in a fresh folder from NewDir. After the upgrade it reopens
 * them with DefaultData.Create to read what was actually written, and it deletes the folder in a
 * finally block. One test instead runs the upgrade dialog's silent mode with a callback and checks
 * the jobs it hands over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using TordaTor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test and calls Dispose after it, so the settings
    /// databases are reset after every test in this class.
    /// </summary>
    public class UpgraderTests : System.IDisposable
    {
        // the upgrade tasks hand their (deleted) databases to the settings manager, which later tests read: handed back
        public void Dispose() => Lorvitor.ComponentModel.SettingsPropertiesManager.SetDatabases(null, null);

        /// <summary>
        /// Serializes the bands with PowerbandDescription.ToXml into the string form stored under
        /// the Powerbands setting, the same form FromXml reads back in the assertions.
        /// </summary>
        static string Bands(params PowerbandDescription[] bands) => PowerbandDescription.ToXml(bands);

        /// <summary>
        /// Creates or opens the file at path, stamps it with the given version and writes two
        /// settings: the Powerbands XML under Settings/ApplicationSettings, and one SignalGroup
        /// named signalGroup whose Label is the name plus " label". The database is disposed before
        /// returning, so callers reopen it to add more.
        /// </summary>
        static void MakeSettingsDb(string path, Version version, string powerbandsXml, string signalGroup)
        {
            using (var db = DefaultData.Create(path))
            {
                db.WriteVersion(version);
                SettingsPropertiesManager.SaveDirect(db, "Settings", "ApplicationSettings", "Powerbands", powerbandsXml, false);
                SettingsPropertiesManager.SaveDirect(db, "SignalGroup", signalGroup, "Label", signalGroup + " label", false);
            }
        }

        /// <summary>
        /// Gives each test its own folder under the temp path, named with a GUID without dashes, so
        /// separate tests and runs do not share files.
        /// </summary>
        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "upg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void Global_upgrade_installs_the_incoming_database_and_carries_the_old_defaults_over()
        {
            var dir = NewDir();
            try
            {
                // installed: an older settings database (6.0) with a band and a signal group of its own
                var installed = Path.Combine(dir, "Dalbevik.en.ndb");
                // The installed side holds only Gamma at 30 to 45 and the group MyGroup; the
                // incoming side below holds the standard bands and the group EEG.
                MakeSettingsDb(installed, new Version(6, 0, 0, 0),
                    Bands(new PowerbandDescription { Name = "Gamma", LowerBounds = 30, UpperBounds = 45 }), "MyGroup");
                using (var db = DefaultData.Create(installed))
                {
                    // report fields: one of the user's own, one that is an alias (aliases are not carried over)
                    Lorvitor.LocalSettingsProviders.ParameterLocalSettingsProvider.SaveParametersToExternal(db, new[] {
                        new ParameterDescription(0, Guid.NewGuid(), "My AHI", "Respiratory", "d", "", "x"),
                        new ParameterDescription(0, Guid.NewGuid(), "Old alias", "Respiratory", "d", "AHI", "x") });
                    // Thermistor here differs only in case from the incoming THERMISTOR sensor,
                    // which the sensor assertion later relies on.
                    Lorvitor.LocalSettingsProviders.SensorsLocalSettingsProvider.SaveSensorsToExternal(db, new ISensor[] {
                        new Sensor { Name = "MyBelt", Label = "My belt" }, new Sensor { Name = "Thermistor", Label = "Old thermistor" } });
                    Lorvitor.LocalSettingsProviders.RecordingTypeLocalSettingsProvider.SaveRecordingTypesToExternal(db, new[] {
                        new RecordingType { Id = Guid.NewGuid(), Name = "Our PSG" } });
                    var rooms = new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db);
                    rooms.SaveRoom(new Room { Id = Guid.NewGuid(), Name = "Sleep lab 1" });
                    rooms.SaveRoom(new Room { Id = Guid.NewGuid(), Name = "Sleep lab 2" });
                }
                // incoming: the new version's database (7.1) with its own defaults
                var incoming = Path.Combine(dir, "Incoming", "Dalbevik.en.ndb");
                // The incoming file sits in a subfolder under the same file name as the installed
                // one, so that directory must exist before MakeSettingsDb creates the file.
                Directory.CreateDirectory(Path.GetDirectoryName(incoming));
                MakeSettingsDb(incoming, new Version(7, 1, 0, 0), Bands(PowerbandDescription.StandardBands), "EEG");
                using (var db = DefaultData.Create(incoming))
                {
                    Lorvitor.LocalSettingsProviders.SensorsLocalSettingsProvider.SaveSensorsToExternal(db, new ISensor[] {
                        new Sensor { Name = "THERMISTOR", Label = "Thermistor" } });
                }

                var progress = new List<int>();
                var backup = Path.Combine(dir, "backup");
                // The progress callback collects every reported value and the second constructor
                // argument is left null; the backup folder receives the installed file as it was
                // before the upgrade.
                var ok = new DatabaseUpgrader(progress.Add, null).UpgradeGlobal(installed, incoming, backup);

                Assert.True(ok);
                Assert.Equal(100, progress.Last());
                using (var db = DefaultData.Create(installed))
                {
                    // The installed file now carries the incoming version, 7.1, instead of its own
                    // 6.0.
                    Assert.Equal(new Version(7, 1, 0, 0), db.Version());
                    var props = SettingsPropertiesManager.LoadFromExternal(db, "Settings", string.Empty);
                    props.Name = "ApplicationSettings";
                    var bands = PowerbandDescription.FromXml(props.GetStringValue("Powerbands", "")).Select(b => b.Name).ToArray();
                    // All six names are compared in order, so both the merge of the old Gamma with
                    // the standard bands and the resulting order are checked; Gamma appears only
                    // once.
                    Assert.Equal(new[] { "Delta", "Theta", "Alpha", "Sigma", "Beta", "Gamma" }, bands);
                    var groups = SettingsPropertiesManager.LoadFromExternal(db, "SignalGroup", string.Empty).GetNames();
                    Assert.Contains("EEG", groups);
                    // Groups from both sides survive: EEG from the incoming defaults and MyGroup
                    // from the installed database.
                    Assert.Contains("MyGroup", groups);
                    var fields = Lorvitor.LocalSettingsProviders.ParameterLocalSettingsProvider.GetParametersFromExternal(db).Select(p => p.Name);
                    // Only the user's own field remains; the field saved as Old alias is left out.
                    Assert.Equal(new[] { "My AHI" }, fields);
                    // a sensor the new defaults have (any case) keeps the new one
                    var sensors = Lorvitor.LocalSettingsProviders.SensorsLocalSettingsProvider.GetSensorsFromExternal(db).Select(x => x.Name).OrderBy(x => x, StringComparer.Ordinal);
                    Assert.Equal(new[] { "MyBelt", "THERMISTOR" }, sensors);
                    // Both rooms carry over; the names are sorted before comparing, so storage
                    // order does not matter.
                    Assert.Equal(new[] { "Sleep lab 1", "Sleep lab 2" },
                        new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db).GetRooms().Select(r => r.Name).OrderBy(n => n));
                    Assert.Contains("Our PSG", Lorvitor.LocalSettingsProviders.RecordingTypeLocalSettingsProvider.GetRecordingTypesFromExternal(db).Select(r => r.Name));
                }
                // The backup holds the pre-upgrade file under its original name, still at version
                // 6.0.
                using (var old = DefaultData.Create(Path.Combine(backup, "Dalbevik.en.ndb")))
                {
                    Assert.Equal(new Version(6, 0, 0, 0), old.Version());
                }
            }
            finally
            {
                // Cleanup swallows only IOException, so a file still in use does not fail the
                // test; other exceptions still propagate.
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void Silent_upgrade_dialog_hands_the_jobs_in_order_with_their_kind_and_progress()
        {
            // The jobs come from one user database, one global database with an incoming file, and
            // one report folder added to the remote list; the callback passed below stands in for
            // the upgrade process.
            var info = new Lorvitor.Upgrader.UpgradeInfo();
            info.LocalUserDatabases.Add(new Lorvitor.Upgrader.DatabaseUpgradeInfo("en", "user.ndb", false, true));
            info.LocalGlobalDatabases.Add(new Lorvitor.Upgrader.DatabaseUpgradeInfo("en", "global.ndb", false, true, "incoming.ndb"));
            info.RemoteReportFolders.Add(new Lorvitor.Upgrader.ReportUpgradeInfo("Reports-en", "Incoming/Reports-en", true));
            var seen = new List<string>();
            using (var dialog = new Lorvitor.Upgrader.UI.UpgradeDialog(info, (jobs, message) =>
            {
                foreach (var job in jobs)
                {
                    // Each job is labelled by kind, tested in the order user, global, report. The
                    // label then adds the database name, or the report folder when that name is
                    // null, and a remote suffix when IsRemote is set.
                    seen.Add((job.IsUserDatabase ? "user " : job.IsGlobalDatabase ? "global " : job.IsReportJob ? "report " : "? ") + (job.DataBaseToUpgrade ?? job.ReportFolder) + (job.IsRemote ? " remote" : ""));
                    // Every job is reported complete and the callback returns true; with that,
                    // SilentUpgrade is expected to return DialogResult.OK.
                    job.SetProgress(100);
                }
                return true;
            }, "backup"))
            {
                Assert.Equal(System.Windows.Forms.DialogResult.OK, dialog.SilentUpgrade());
            }
            // The order user, global, report is part of the check, and only the report job counts
            // as remote.
            Assert.Equal(new[] { "user user.ndb", "global global.ndb", "report Reports-en remote" }, seen);
        }

        [Fact]
        public void Powerbands_task_keeps_the_new_band_over_an_old_band_of_the_same_name()
        {
            var dir = NewDir();
            try
            {
                var oldPath = Path.Combine(dir, "old.ndb");
                var newPath = Path.Combine(dir, "new.ndb");
                MakeSettingsDb(oldPath, new Version(6, 0), Bands(new PowerbandDescription { Name = "delta", LowerBounds = 1, UpperBounds = 3 }), "A");
                MakeSettingsDb(newPath, new Version(7, 0), Bands(PowerbandDescription.Delta), "B");

                // The task class is looked up by name in the assembly that holds DatabaseUpgrader
                // and built with nonPublic true, so a non-public constructor is accepted; a
                // misspelled name makes GetType return null and CreateInstance throw.
                var task = (TordaTor.UpgradeTasks.UpgradeTask)Activator.CreateInstance(
                    typeof(DatabaseUpgrader).Assembly.GetType("TordaTor.UpgradeTasks.DefaultPowerbandsUpgradeTask"), true);
                using (var oldDb = DefaultData.Create(oldPath))
                using (var newDb = DefaultData.Create(newPath))
                {
                    Assert.True(task.PerformUpgrade(oldDb, newDb), task.Error?.ToString());
                    var props = SettingsPropertiesManager.GetImportableItems(newDb, "Settings", string.Empty);
                    props.Name = "ApplicationSettings";
                    // Single proves that the old lowercase delta did not add a second band beside
                    // the new Delta.
                    var band = PowerbandDescription.FromXml(props.GetStringValue("Powerbands", "")).Single();
                    Assert.Equal("Delta", band.Name);
                    // 0.5 is the new Delta's lower bound as the test expects it; the old band had
                    // 1, so the new band's values win.
                    Assert.Equal(0.5, band.LowerBounds);
                }
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }
        [Fact]
        public void Layouts_task_adds_the_old_layouts_with_their_sheets_but_not_one_whose_id_or_label_the_new_defaults_have()
        {
            var dir = NewDir();
            try
            {
                var oldPath = Path.Combine(dir, "old.ndb");
                var newPath = Path.Combine(dir, "new.ndb");
                // psg is shared, so the old layout Old PSG and the new default PSG have the same
                // id, while the old layout labelled psg differs from PSG only in case.
                var psg = Guid.NewGuid();
                using (var oldDb = DefaultData.Create(oldPath))
                {
                    Lorvitor.LocalSettingsProviders.WorkspaceLayoutLocalSettingsProvider.SavePerspectivesToExternal(oldDb, new[] {
                        new Lorvitor.LocalSettingsProviders.WorkspacePerspectiveDTO(new WorkspacePerspective(Guid.NewGuid(), "My layout")) { SheetsBlob = new byte[] { 1, 2, 3 } },
                        new Lorvitor.LocalSettingsProviders.WorkspacePerspectiveDTO(new WorkspacePerspective(Guid.NewGuid(), "psg")) { SheetsBlob = new byte[] { 9 } },
                        new Lorvitor.LocalSettingsProviders.WorkspacePerspectiveDTO(new WorkspacePerspective(psg, "Old PSG")) { SheetsBlob = new byte[] { 9 } } });
                }
                using (var newDb = DefaultData.Create(newPath))
                {
                    Lorvitor.LocalSettingsProviders.WorkspaceLayoutLocalSettingsProvider.SavePerspectivesToExternal(newDb, new[] {
                        new Lorvitor.LocalSettingsProviders.WorkspacePerspectiveDTO(new WorkspacePerspective(psg, "PSG")) { SheetsBlob = new byte[] { 7 } } });
                }

                var task = (TordaTor.UpgradeTasks.UpgradeTask)Activator.CreateInstance(
                    typeof(DatabaseUpgrader).Assembly.GetType("TordaTor.UpgradeTasks.DefaultWorkspaceAndSheetLayoutsUpgradeTask"), true);
                using (var oldDb = DefaultData.Create(oldPath))
                using (var newDb = DefaultData.Create(newPath))
                {
                    Assert.True(task.PerformUpgrade(oldDb, newDb), task.Error?.ToString());
                }
                // Reopening after the task's databases are disposed reads what reached the file
                // rather than anything the open instances held.
                using (var newDb = DefaultData.Create(newPath))
                {
                    var layouts = Lorvitor.LocalSettingsProviders.WorkspaceLayoutLocalSettingsProvider.GetPerspectivesFromExternal(newDb)
                        .OrderBy(l => l.Perspective.Label, StringComparer.Ordinal).ToList();
                    // Of the three old layouts only My layout is added: psg is dropped for its
                    // label, which matches PSG regardless of case, and Old PSG for its id.
                    Assert.Equal(new[] { "My layout", "PSG" }, layouts.Select(l => l.Perspective.Label));
                    Assert.Equal(new byte[] { 1, 2, 3 }, layouts[0].SheetsBlob);
                    // The new PSG keeps its own blob {7}, not the old layouts' {9}, and My layout
                    // brings its sheets blob {1,2,3} with it.
                    Assert.Equal(new byte[] { 7 }, layouts[1].SheetsBlob);
                }
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

            [Fact]
        public void User_upgrade_runs_on_the_database_in_place_drops_FingerLink_devices_and_writes_the_new_version()
        {
            var dir = NewDir();
            try
            {
                var userDb = Path.Combine(dir, "Dalbevik.en.ndb");
                var fingerLink = Guid.NewGuid();
                var room = Guid.NewGuid();
                using (var db = DefaultData.Create(userDb))
                {
                    db.WriteVersion(new Version(6, 0, 0, 0));
                    var rooms = new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db);
                    rooms.SaveRoom(new Room { Id = room, Name = "Lab" });
                    // The device is identified by its Id string; the room is connected only to
                    // this device, so no connection should remain after the upgrade.
                    rooms.SaveDevice(new DeviceInformation { Guid = fingerLink, Id = "TelmeTec.FingerLinkDevice", Name = "FL", Serial = "1" });
                    rooms.SaveDevice(new DeviceInformation { Guid = Guid.NewGuid(), Id = "Other.Device", Name = "Amp", Serial = "2" });
                    rooms.SaveRoomDeviceConnection(new RoomDeviceConnection { RoomGuid = room, DeviceGuid = fingerLink });
                }

                // The database is upgraded at its own path with no progress callback, and the
                // version written afterwards is the one passed here, 7.1.
                var ok = new DatabaseUpgrader(null, null).UpgradeUser(userDb, Path.Combine(dir, "backup"), new Version(7, 1, 0, 0));

                Assert.True(ok);
                using (var db = DefaultData.Create(userDb))
                {
                    Assert.Equal(new Version(7, 1, 0, 0), db.Version());
                    var rooms = new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db);
                    Assert.Equal(new[] { "Amp" }, rooms.GetDevices().Select(d => d.Name));
                    Assert.Empty(rooms.GetRoomDeviceConnections());
                    Assert.Equal(new[] { "Lab" }, rooms.GetRooms().Select(r => r.Name));
                }
            }
            finally
            {
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }
    }
}
