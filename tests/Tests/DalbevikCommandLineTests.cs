using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using BraneRix.Data.Sqlite;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Xunit;

namespace Tests
{
    // Dalbevik.exe's command-line handlers (130). /upgrade runs in the real exe as a process: Program.Main runs the
    // Immediate handlers before the UI start (which stops at InitializeData under Mono) and ends when one handled the line.
    public class DalbevikCommandLineTests
    {
        // out/tests/Tests.dll (its CodeBase: xunit runs a shadow copy) -> out/
        static readonly string OutDir = Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(DalbevikCommandLineTests).Assembly.CodeBase).LocalPath));

        static void MakeSettingsDb(string path, Version version, string powerbandsXml, string signalGroup)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var db = DefaultData.Create(path))
            {
                db.WriteVersion(version);
                SettingsPropertiesManager.SaveDirect(db, "Settings", "ApplicationSettings", "Powerbands", powerbandsXml, false);
                SettingsPropertiesManager.SaveDirect(db, "SignalGroup", signalGroup, "Label", signalGroup + " label", false);
            }
        }

        static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        [Fact]
        public void Upgrade_switch_run_by_the_exe_upgrades_the_older_settings_databases_and_reports_from_Incoming()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-upgrade-" + Guid.NewGuid().ToString("N"));
            // PathInfo: all-users settings at %PROGRAMDATA%\TelmeTec\Dalbevik, user settings at %LOCALAPPDATA%\Lorvitor Medical\Dalbevik.
            // Without MONO_IOMAP these are folders with backslashes in their names, for Mono and the native SQLite alike (with
            // MONO_IOMAP Mono maps them, but SQLite is handed the unmapped name and can't open the database).
            var programData = Path.Combine(root, "pd");
            var localAppData = Path.Combine(root, "lad");
            var home = Path.Combine(root, "home");
            var global = programData + @"\TelmeTec\Dalbevik";
            var user = localAppData + @"\Lorvitor Medical\Dalbevik";
            var incoming = Path.Combine(global, "Incoming");
            try
            {
                // installed, older layout (6.0): a band and a signal group of the user's own; a FingerLink device in the user database
                MakeSettingsDb(Path.Combine(global, "Dalbevik.en.ndb"), new Version(6, 0, 0, 0),
                    PowerbandDescription.ToXml(new[] { new PowerbandDescription { Name = "Gamma", LowerBounds = 30, UpperBounds = 45 } }), "MyGroup");
                var userDb = Path.Combine(user, "Dalbevik.en.ndb");
                Directory.CreateDirectory(user);
                using (var db = DefaultData.Create(userDb))
                {
                    db.WriteVersion(new Version(6, 0, 0, 0));
                    var rooms = new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db);
                    rooms.SaveDevice(new DeviceInformation { Guid = Guid.NewGuid(), Id = "TelmeTec.FingerLinkDevice", Name = "FL", Serial = "1" });
                    rooms.SaveDevice(new DeviceInformation { Guid = Guid.NewGuid(), Id = "Other.Device", Name = "Amp", Serial = "2" });
                }
                Write(Path.Combine(global, "Reports-en", "PSG.docx"), "old PSG");
                Write(Path.Combine(global, "Reports-en", "My report.docx"), "mine");
                // the new version's files (7.1) in Incoming
                MakeSettingsDb(Path.Combine(incoming, "DB", "Dalbevik.en.ndb"), new Version(7, 1, 0, 0),
                    PowerbandDescription.ToXml(PowerbandDescription.StandardBands), "EEG");
                Write(Path.Combine(incoming, "Reports-en", "PSG.docx"), "new PSG");
                Directory.CreateDirectory(home);
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();

                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "Dalbevik.exe") + "\" /upgrade /q")
                {
                    WorkingDirectory = OutDir,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                start.EnvironmentVariables["PROGRAMDATA"] = programData;
                start.EnvironmentVariables["LOCALAPPDATA"] = localAppData;
                start.EnvironmentVariables["HOME"] = home;
                foreach (var name in new[] { "MONO_IOMAP", "NGENCOMMONCONFIGURATIONPATH", "NGENCONFIGURATIONPATH", "NGENRECORDINGLIBRARYPATH" })
                    start.EnvironmentVariables.Remove(name);
                string output;
                using (var process = Process.Start(start))
                {
                    var stdout = process.StandardOutput.ReadToEndAsync();
                    var stderr = process.StandardError.ReadToEndAsync();
                    Assert.True(process.WaitForExit(120000), "Dalbevik.exe /upgrade did not end");
                    var log = Path.Combine(localAppData, "Lorvitor", "Dalbevik", "Logs", "Dalbevik.log");
                    output = stdout.Result + stderr.Result + (File.Exists(log) ? File.ReadAllText(log) : "");
                    Assert.True(process.ExitCode == 0, output);
                }

                using (var db = DefaultData.Create(Path.Combine(global, "Dalbevik.en.ndb")))
                {
                    Assert.Equal(new Version(7, 1, 0, 0), db.Version());
                    var props = SettingsPropertiesManager.LoadFromExternal(db, "Settings", string.Empty);
                    props.Name = "ApplicationSettings";
                    Assert.Equal(new[] { "Delta", "Theta", "Alpha", "Sigma", "Beta", "Gamma" },
                        PowerbandDescription.FromXml(props.GetStringValue("Powerbands", "")).Select(b => b.Name));
                    var groups = SettingsPropertiesManager.LoadFromExternal(db, "SignalGroup", string.Empty).GetNames();
                    Assert.Contains("EEG", groups);
                    Assert.Contains("MyGroup", groups);
                }
                using (var db = DefaultData.Create(userDb))
                {
                    Assert.Equal(new Version(7, 1, 0, 0), db.Version());
                    Assert.Equal(new[] { "Amp" }, new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db).GetDevices().Select(d => d.Name));
                }
                Assert.Equal("new PSG", File.ReadAllText(Path.Combine(global, "Reports-en", "PSG.docx")));
                Assert.Equal("mine", File.ReadAllText(Path.Combine(global, "Reports-en", "My report.docx")));
                Assert.False(Directory.Exists(incoming), output);
                // the old global database is kept in the run's backup folder under the user's documents
                var backup = Directory.GetFiles(Path.Combine(home, "DalbevikUpgrade"), "Dalbevik.en.ndb", SearchOption.AllDirectories)
                    .Single(f => f.Contains(Path.Combine("DB", "global", "local")));
                using (var db = DefaultData.Create(backup))
                {
                    Assert.Equal(new Version(6, 0, 0, 0), db.Version());
                }
            }
            finally
            {
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }
    }
}
