using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine;
using Xunit;

namespace Tests
{
    // Dalbevik.exe's command-line handlers run as a user runs them: out/Dalbevik.exe as a process on a fresh machine (the
    // build's default settings database installed from Incoming by /upgrade, as the README's start does), on input made here.
    // Only what the handlers' own tests (DalbevikCommandLineTests, LorvitorTasksTests) don't already run through their classes.
    public class ExeHandlersTests
    {
        static readonly string OutDir = Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(ExeHandlersTests).Assembly.CodeBase).LocalPath));

        // runs the exe in the working folder; its console output (the program's paths are the README's: LOCALAPPDATA and
        // PROGRAMDATA under HOME)
        internal static string Run(string root, string work, string args, string lang = null)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "Dalbevik.exe") + "\" " + args)
            {
                WorkingDirectory = work,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["HOME"] = root;
            start.EnvironmentVariables["LOCALAPPDATA"] = start.EnvironmentVariables["PROGRAMDATA"] = Path.Combine(root, ".local", "share");
            foreach (var name in new[] { "MONO_IOMAP", "NGENCOMMONCONFIGURATIONPATH", "NGENCONFIGURATIONPATH", "NGENRECORDINGLIBRARYPATH" })
                start.EnvironmentVariables.Remove(name);
            if (lang != null)
                start.EnvironmentVariables["LANG"] = lang;
            using (var process = Process.Start(start))
            {
                var stdout = process.StandardOutput.ReadToEndAsync();
                var stderr = process.StandardError.ReadToEndAsync();
                Assert.True(process.WaitForExit(180000), "Dalbevik.exe " + args + " did not end");
                Assert.True(process.ExitCode == 0, stdout.Result + stderr.Result);
                // the console ticker's thread writes "...waiting..." and ". " each second a task runs, and may land before or after
                // another line's text: dropped
                return System.Text.RegularExpressions.Regex.Replace(stdout.Result.Replace("...waiting...", ""), @"^(\. )+|(\. )+$", "",
                    System.Text.RegularExpressions.RegexOptions.Multiline);
            }
        }

        // the installer's part: the build's databases into Incoming under the all-users settings folder, then /upgrade
        internal static void Install(string root)
        {
            var incoming = Path.Combine(root, ".local", "share") + @"\TelmeTec\Dalbevik" + "/Incoming";
            foreach (var file in Directory.GetFiles(Path.Combine(OutDir, "Incoming"), "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(incoming, file.Substring(Path.Combine(OutDir, "Incoming").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            Run(root, OutDir, "/upgrade /q");
        }

        // the event catalogue the build makes for the install (out/Incoming's database), loaded by the program's EventManager as
        // the program loads it: a copy of the installed database global, the user's database local (a new one when none is
        // given; else left the settings' and events' database for the caller to reset)
        internal static IEventManager InstalledEvents(IData user = null)
        {
            string installed = Path.GetTempFileName(), made = Path.GetTempFileName();
            File.Copy(Path.Combine(OutDir, "Incoming", "DB", "Dalbevik.en.ndb"), installed, true);
            File.Delete(made);
            var local = user ?? BraneRix.Data.Sqlite.DefaultData.Create(made);
            try
            {
                using (var global = BraneRix.Data.Sqlite.DefaultData.Create(installed))
                {
                    SettingsPropertiesManager.SetDatabases(local, global);
                    Lorvitor.DataManagementFW.EventTypes.EventManager.SetDatabases(local);
                    var events = new Lorvitor.DataManagementFW.EventTypes.EventManager();
                    events.Load();
                    return events;
                }
            }
            finally
            {
                SettingsPropertiesManager.SetDatabases(user, null);
                Lorvitor.DataManagementFW.EventTypes.EventManager.SetDatabases(user);
                if (user == null)
                    local.Dispose();
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                File.Delete(installed);
                File.Delete(made);
            }
        }

        // the install, then a recording written by the program's own writer with its scoring "night" (an S2 epoch), saved to the
        // recording's own database as the program saves it (ScoringsController); paths relative to the working folder (a Linux
        // path's leading '/' reads as a switch)
        internal static string MakeRecording(string root)
        {
            Install(root);
            var work = Path.Combine(root, "work");
            LorvitorTasksTests.WriteSignal(Directory.CreateDirectory(Path.Combine(work, "rec")).FullName, SignalTypes.ThoraxBeltAC, "Thorax", 10,
                Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
            var start = LorvitorTasksTests.Start;
            using (var data = BraneRix.Data.Sqlite.DefaultData.Create(Path.Combine(work, "rec", "ExternalData.ndb")))
            {
                var controller = new BraneRix.DataEngine.ScoringsController(new Scorings(), new BraneRix.DataEngine.Sqlite.SqliteScoringWriter(data), "rec");
                var key = new ScoringKey("tech", "manual", ScoringType.Manual, start);
                controller.New(key);
                ((IAddMarkers)controller.Scorings[key]).Add(new Marker(new Period(start, TimeSpan.FromSeconds(30)), FullTypes.Sleep.S2));
                Assert.True(controller.SaveActiveGroupAs("night"));
            }
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.CreateDirectory(Path.Combine(work, "out"));
            return work;
        }

        [Fact]
        public void Sleep_time_tool_run_by_the_exe_saves_its_epochs_to_the_recordings_scoring()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-exe-" + Guid.NewGuid().ToString("N"));
            try
            {
                var work = MakeRecording(root);
                // /exportevents night makes "night" the active scoring, which the tool then scores (no upright position: all sleep)
                Assert.DoesNotContain("Fail", Run(root, work, "/lorvitor /recording rec /exportevents night /sleeptool /output out"));
                Run(root, work, "/lorvitor /recording rec /exportevents night /output out");
                Assert.Contains("sleep-sleep", File.ReadAllLines(Path.Combine(work, "out", "night_events.csv")).Skip(1).Select(l => l.Split(',')[3]));
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void Lorvitor_tasks_run_by_the_exe_open_a_recording_with_its_scoring_and_write_its_details_signals_events_and_statistics()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-exe-" + Guid.NewGuid().ToString("N"));
            try
            {
                var work = MakeRecording(root);
                var start = LorvitorTasksTests.Start;

                var printed = Run(root, work, "/lorvitor /preferences /scan /eject /recording rec /statistics /details /exportsignals /signals " +
                    SignalTypes.ThoraxBeltAC + " /exportevents night /output out");

                Assert.Equal(new[] { "Task: Preferences", "Task: Scan for Devices", "Task: Open Recording",
                    "Task: Export Events", "Task: Export Statistics", "Task: Eject Device", "Task: Recording Details", "Task: Export Signals" },
                    printed.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Task: ")));
                Assert.DoesNotContain("Fail", printed);
                Assert.Contains("ApplicationName=Dalbevik", printed);
                var details = Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(work, "out", "details.json")));
                Assert.Equal(600, (long)details["SignalInfoList"].Single()["Sessions"].Single()["NumberOfSamples"]);
                Assert.Equal(600, File.ReadAllLines(Path.Combine(work, "out", SignalTypes.ThoraxBeltAC + ".txt")).Length);
                Assert.StartsWith(FormattableString.Invariant($"{start},{start.AddSeconds(30)},{TimeSpan.FromSeconds(30)},{FullTypes.Sleep.S2}"),
                    File.ReadAllLines(Path.Combine(work, "out", "night_events.csv"))[1]);
                Assert.StartsWith("<parameters>", System.Xml.Linq.XDocument.Load(Path.Combine(work, "out", "ReportParameters_1.xml")).Root.ToString());
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void Export_run_by_the_exe_writes_each_night_of_the_recording_through_the_EDF_export_plugin()
        {
            var root = Path.Combine(Path.GetTempPath(), "dalbevik-exe-" + Guid.NewGuid().ToString("N"));
            try
            {
                var work = MakeRecording(root);
                var printed = Run(root, work, "/lorvitor /recording rec /export out/night.edf");
                Assert.DoesNotContain("Fail", printed);
                Assert.Equal("0       ", File.ReadAllText(Path.Combine(work, "out", "night_1.edf")).Substring(0, 8));
            }
            finally
            {
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }
    }
}
