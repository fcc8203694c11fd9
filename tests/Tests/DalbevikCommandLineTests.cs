/*
 * Tests the program's command-line handlers in two ways. Most handlers are created directly or by
 * reflection, checked with CanHandle and run through Activate. A transparent proxy stands in for
 * the application or its settings and records every member call made on it. The upgrade and
 * /lorvitor switches instead run the built executable under mono as a child process, with its data
 * folders redirected through environment variables. Process-wide settings and the current
 * directory are saved before a change and restored in finally, and the temporary folders are
 * deleted afterwards, ignoring IO errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Security.Principal;
using BraneRix.Data.Sqlite;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Xunit;

namespace Tests
{
    // Dalbevik.exe's command-line handlers. /upgrade runs in the real exe as a process: Program.Main runs the
    // Immediate handlers before the UI start and ends when one handled the line.
    // The others are made and called as Program.TestAndExecuteCommandline does (CanHandle, then Activate with the
    // application); they get one that records what they call (the start itself stops at the licence check).
    // The cloud links set the process-wide Constants.Settings.CloudMode for their span; under it LoadManager drops a
    // recording's non-video signals, so no other test may open a recording meanwhile: this class runs alone.
    [CollectionDefinition("Cloud mode", DisableParallelization = true)] public class CloudModeCollection { }
    [Collection("Cloud mode")]
    public class DalbevikCommandLineTests
    {
        /// <summary>
        /// Creates a handler from its nested type name in the exe's assembly, found through one of
        /// that assembly's public types. The lookup throws on a wrong name, and the final true
        /// allows a non-public constructor.
        /// </summary>
        static ICommandLineHandler Handler(string name) => (ICommandLineHandler)Activator.CreateInstance(
            typeof(Lorvitor.Dalbevik.ApplicationUpgradeManager).Assembly.GetType("Lorvitor.Dalbevik.CommandLineHandlers." + name, true), true);

        // Records every call ("Name(arg,...)") and answers from the given values (else null).
        class Recording<T> : RealProxy
        {
            /// <summary>
            /// One string per call, in call order.
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            // each call's arguments, beside Calls
            public readonly List<object[]> Args = new List<object[]>();
            /// <summary>
            /// Answers are keyed by member name as the proxy sees it, so reading a property is
            /// keyed get_Name.
            /// </summary>
            readonly Dictionary<string, object> _answers;
            /// <summary>
            /// RealProxy needs T to be an interface or a MarshalByRefObject type to build the
            /// transparent proxy; every use here passes an interface.
            /// </summary>
            Recording(Dictionary<string, object> answers) : base(typeof(T)) { _answers = answers; }
            /// <summary>
            /// The out list is the proxy's own Calls list, so calls made through the returned proxy
            /// later still show up in it.
            /// </summary>
            public static T Make(out List<string> calls, Dictionary<string, object> answers = null)
            {
                var proxy = new Recording<T>(answers ?? new Dictionary<string, object>());
                calls = proxy.Calls;
                return (T)proxy.GetTransparentProxy();
            }
            /// <summary>
            /// This variant also hands out the argument arrays. Calls and Args grow together, one
            /// entry per call, so an index found in one locates the matching arguments in the
            /// other.
            /// </summary>
            public static T Make(out List<string> calls, out List<object[]> args)
            {
                var proxy = new Recording<T>(new Dictionary<string, object>());
                (calls, args) = (proxy.Calls, proxy.Args);
                return (T)proxy.GetTransparentProxy();
            }
            /// <summary>
            /// Runs for every member call on the transparent proxy, including property getters and
            /// setters, which arrive as get_X and set_X.
            /// </summary>
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Args.Add(call.InArgs);
                // Arguments go through string.Join, so a bool appears as True and an object as its
                // ToString text; the tests compare these strings exactly.
                Calls.Add(call.MethodName + "(" + string.Join(",", call.InArgs) + ")");
                // A member without an answer returns null, because result stays at its default.
                _answers.TryGetValue(call.MethodName, out var result);
                // No out arguments are returned; the call's logical context is passed back with
                // the result.
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// A unique folder under the temporary path for one test; each caller deletes it in
        /// finally.
        /// </summary>
        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "dalbevik-cmd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The admin switch runs before the application exists. It matches /admin in any case, but
        /// only as the whole word, and it needs no application to activate.
        /// </summary>
        [Fact]
        public void Admin_switch_sets_AdminMode_to_whether_the_user_is_in_the_Administrators_role()
        {
            var handler = Handler("AdminModeCommandLineHandler.AdminModeCommandLineHandler");
            // The expected value comes from the current Windows principal. AdminMode is first set
            // to the opposite, so the final check proves the handler wrote it.
            var isAdmin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            var saved = Lorvitor.ComponentModel.Constants.Settings.AdminMode;
            try
            {
                Assert.Equal(CommandlineActivation.BeforeApplication, handler.Activation);
                Assert.True(handler.CanHandle(new[] { "/ADMIN" }));
                Assert.False(handler.CanHandle(new[] { "/administrator" }));
                Assert.False(handler.CanHandle(new string[0]));

                Lorvitor.ComponentModel.Constants.Settings.AdminMode = !isAdmin;
                // Activate returns a task; its result reports whether activation succeeded.
                Assert.True(handler.Activate(null, null, "/admin").Result.Valid);
                Assert.Equal(isAdmin, Lorvitor.ComponentModel.Constants.Settings.AdminMode);
            }
            finally { Lorvitor.ComponentModel.Constants.Settings.AdminMode = saved; }
        }

        /// <summary>
        /// The configure switch reads a JSON file and stores a console recording configuration. A
        /// height given in inches and a missing file are both refused, and neither may store
        /// anything.
        /// </summary>
        [Fact]
        public void Configure_switch_reads_the_recording_and_patient_from_a_json_file_and_refuses_a_wrong_unit()
        {
            var handler = new Lorvitor.Dalbevik.CommandLineHandlers.ConfigurePatientInfoCommandLineHandler.ConfigureRecordingCommandLineHandler();
            var dir = NewDir();
            var saved = Lorvitor.ComponentModel.Constants.Settings.ConsoleRecordingConfiguration;
            try
            {
                // Builds the file text with only the height unit varying. Height is 172 and weight
                // 61.5 kg, and the date of birth uses a compact date-time form.
                string Json(string heightUnit) => "{ \"Dalbevik\": { \"Configuration\": { \"RecordingID\": \"REC-17\" }, " +
                    "\"Patient\": { \"ID\": \"P-4\", \"Name\": \"Anna B. Berg\", \"DOB\": \"19800131T000000\", \"Gender\": \"female\", " +
                    "\"Height\": { \"_unit\": \"" + heightUnit + "\", \"__text\": 172 }, \"Weight\": { \"_unit\": \"kg\", \"__text\": 61.5 } }, " +
                    "\"StudyTypes\": [ \"PSG\", \"HST\" ] } }";
                var good = Path.Combine(dir, "good.json");
                var bad = Path.Combine(dir, "bad.json");
                File.WriteAllText(good, Json("cm"));
                File.WriteAllText(bad, Json("in"));
                // Cleared so the null check further down proves that the refused activations
                // stored nothing.
                Lorvitor.ComponentModel.Constants.Settings.ConsoleRecordingConfiguration = null;

                Assert.Equal(CommandlineActivation.Application, handler.Activation);
                Assert.True(handler.CanHandle(new[] { "/Configure", good }));
                // A refusal comes back as an invalid result carrying a message, not as an
                // exception.
                var refused = handler.Activate(null, null, "/configure", bad).Result;
                Assert.False(refused.Valid);
                Assert.Contains("Height must be given in cm", refused.ErrorMessage);
                // A path to a file that doesn't exist is refused as well.
                Assert.False(handler.Activate(null, null, "/configure", Path.Combine(dir, "none.json")).Result.Valid);
                Assert.False(handler.ContinueOnFailedActivation);
                Assert.Null(Lorvitor.ComponentModel.Constants.Settings.ConsoleRecordingConfiguration);

                // The accepted file's path, recording id and study types are kept, with the study
                // types in their given order.
                var accepted = handler.Activate(null, null, "/configure", good).Result;
                Assert.True(accepted.Valid, accepted.ErrorMessage);
                var configuration = Lorvitor.ComponentModel.Constants.Settings.ConsoleRecordingConfiguration;
                Assert.Equal(good, configuration.SourceFile);
                Assert.Equal("REC-17", configuration.RecordingId);
                Assert.Equal(new[] { "PSG", "HST" }, configuration.StudyTypes);
                var subject = configuration.SubjectInfo;
                Assert.Equal("P-4", subject.ID);
                // Of the three-word name, the first word becomes the first name and the last word
                // the last name.
                Assert.Equal(("Anna", "Berg"), (subject.FirstName, subject.LastName));
                Assert.Equal(GenderType.Female, subject.Gender);
                Assert.Equal(new DateTime(1980, 1, 31), subject.DateOfBirth);
                // 172 cm is stored as 1.72, that is in metres, and the weight stays in kilograms;
                // both are compared to six decimal places.
                Assert.Equal(1.72, subject.Height, 6);
                Assert.Equal(61.5, subject.Weight, 6);

                // the unit in capitals, which the check accepts, is converted too
                File.WriteAllText(good, Json("CM"));
                Assert.True(handler.Activate(null, null, "/configure", good).Result.Valid);
                Assert.Equal(1.72, Lorvitor.ComponentModel.Constants.Settings.ConsoleRecordingConfiguration.SubjectInfo.Height, 6);
            }
            finally
            {
                Lorvitor.ComponentModel.Constants.Settings.ConsoleRecordingConfiguration = saved;
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// The GDT switch sets one boolean in the application settings. The settings proxy is
        /// handed out whenever the application proxy's Settings property is read.
        /// </summary>
        [Fact]
        public void Gdt_switch_sets_the_GDT_Switch_setting_of_the_application()
        {
            var handler = Handler("GDTCommandLineHandler.GDTCommandLineHandler");
            var settings = Recording<IAppSettings>.Make(out var settingsCalls);
            // The application's own calls are discarded; only the calls on the settings proxy are
            // checked.
            var application = Recording<IApplication>.Make(out _, new Dictionary<string, object> { ["get_Settings"] = settings });

            Assert.Equal(CommandlineActivation.Application, handler.Activation);
            Assert.True(handler.CanHandle(new[] { "/GDT" }));
            Assert.False(handler.CanHandle(new[] { "/gdtx" }));
            // without an application (the Immediate stage) it does nothing
            Assert.True(handler.Activate(null, null, "/gdt").Result.Valid);
            Assert.True(handler.Activate(application, null, "/gdt").Result.Valid);

            // Exactly one call is expected. The activation without an application made none, and
            // this one wrote GDT.Switch as true.
            Assert.Equal(new[] { "SetBoolValue(GDT.Switch,True)" }, settingsCalls);
        }

        [Fact]
        public void A_bare_path_argument_opens_its_recording_folder_rejoining_a_path_split_at_spaces()
        {
            // The handler's type name is spelled as it is in the exe's assembly, so the lookup
            // must use that spelling.
            var handler = Handler("FileOpenCommandlLineHandler.FileOpenCommandLineHandler");
            var dir = NewDir();
            var cwd = Environment.CurrentDirectory;
            try
            {
                var folder = Path.Combine(dir, "Night 1");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "night.edf"), "");
                // The application proxy records the Open call that the handler makes.
                var application = Recording<IApplication>.Make(out var calls);
                // the shell split "Night 1/night.edf" at its space; the path is relative, as a Unix absolute path starts with
                // "/" and the handler leaves those to the switches' handlers
                var args = new[] { "Night", "1" + Path.DirectorySeparatorChar + "night.edf" };
                // The relative path resolves against the current directory, which is process-wide
                // and is restored in finally.
                Environment.CurrentDirectory = dir;

                Assert.Equal(CommandlineActivation.Application, handler.Activation);
                // Joined with a space, the two arguments name an existing file, so the handler
                // takes them.
                Assert.True(handler.CanHandle(args));
                Assert.False(handler.CanHandle(new[] { "/gdt" }));
                // A link-style argument is not taken.
                Assert.False(handler.CanHandle(new[] { "dalbevik:open" }));
                // Joined, these give a path that doesn't exist, so they are not taken.
                Assert.False(handler.CanHandle(new[] { "Night", "2" }));
                Assert.True(handler.Activate(application, null, args).Result.Valid);

                // The handler opens the file's folder, not the file; the recorded argument is the
                // folder's relative path.
                Assert.Equal(new[] { "Open(Night 1)" }, calls);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                try { Directory.Delete(dir, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// An online link carries a server host and query values. Without a recordingid it is
        /// refused. With one, the handler switches to online cloud mode and sets up the
        /// application, and the adapter it hands over later reports a null configuration when the
        /// server can't be reached.
        /// </summary>
        [Fact]
        public void Online_link_is_parsed_into_its_server_and_recording_and_with_no_server_reachable_no_configuration_arrives()
        {
            var handler = new Lorvitor.Dalbevik.CommandLineHandlers.OnlineRecordingCommandLineHandler.OnlineRecordingCommandLineHandler();
            // A new recording id on each run, so nothing left from an earlier run can match it.
            var recordingId = "rec-" + Guid.NewGuid().ToString("N");
            var link = "dalbevik://localhost/online?recordingid=" + recordingId + "&tenantId=t1";
            // CloudMode and the default start sheet are process-wide; they are saved here and put
            // back in finally.
            var (savedMode, savedSheet) = (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet);
            try
            {
                Assert.True(handler.CanHandle(new[] { "/online", link }));
                Assert.False(handler.CanHandle(new[] { "/online" }));
                // no recording id
                Assert.False(handler.Activate(null, null, "/online", "dalbevik://localhost/online?tenantId=t1").Result.Valid);

                // the program's start makes it; the handler keeps its upload history there
                Directory.CreateDirectory(ComponentModelUtilities.LocalApplicationPath);
                // This Make variant also keeps each call's arguments, which are needed to pull out
                // the adapter.
                var application = Recording<IApplication>.Make(out var calls, out var args);
                Assert.True(handler.Activate(application, null, "/online", link).Result.Valid);
                Assert.Equal(Lorvitor.ComponentModel.Mode.CloudMode.OnlineMode, Lorvitor.ComponentModel.Constants.Settings.CloudMode);
                // no local copy of the recording: no scan is pending and the online start page is shown
                Assert.Equal("BraneRix.OnlineStartPage", Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet);
                // The recorded calls are only checked for presence, not for order.
                Assert.Contains("SetPending()", calls);
                Assert.Contains("set_ExitOnRecordingClose(True)", calls);

                // the adapter handed to the application asks the server (localhost, none running) and reports that nothing came
                var adapter = (IOnlineRecordingAdapter)args[calls.FindIndex(c => c.StartsWith("set_OnlineRecordingAdapter"))][0];
                // The event fires with null data when nothing came back; any data that isn't null
                // is ignored here.
                var failed = new System.Threading.ManualResetEventSlim();
                adapter.ConfigurationInfoChanged += (_, data) => { if (data == null) failed.Set(); };
                // The failed request gets fifteen seconds; if it never brings null, the test
                // fails.
                Assert.True(failed.Wait(TimeSpan.FromSeconds(15)));
                // After the failure the adapter holds no configuration.
                Assert.Null(adapter.ConfigData);
            }
            finally { (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet) = (savedMode, savedSheet); }
        }

        /// <summary>
        /// A settings link needs an organizationid. With one, the handler puts the program into
        /// cloud settings mode before it signs in. Here the sign-in fails because no server is
        /// running, and the connection objects it handed to the application report the failure.
        /// </summary>
        [Fact]
        public void Settings_link_puts_the_program_in_cloud_settings_mode_and_with_no_server_reachable_reports_the_settings_unread()
        {
            var handler = new Lorvitor.Dalbevik.CommandLineHandlers.CloudSettingsCommandLineHandler();
            var link = "dalbevik://localhost/settings?organizationid=org-1&tenantId=t1";
            var (savedMode, savedSheet) = (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet);
            try
            {
                // The switch matches in capitals. The link must use the program's own scheme, and
                // the switch with no link is not taken.
                Assert.True(handler.CanHandle(new[] { "/SETTINGS", link }));
                Assert.False(handler.CanHandle(new[] { "/settings", "http://localhost/settings" }));
                Assert.False(handler.CanHandle(new[] { "/settings" }));
                // no organization
                Assert.False(handler.Activate(null, null, "/settings", "dalbevik://localhost/settings?tenantId=t1").Result.Valid);

                // Records calls and their arguments, so the settings provider and the observable
                // connection given to the application can be taken out.
                var application = Recording<IApplication>.Make(out var calls, out var args);
                // the sign-in's token service (on the server) can't be reached
                var signIn = Assert.Throws<AggregateException>(() => handler.Activate(application, null, "/settings", link).Result);
                // Activate's task faults, so reading Result throws AggregateException; its inner
                // exception is the gRPC Unavailable error.
                Assert.Equal(Grpc.Core.StatusCode.Unavailable, Assert.IsType<Grpc.Core.RpcException>(signIn.InnerException).StatusCode);
                // The mode and the start sheet are already set even though the sign-in failed.
                Assert.Equal(Lorvitor.ComponentModel.Mode.CloudMode.Settings, Lorvitor.ComponentModel.Constants.Settings.CloudMode);
                Assert.Equal("BraneRix.OnlineSettingsStartPage", Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet);

                // the connection the application is given asks the server (localhost, none running): no recording types, a warning, the connection lost
                var settings = (ICloudSettingsProvider)args[calls.FindIndex(c => c.StartsWith("SetCloudConnection"))][0];
                // Found, like the provider, through the first recorded call whose name starts with
                // the member's name.
                var observed = (Lorvitor.ComponentModel.Cloud.IObservableConnection)args[calls.FindIndex(c => c.StartsWith("SetObservable"))][0];
                var reports = new List<string>();
                // Both handlers are attached before any request, so everything the first request
                // reports is captured in order.
                observed.CloudInformationUpdate += (_, info) => reports.Add(info.Text);
                observed.ConnectionStatusChanged += (_, e) => reports.Add(e.Status.ToString());
                // With the server unreachable, the provider returns an empty list instead of
                // throwing. It reports the connection status first and the failure text after it.
                Assert.Empty(settings.GetRecordingTypes());
                Assert.Equal(new[] { "Lost", "CloudSettingsFailedToGetSettings" }, reports);
                // a save that fails is raised to the caller
                Assert.Throws<AggregateException>(() => settings.DeleteRecordingType(Guid.NewGuid().ToString()));
            }
            finally { (Lorvitor.ComponentModel.Constants.Settings.CloudMode, Lorvitor.ComponentModel.Constants.Settings.DefaultStartSheet) = (savedMode, savedSheet); }
        }

        // out/tests/Tests.dll (its CodeBase: xunit runs a shadow copy) -> out/
        static readonly string OutDir = Path.GetDirectoryName(Path.GetDirectoryName(new Uri(typeof(DalbevikCommandLineTests).Assembly.CodeBase).LocalPath));

        /// <summary>
        /// Creates a settings database at path with the given version, one Powerbands value saved
        /// as application settings, and one signal group with a label derived from its name.
        /// </summary>
        static void MakeSettingsDb(string path, Version version, string powerbandsXml, string signalGroup)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // DefaultData.Create opens the file, creating it when absent. Disposing it closes the
            // database so the child process can open it.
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

        /// <summary>
        /// Builds an installed older layout plus newer files in Incoming under redirected folders
        /// and runs the exe's /upgrade quietly. It then reads back the result: both databases at
        /// the new version with user entries merged or dropped, reports replaced or kept, Incoming
        /// removed, and a backup of the old global database.
        /// </summary>
        [Fact]
        public void Upgrade_switch_run_by_the_exe_upgrades_the_older_settings_databases_and_reports_from_Incoming()
        {
            // Every folder the test uses lives under one root, which is deleted at the end.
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
                // The user database is built by hand because it needs devices, not bands: one
                // device whose Id the upgrade removes and one it keeps.
                var userDb = Path.Combine(user, "Dalbevik.en.ndb");
                Directory.CreateDirectory(user);
                using (var db = DefaultData.Create(userDb))
                {
                    db.WriteVersion(new Version(6, 0, 0, 0));
                    var rooms = new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db);
                    rooms.SaveDevice(new DeviceInformation { Guid = Guid.NewGuid(), Id = "TelmeTec.FingerLinkDevice", Name = "FL", Serial = "1" });
                    rooms.SaveDevice(new DeviceInformation { Guid = Guid.NewGuid(), Id = "Other.Device", Name = "Amp", Serial = "2" });
                }
                // One standard report that the upgrade replaces and one report of the user's own
                // that it must keep.
                Write(Path.Combine(global, "Reports-en", "PSG.docx"), "old PSG");
                Write(Path.Combine(global, "Reports-en", "My report.docx"), "mine");
                // the new version's files (7.1) in Incoming
                MakeSettingsDb(Path.Combine(incoming, "DB", "Dalbevik.en.ndb"), new Version(7, 1, 0, 0),
                    PowerbandDescription.ToXml(PowerbandDescription.StandardBands), "EEG");
                // Incoming's copy of the standard report, whose text must end up in place of the
                // old one.
                Write(Path.Combine(incoming, "Reports-en", "PSG.docx"), "new PSG");
                Directory.CreateDirectory(home);
                // Releases connections this process pooled on the databases just written, so the
                // child process finds them closed.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();

                // the handler upgrades only for a user in the Administrators role (root under Mono), as the tests run here
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "Dalbevik.exe") + "\" /upgrade /q")
                {
                    WorkingDirectory = OutDir,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                // The child process derives its folders from these variables; HOME is where the
                // user's documents, and so the backup, are looked for.
                start.EnvironmentVariables["PROGRAMDATA"] = programData;
                start.EnvironmentVariables["LOCALAPPDATA"] = localAppData;
                start.EnvironmentVariables["HOME"] = home;
                // Removed so values from the test runner's environment can't move the exe's
                // folders or remap its paths.
                foreach (var name in new[] { "MONO_IOMAP", "NGENCOMMONCONFIGURATIONPATH", "NGENCONFIGURATIONPATH", "NGENRECORDINGLIBRARYPATH" })
                    start.EnvironmentVariables.Remove(name);
                string output;
                using (var process = Process.Start(start))
                {
                    // Both pipes are read asynchronously before the wait, so a full pipe can't
                    // stall the child while the test is waiting.
                    var stdout = process.StandardOutput.ReadToEndAsync();
                    var stderr = process.StandardError.ReadToEndAsync();
                    // Two minutes at most; the collected output becomes the message if the exit
                    // code isn't zero.
                    Assert.True(process.WaitForExit(120000), "Dalbevik.exe /upgrade did not end");
                    // The exe's log, under the redirected local data folder, is added to the
                    // output when it exists.
                    var log = Path.Combine(localAppData, "Lorvitor", "Dalbevik", "Logs", "Dalbevik.log");
                    output = stdout.Result + stderr.Result + (File.Exists(log) ? File.ReadAllText(log) : "");
                    Assert.True(process.ExitCode == 0, output);
                }

                // In the global database the bands are now the new standard ones, with the user's
                // Gamma band appended last.
                using (var db = DefaultData.Create(Path.Combine(global, "Dalbevik.en.ndb")))
                {
                    Assert.Equal(new Version(7, 1, 0, 0), db.Version());
                    var props = SettingsPropertiesManager.LoadFromExternal(db, "Settings", string.Empty);
                    // Named as the Powerbands value was saved, before that value is read.
                    props.Name = "ApplicationSettings";
                    Assert.Equal(new[] { "Delta", "Theta", "Alpha", "Sigma", "Beta", "Gamma" },
                        PowerbandDescription.FromXml(props.GetStringValue("Powerbands", "")).Select(b => b.Name));
                    // Signal groups are merged: the new EEG group and the user's own group both
                    // remain.
                    var groups = SettingsPropertiesManager.LoadFromExternal(db, "SignalGroup", string.Empty).GetNames();
                    Assert.Contains("EEG", groups);
                    Assert.Contains("MyGroup", groups);
                }
                using (var db = DefaultData.Create(userDb))
                {
                    Assert.Equal(new Version(7, 1, 0, 0), db.Version());
                    // In the user database, only the device with the other Id remains.
                    Assert.Equal(new[] { "Amp" }, new Lorvitor.LocalSettingsProviders.RoomAndDeviceLocalSettingsProvider(db).GetDevices().Select(d => d.Name));
                }
                // Incoming's standard report replaced the old one, and the report only the user
                // had is untouched.
                Assert.Equal("new PSG", File.ReadAllText(Path.Combine(global, "Reports-en", "PSG.docx")));
                Assert.Equal("mine", File.ReadAllText(Path.Combine(global, "Reports-en", "My report.docx")));
                // Incoming is gone after a successful upgrade; otherwise the output is shown.
                Assert.False(Directory.Exists(incoming), output);
                // the old global database is kept in the run's backup folder under the user's documents
                var backup = Directory.GetFiles(Path.Combine(home, "DalbevikUpgrade"), "Dalbevik.en.ndb", SearchOption.AllDirectories)
                    .Single(f => f.Contains(Path.Combine("DB", "global", "local")));
                // The backup, found by its path segments under the backup folder, still carries
                // the old version.
                using (var db = DefaultData.Create(backup))
                {
                    Assert.Equal(new Version(6, 0, 0, 0), db.Version());
                }
            }
            finally
            {
                // Released again so that the root folder can be deleted.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        // A fresh install whose database can't be copied (a folder stands where it goes) keeps Incoming for another try.
        [Fact]
        public void Upgrade_switch_keeps_Incoming_when_its_database_cannot_be_installed()
        {
            // Only Incoming holds a database, and a folder stands at the installed database's
            // path.
            var root = NewDir();
            var global = Path.Combine(root, "pd") + @"\TelmeTec\Dalbevik";
            var incomingDb = Path.Combine(global, "Incoming", "DB", "Dalbevik.en.ndb");
            try
            {
                MakeSettingsDb(incomingDb, new Version(7, 1, 0, 0), PowerbandDescription.ToXml(PowerbandDescription.StandardBands), "EEG");
                // A directory with the database's file name makes the copy fail.
                Directory.CreateDirectory(Path.Combine(global, "Dalbevik.en.ndb"));
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "Dalbevik.exe") + "\" /upgrade /q")
                {
                    WorkingDirectory = OutDir,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                // Local data and home point at the root itself, and only MONO_IOMAP is removed.
                start.EnvironmentVariables["PROGRAMDATA"] = Path.Combine(root, "pd");
                start.EnvironmentVariables["LOCALAPPDATA"] = root;
                start.EnvironmentVariables["HOME"] = root;
                start.EnvironmentVariables.Remove("MONO_IOMAP");
                using (var process = Process.Start(start))
                {
                    var stdout = process.StandardOutput.ReadToEndAsync();
                    var stderr = process.StandardError.ReadToEndAsync();
                    Assert.True(process.WaitForExit(120000), "Dalbevik.exe /upgrade did not end");
                    // The exit code isn't checked, only that Incoming's database is still there
                    // for another run.
                    Assert.True(File.Exists(incomingDb), stdout.Result + stderr.Result);
                }
            }
            finally
            {
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                try { Directory.Delete(root, true); } catch (IOException) { }
            }
        }

        // The /lorvitor handler (Immediate) run by the exe: with no task switch it says so and ends, before any
        // application is made. (Task runs from the exe: ExeHandlersTests.)
        [Fact]
        public void Lorvitor_switch_alone_run_by_the_exe_selects_no_task_and_ends()
        {
            // The exe gets /lorvitor alone, with its local data and home pointed at a fresh
            // folder.
            var root = NewDir();
            try
            {
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(OutDir, "Dalbevik.exe") + "\" /lorvitor")
                {
                    WorkingDirectory = OutDir,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                start.EnvironmentVariables["LOCALAPPDATA"] = root;
                start.EnvironmentVariables["HOME"] = root;
                using (var process = Process.Start(start))
                {
                    var stdout = process.StandardOutput.ReadToEndAsync();
                    var stderr = process.StandardError.ReadToEndAsync();
                    Assert.True(process.WaitForExit(120000), "Dalbevik.exe /lorvitor did not end");
                    Assert.True(process.ExitCode == 0, stdout.Result + stderr.Result);
                    // Standard output, trimmed, is exactly this one message.
                    Assert.Equal("No command option selected, exiting.", stdout.Result.Trim());
                }
            }
            finally { try { Directory.Delete(root, true); } catch (IOException) { } }
        }
    }
}
