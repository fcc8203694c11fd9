/*
 * Exercises managers and settings providers over in-memory databases and temporary folders. The
 * cases are signal templates merged from a user database and a shared one, bio-calibration
 * procedures and their steps, recording types and parameters kept by the settings provider
 * factory, and folder-based report templates and snippets. Further cases are the recording indexer
 * adding a written recording folder to a set, and the password dialog that answers a C1 login.
 * Small RealProxy classes answer the interfaces these classes call, and an HttpMessageHandler
 * answers their HTTP requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using BraneRix.Data.Sqlite;
using BraneRix.DataEngine;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.LocalSettingsProviders;
using Lorvitor.PriraRa;
using QuadeZo.QuadeZo.C1;
using Xunit;

namespace Tests
{
    // The managers that Application creates: signal templates, bio-calibration, the settings provider factory, the indexer.
    public class AppManagersTests
    {
        [Fact]
        public void SignalTemplateManager_finds_a_saved_template_by_main_type_and_user_values_over_shared_ones()
        {
            using (var local = DefaultData.CreateInMemory())
            using (var global = DefaultData.CreateInMemory())
            {
                // The user database overrides only Label, so the template asserted below combines
                // the user's Label with the shared axis values.
                SettingsPropertiesManager.SaveDirect(global, "SignalTemplate", "EEG", "Label", "Brain", false);
                SettingsPropertiesManager.SaveDirect(global, "SignalTemplate", "EEG", "AxisLow", -100.0, false);
                SettingsPropertiesManager.SaveDirect(global, "SignalTemplate", "EEG", "AxisHigh", 100.0, false);
                SettingsPropertiesManager.SaveDirect(local, "SignalTemplate", "EEG", "Label", "My brain", false);
                SignalTemplateManager.SetDatabases(local, global);
                var templates = new SignalTemplateManager();
                templates.Load();

                // The type EEG-C3-M2 resolves to the template saved under EEG, its main type; ECG
                // has no saved template, so its lookup gives null.
                var template = templates.GetTemplate(SignalType.Parse("EEG-C3-M2"));
                Assert.Equal("My brain", template.Label);
                Assert.Equal(-100.0, template.AxisLow);
                Assert.Equal(100.0, template.AxisHigh);
                Assert.Null(templates.GetTemplate(SignalType.Parse("ECG")));
            }
        }

        [Fact]
        public void BioCalibrationManager_gives_a_procedures_steps_in_its_order_and_skips_unknown_ids()
        {
            using (var local = DefaultData.CreateInMemory())
            {
                var manager = new BioCalibrationManager(new BioCalLocalSettingsProvider(local, null));
                var steps = new[] { new BioCalibrationStep { ID = "eyes-open" }, new BioCalibrationStep { ID = "blink" } };
                // The procedure lists "gone", an ID with no saved step, and puts blink before
                // eyes-open, the reverse of the order in the steps array.
                var procedure = new BioCalibrationProcedure { ID = "p", Name = "Standard", StepIds = new[] { "blink", "gone", "eyes-open" } };
                manager.SaveProceduresAndSteps(new[] { procedure }, steps);

                var loaded = Assert.Single(manager.LoadProcedures());
                // The result follows the procedure's StepIds order rather than the order of the
                // saved steps, and it drops the unknown ID.
                Assert.Equal(new[] { "blink", "eyes-open" }, manager.GetStepsForProcedure(loaded).Select(s => s.ID));
            }
        }

        [Fact]
        public void SettingsProviderFactory_keeps_recording_types_and_parameters_in_the_user_database_under_shared_ones()
        {
            using (var local = DefaultData.CreateInMemory())
            using (var global = DefaultData.CreateInMemory())
            {
                var shared = new RecordingType { Id = Guid.NewGuid(), Name = "PSG" };
                // The shared recording type is written directly to the global database before the
                // factory is created.
                RecordingTypeLocalSettingsProvider.SaveRecordingTypesToExternal(global, new[] { shared });
                var factory = new SettingsProviderFactory(local, global, null);

                var types = factory.RecordingTypeSettingsProvider;
                var mine = new RecordingType { Id = Guid.NewGuid(), Name = "Home" };
                types.SaveRecordingType(mine);
                // Shared types come before the user's own, and the first one has Global set to
                // true.
                Assert.Equal(new[] { "PSG", "Home" }, types.GetRecordingTypes().Select(t => t.Name));
                Assert.True(types.GetRecordingTypes().First().Global);
                types.DeleteRecordingType(mine.Id);
                Assert.Equal(new[] { "PSG" }, types.GetRecordingTypes().Select(t => t.Name));

                var parameters = factory.ParameterSettingsProvider;
                var first = parameters.Save(new ParameterDescription { Name = "AHI", Category = "Resp", Arguments = "" }, null);
                // The second Save is passed the first one's result, and afterwards only AHI2
                // remains, so the new parameter takes the place of the one returned by the first
                // save.
                parameters.Save(new ParameterDescription { Name = "AHI2", Category = "Resp", Arguments = "" }, first);
                Assert.Equal(new[] { "AHI2" }, parameters.GetParameters().Select(p => p.Name));
            }
        }

        // answers Scan with what the given function finds; Settings and any other member: null
        private class ScanningApplication : RealProxy
        {
            private readonly Func<string, IScanResult[]> _scan;
            private ScanningApplication(Func<string, IScanResult[]> scan) : base(typeof(IApplication)) { _scan = scan; }
            public static IApplication With(Func<string, IScanResult[]> scan) => (IApplication)new ScanningApplication(scan).GetTransparentProxy();
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var result = call.MethodName == "Scan" ? _scan((string)call.Args[0]) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void RecordingIndexer_indexes_the_recording_of_a_folder_added_to_a_set()
        {
            var parent = Path.Combine(Path.GetTempPath(), "indexer-" + Guid.NewGuid().ToString("N"));
            var dir = Path.Combine(parent, "rec");
            Directory.CreateDirectory(dir);
            // HASH "rec-1" is the ID that the entry and set lookups use below.
            var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = DataFormat.Int16, Scale = 1, HASH = "rec-1" };
            // CreateSignal writes the signal's files into dir; the session of 20 zero samples at
            // 10 Hz lasts 2 s.
            var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(dir, template, true, false);
            signal.CreateSession(new DateTime(2024, 3, 1, 22, 0, 0));
            Assert.True(signal.ActiveSession.Write(new double[20]));
            signal.ActiveSession.Close();
            // The session is closed and the signal disposed before indexing begins, so writing has
            // ended when the folder is scanned.
            signal.Dispose();

            var application = ScanningApplication.With(folder =>
            {
                // Only a folder that directly holds .bin files gives a scan result; parent holds
                // none itself, so only rec is found.
                var files = Directory.GetFiles(folder, "*.bin");
                if (files.Length == 0) return new IScanResult[0];
                var scan = new LorvitorScanResult();
                scan.Init(files, new RecordingStorage(folder, "Data"));
                return new IScanResult[] { scan };
            });

            using (var settings = DefaultData.CreateInMemory())
            using (var index = DefaultData.Create(Path.Combine(parent, "RecordingDB.ndb")))
            {
                var indexer = new RecordingIndexer(application, settings, null, new RecordingIndexRepository(index), null);
                var done = new ManualResetEventSlim();
                indexer.IndexingDone += (s, e) => done.Set();
                var set = indexer.LibraryManager.MainGroup;

                // Parent is added rather than rec, and the path asserted below shows the recording
                // is found one folder down.
                indexer.LibraryManager.AddReferenceToRecordingsFromLocations(new[] { parent }, set);
                // The test waits up to 30 s for IndexingDone before reading the index, and fails
                // if the event never fires.
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)));

                var entry = indexer.FindEntry("rec-1").Result;
                Assert.NotNull(entry);
                Assert.Equal(dir, entry.Path);
                // The recording's sets include the main group that the folder was added to,
                // matched by its ID as a string.
                Assert.Contains(indexer.FindSetByRecordingId("rec-1", dir), l => l.ListGuid == set.ID.ToString());
                indexer.Close();
            }
        }
        [Fact]
        public void ReportFolderSettingsProvider_lists_templates_by_sub_folder_category_and_leaves_snippets_out()
        {
            var local = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
            var global = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(global, "PSG"));
            // A template placed in a global sub-folder takes that folder's name, PSG, as its
            // category.
            File.WriteAllText(Path.Combine(global, "PSG", "Full.rtf"), "{\\rtf1 full}");
            var provider = new ReportFolderSettingsProvider(local, global);
            // The snippet folder sits inside the local report folder, and the listings below show
            // that report entries leave its files out.
            var snippets = new SnippetFolderSettingsProvider(Path.Combine(local, "Snippets"), null);

            // Saving with category HST puts the local template under HST, which is listed before
            // PSG.
            provider.Save(new ReportDescription("Short", "HST", System.Text.Encoding.UTF8.GetBytes("{\\rtf1 short}")), null);
            var text = System.Text.Encoding.UTF8.GetBytes("{\\rtf1 normal}");
            snippets.Save("Normal", "Findings", text, null);

            // Entries from both folders come back as category/name pairs, local HST/Short and
            // global PSG/Full, and no snippet appears among them.
            Assert.Equal(new[] { "HST/Short", "PSG/Full" }, provider.GetReportTemplateEntries().Select(e => e.Category + "/" + e.Name));
            Assert.True(provider.GetGlobalReportTemplateEntries().Single().IsGlobal);
            var entry = provider.GetLocalReportTemplateEntries().Single();
            provider.Rename(entry, "Shorter", "HST");
            Assert.Equal("Shorter", provider.GetLocalReportTemplateEntries().Single().Name);
            var snippet = snippets.GetSnippetEntries().Single();
            // The snippet's content reads back byte for byte, and its category is the one given to
            // Save.
            Assert.Equal(text, snippets.GetSnippet(snippet).Content);
            Assert.Equal("Findings", snippet.Category);
        }

        // keeps the devices it is given; GetDevices and SaveDevice only
        private class Devices : RealProxy
        {
            public readonly List<DeviceInformation> Saved = new List<DeviceInformation>();
            private readonly DeviceInformation[] _devices;
            public Devices(params DeviceInformation[] devices) : base(typeof(IRoomAndDeviceManager)) { _devices = devices; }
            public IRoomAndDeviceManager Manager => (IRoomAndDeviceManager)GetTransparentProxy();
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result = null;
                // GetDevices returns the given devices, and SaveDevice records its argument in
                // Saved so the test can see which device was stored.
                if (call.MethodName == "GetDevices") result = _devices;
                if (call.MethodName == "SaveDevice") Saved.Add((DeviceInformation)call.Args[0]);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        // a C1 whose key is the given one: a GET signed with it gets the C1's network settings, any other request RETURN_CODE 13 (auth failed)
        private class KeyedC1 : HttpMessageHandler
        {
            private readonly string _key;
            public KeyedC1(string key) { _key = key; }
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var date = request.Headers.Date?.ToString("r");
                // The request counts as signed only when it has a Date header and a single
                // WWW-Authenticate value equal to the token generated for GET on "/" from the
                // handler's key and that date in "r" format.
                var signed = date != null && request.Headers.TryGetValues("WWW-Authenticate", out var token)
                    && token.Single() == C1Authorization.GenerateAuthorizationToken("GET", string.Empty, "/", string.Empty, date, _key);
                var reply = !signed ? "{\"RETURN_CODE\":13}" : "{\"RETURN_CODE\":0,\"data\":{\"Network\":{\"DHCPClientEnabled\":true,\"IPAddress\":\"0.0.0.0\"," +
                    "\"SubnetMask\":\"0.0.0.0\",\"MacAddress\":\"\",\"DNSServers\":[],\"DHCPServer\":{\"Enabled\":false,\"PoolOffset\":0,\"PoolSize\":0,\"LeaseTimeSeconds\":0}}}}";
                // Both replies use HTTP 200, so a failed login shows only in RETURN_CODE, not in
                // the status code.
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply) });
            }
        }

        [Fact]
        public void C1PasswordRequiredDialog_the_typed_password_logs_in_and_its_C1_keeps_the_key_the_set_password_dialog_stores()
        {
            // LorvitorC1SetPasswordDialog hands the C1 and stores the hash of the typed password
            var key = C1Authorization.GetContentSha256("secret");
            var c1 = new DeviceInformation { Serial = "C1-7" };
            var devices = new Devices(c1, new DeviceInformation { Serial = "C1-8" });
            // MessageHandler and the Initialize callback are static, so the finally block resets
            // both to keep later tests from using them.
            C1NetworkCommunication.MessageHandler = new KeyedC1(key);
            // Application's callback, with the password typed and OK pressed
            C1NetworkCommunication.Initialize(serial =>
            {
                // The callback receives a serial, and the dialog is built for that serial together
                // with the device manager.
                using (var dialog = new LorvitorC1PasswordRequiredDialog(serial, devices.Manager))
                {
                    dialog.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = "secret";
                    // Accept is not public, so it is invoked through reflection in the way
                    // pressing OK would call it.
                    typeof(LorvitorC1PasswordRequiredDialog).GetMethod("Accept", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, null);
                    return dialog.Password;
                }
            });
            try
            {
                // The communication starts with a key the handler rejects, and the asserts below
                // show that the callback's password replaced it before the status call succeeded.
                var communication = new C1NetworkCommunication(new Uri("http://localhost:8080"), "C1-7", "old key");

                Assert.Equal(ReturnCode.OK, communication.GetC1NetworkStatus().ReturnCode);
                Assert.Equal(key, communication.Password);
                // Only C1-7, the serial the communication uses, is saved, and it is the same
                // object that GetDevices returned, now holding the new key.
                Assert.Same(c1, devices.Saved.Single());
                Assert.Equal(key, c1.HashedPassword);
            }
            finally
            {
                C1NetworkCommunication.MessageHandler = null;
                C1NetworkCommunication.Initialize(null);
            }
        }
    }
}
