/*
 * Writes Lorvitor-format signal files into a fresh temporary folder, scans them into a
 * LorvitorScanResult and opens the scan in a Workspace. The Workspace's IApplication is a
 * DispatchProxy that answers members by name. The tests check load and close events, epoch
 * arithmetic from the recording's start, per-day statistics, database locking, one-instance sheets
 * and timer playback. WriteSignal is the only way data reaches disk, and Opened bundles writing,
 * scanning and opening for single-signal tests. Answers lets a test answer any interface member
 * with a lambda.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BraneRix.DataEngine;
using BraneRix.DataEngine.SignalTyping;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.PriraRa;
using Xunit;

namespace Tests
{
    // The Workspace opens a recording written through the LorvitorFileFormat: the scan result is loaded through
    // the LoadManager, the workspace raises LoadingStarted/LoadingFinished, shows the signals, works in epochs from
    // the recording's start, and closes (Closing raised, recording gone). The application is a proxy answering the file
    // format, signal types and language (test only; ToolsTests opens workspaces with the Application).
    [Collection("PluginLoader")]
    public class WorkspaceTests
    {
        /// <summary>
        /// Session start for every signal written here, at 22:00, so expected epoch dates and the
        /// day split are derived from it.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1, 22, 0, 0);

        /// <summary>
        /// Answers three members by name. Properties arrive as their getter names (get_...), which
        /// is why the cases are spelled that way.
        /// </summary>
        public class ApplicationProxy : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                switch (method.Name)
                {
                    case "get_DefaultWritableFileFormat": return new LorvitorFileFormat();
                    case "get_SignalTypes": return new SignalTypeManager();
                    case "get_Language": return "en";
                    // Any other member gets the default of a value type, or null for a reference
                    // type.
                    default: return method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null;
                }
            }
        }

        static void WriteSignal(string dir, SignalType type, string label, double rate, double[] samples)
        {
            // Every signal from this helper is stored as Int16 with scale 0.5 and offset 1, and
            // carries the same HASH value.
            var template = new ChannelTemplate { Type = type, Label = label, SamplingRate = rate, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
            // The cast reaches CreateSession and ActiveSession, which the test needs to write
            // samples from Start.
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(Start);
            // Write reports success as a bool; asserting it here stops the test at the write
            // rather than at a later failed open.
            Assert.True(signal.ActiveSession.Write(samples));
            // The session is closed and the signal disposed before the scan reads the folder's
            // files.
            signal.ActiveSession.Close();
            signal.Dispose();
        }

        [Fact]
        public void A_recording_is_opened_into_a_workspace_its_signals_shown_and_then_closed()
        {
            // Each test gets its own GUID-named folder ("N" format: 32 hex digits, no dashes), so
            // tests never see each other's files.
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-ws-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Thorax runs at 10 Hz for 600 samples and abdomen at 4 Hz for 240 samples, so both
            // cover exactly 60 s from Start.
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 10, Enumerable.Range(0, 600).Select(i => 0.5 * i).ToArray());
            WriteSignal(dir, SignalTypes.AbdomenBeltAC, "Abdomen", 4, Enumerable.Range(0, 240).Select(i => 2.0).ToArray());
            var scan = new LorvitorScanResult();
            // Only the .bin files found in the folder are handed to the scan.
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));

            var workspace = new Workspace(true, DispatchProxy.Create<IApplication, ApplicationProxy>()) { AddToLibrary = false };
            var events = new System.Collections.Generic.List<string>();
            workspace.LoadingStarted += (s, e) => events.Add("started");
            // The finished entry carries the loaded signal count, so the final event list also
            // checks that both signals arrived.
            workspace.LoadingFinished += (s, e) => events.Add("finished:" + e.Recording.Signals.Count);
            workspace.Closing += (s, e) => events.Add("closing");
            Assert.False(workspace.IsLoaded);

            // Result blocks on the Task<bool> returned by Open.
            Assert.True(workspace.Open(scan).Result);
            Assert.True(workspace.IsLoaded);
            Assert.Equal(OpenStatus.Open, workspace.OpenStatus);
            // Labels are sorted before comparing, so the order of Signals is not part of the
            // check.
            Assert.Equal(new[] { "Abdomen", "Thorax" }, Enumerable.Range(0, workspace.Recording.Signals.Count)
                .Select(i => workspace.Recording.Signals[i].Info.Label).OrderBy(l => l));
            Assert.Equal(Start, workspace.EpochStartDate);
            // 45 s past Start in 30-second epochs: 45 / 30 = 1.5, which gives epoch 1.
            Assert.Equal(1, workspace.DateToEpoch(Start.AddSeconds(45)));
            // The date is snapped down to the start of its epoch: 45 s becomes 30 s.
            Assert.Equal(Start.AddSeconds(30), workspace.ConstraintToEpochSize(Start.AddSeconds(45)));

            Assert.True(workspace.Close().Result);
            Assert.False(workspace.IsLoaded);
            Assert.Null(workspace.Recording);
            // Started, then finished with 2 signals, then closing; the order is part of the check.
            Assert.Equal(new[] { "started", "finished:2", "closing" }, events);
        }

        [Fact]
        public void A_folder_without_signals_fails_to_open_and_leaves_the_workspace_empty()
        {
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-ws-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var scan = new LorvitorScanResult();
            // An empty file list stands for a folder with no signals.
            scan.Init(new string[0], new RecordingStorage(dir, "Data"));
            var workspace = new Workspace(true, DispatchProxy.Create<IApplication, ApplicationProxy>()) { AddToLibrary = false };
            var finished = false;
            workspace.LoadingFinished += (s, e) => finished = true;

            // A failed open returns false, leaves OpenStatus at Failed and never raises
            // LoadingFinished.
            Assert.False(workspace.Open(scan).Result);
            Assert.Equal(OpenStatus.Failed, workspace.OpenStatus);
            Assert.False(workspace.IsLoaded);
            Assert.False(finished);
        }

        // a recording over two days (noon to noon), 14 obstructive apneas in the first one, 48 in the second: an apnea index
        // (apneas an hour of the signals) per day, through each day's statistics interpreter, as the indices panel asks for it
        [Fact]
        public void Two_days_with_different_apneas_give_different_per_day_apnea_indices()
        {
            // 30 × 3600 samples at 1 Hz gives 30 h from 22:00 to 04:00 two days later.
            var workspace = Opened<ApplicationProxy>(new double[30 * 3600]);
            // The first 14 apneas fall at minutes 30, 90, … 810 (22:30 to 11:30). The 48 others
            // fall every 20 minutes from minute 840 (12:00) to 1780 (03:40).
            foreach (var minutes in Enumerable.Range(0, 14).Select(i => 30 + 60 * i).Concat(Enumerable.Range(0, 48).Select(i => 14 * 60 + 20 * i)))
                Assert.True(workspace.Recording.Scorings.Active.Add(new Marker(new Period(Start.AddMinutes(minutes), TimeSpan.FromSeconds(15)), FullTypes.Apnea.Obstructive)));
            var index = new Lorvitor.ParameterLibrary.Models.Methods.MarkerCountPerHour();
            index.Arguments.Set(new Lorvitor.ParameterLibrary.Models.MethodArgument(index.Uid, "m1", Lorvitor.ParameterLibrary.Models.MethodArgument.ArgType.Marker, "MarkerType:Apnea Obstructive"));
            // m1 names the marker type to count and p1 the period to count over.
            index.Arguments.Set(new Lorvitor.ParameterLibrary.Models.MethodArgument(index.Uid, "p1", Lorvitor.ParameterLibrary.Models.MethodArgument.ArgType.Period, "Signals"));
            IParameter ahi = new Lorvitor.ParameterLibrary.CustomWorkspaceParameter(new Lorvitor.ParameterLibrary.Models.CustomParameter(index), true);

            var days = Lorvitor.ApplicationModel.Extensions.WorkspaceExtensions.GetDays(workspace).ToArray();
            Assert.Equal(2, days.Length);
            // The first day runs 22:00 to noon, which is 14 h, and 14 apneas / 14 h = 1.0. The
            // second runs noon to 04:00, which is 16 h, and 48 / 16 = 3.0. Both are compared to 2
            // decimals.
            Assert.Equal(1.0, Convert.ToDouble(ahi.GetValue(workspace.StatsInterpreterIn(days[0]))), 2);
            Assert.Equal(3.0, Convert.ToDouble(ahi.GetValue(workspace.StatsInterpreterIn(days[1]))), 2);
            // a period method (the signals' time) reads each day's own periods
            var time = new Lorvitor.ParameterLibrary.Models.Methods.PeriodTotalDuration();
            time.Arguments.Set(new Lorvitor.ParameterLibrary.Models.MethodArgument(time.Uid, "p1", Lorvitor.ParameterLibrary.Models.MethodArgument.ArgType.Period, "Signals"));
            // The second day's Signals period totals 16 h, the same span the index divides by.
            Assert.Equal(16.0, ((TimeSpan)workspace.StatsInterpreterIn(days[1]).Interpret(time.Definition)).TotalHours, 3);
        }

        // The download dialog, its study downloaded, updates the recording's database asking for the lock: the recording
        // is locked in its own database (an update without it locks nothing)
        [Fact]
        public void Updating_the_recording_database_with_the_lock_locks_the_recording()
        {
            // Uses WorkflowStepsTests.AppProxy as the application; 600 samples at 1 Hz give 10
            // minutes.
            var workspace = Opened<WorkflowStepsTests.AppProxy>(new double[600]);

            // Without the lock flag no active lock is recorded; the call with the flag is made
            // second.
            workspace.UpdateRecordingDatabase(false);
            Assert.Null(workspace.Data.GetActiveLock());
            workspace.UpdateRecordingDatabase(true);
            Assert.NotNull(workspace.Data.GetActiveLock());
        }

        /// <summary>A workspace (over the given application) opened on a thorax belt of the samples at 1 Hz from Start.</summary>
        static Workspace Opened<TApplication>(double[] samples) where TApplication : DispatchProxy
        {
            var dir = Path.Combine(Path.GetTempPath(), "lorvitor-ws-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            WriteSignal(dir, SignalTypes.ThoraxBeltAC, "Thorax", 1, samples);
            var scan = new LorvitorScanResult();
            scan.Init(Directory.GetFiles(dir, "*.bin"), new RecordingStorage(dir, "Data"));
            var workspace = new Workspace(true, DispatchProxy.Create<IApplication, TApplication>()) { AddToLibrary = false };
            Assert.True(workspace.Open(scan).Result);
            return workspace;
        }

        /// <summary>
        /// Answer is asked first; a null answer falls back to a default value, so a lambda only
        /// needs to handle the members a test cares about.
        /// </summary>
        public class Answers : DispatchProxy
        {
            public Func<MethodInfo, object> Answer;
            protected override object Invoke(MethodInfo method, object[] args) =>
                Answer(method) ?? (method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null);

            public static T Of<T>(Func<MethodInfo, object> answer)
            {
                // The proxy is typed as T, so it is cast through object to reach the Answer field.
                var proxy = Create<T, Answers>();
                ((Answers)(object)proxy).Answer = answer;
                return proxy;
            }
        }

        [Fact]
        public void A_one_instance_sheet_is_given_back_when_added_again_and_closing_the_active_sheet_clears_it()
        {
            // No recording is opened; only the sheet collection and active-sheet logic are
            // exercised.
            var workspace = new Workspace(false, DispatchProxy.Create<IApplication, ApplicationProxy>());
            // Declared before the lambda, so each created sheet's get_Plugin can return this same
            // plugin.
            ISheetPlugin plugin = null;
            var created = 0;
            plugin = Answers.Of<ISheetPlugin>(m =>
            {
                // Counts every CreateSheet call, to prove the second add makes no new sheet.
                if (m.Name == "CreateSheet") created++;
                return m.Name == "get_ID" ? "one" :
                       m.Name == "get_InstanceCount" ? (object)InstanceCount.OnlyOne :
                       m.Name == "CreateSheet" ? Answers.Of<ISheet>(s => s.Name == "get_Plugin" ? plugin : null) : null;
            });
            var changes = 0;
            workspace.ActiveSheetChanged += (s, e) => changes++;

            var sheet = workspace.AddNewSheet(plugin, true);
            // With InstanceCount.OnlyOne, adding the same plugin again returns the existing sheet.
            Assert.Same(sheet, workspace.AddNewSheet(plugin, true));
            Assert.Equal(1, created);
            Assert.Equal(1, workspace.Sheets.Count);
            Assert.Same(sheet, workspace.ActiveSheet);
            // Only the first add changes the active sheet.
            Assert.Equal(1, changes);

            // Closing the active sheet clears ActiveSheet and raises a second change event.
            Assert.True(workspace.Sheets.Close(sheet));
            Assert.Null(workspace.ActiveSheet);
            Assert.Equal(0, workspace.Sheets.Count);
            Assert.Equal(2, changes);
        }

        // the window's timer ticks the workspace, which hands each tick to the sheets that play: an unsynched one too
        [Fact]
        public void An_unsynched_sheet_plays_on_the_windows_timer()
        {
            using (new FormsContext())
            {
                // Builds a window with a signal sheet through MainWindowCommandsTests' helper.
                var (window, sheet) = MainWindowCommandsTests.SignalSheetInWindow();
                sheet.IsTimeSynched = false;
                ((Workspace)window.Workspace).CommandManager.FindCommand(typeof(Lorvitor.Dalbevik.Commands.PlayRealTimeCommand)).Invoke().Wait();
                Assert.Equal(PlayBackMode.PlayRealTime, sheet.PlayBackMode);
                // A played time above zero shows the timer's ticks reached the unsynched sheet.
                Assert.True(MainWindowCommandsTests.Played(sheet) > TimeSpan.Zero);
                MainWindowCommandsTests.Closed(window);
            }
        }
    }
}
