/*
 * Starts a TLS gRPC server on loopback for each test and checks the client connections against it.
 * The tests cover recording types that are saved, read back, kept apart by organization and
 * deleted; analysis protocols listed per organization; an online recording adapter fetching its
 * configuration and patient; and patient info mapped field by field, with NotFound for an unknown
 * recording. A module initializer creates a self-signed localhost certificate with openssl once,
 * when the assembly loads, and points gRPC at it. Start reads that certificate and key for each
 * new server, and every test stops its server in finally.
 */
extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using Lorvitor.ComponentModel;
using Lorvitor.RecordingServerCore;
using Xunit;
using ServerPatientInfo = server::Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo.PatientInfo;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Declared in this namespace so the C# compiler recognizes [ModuleInitializer] on target
    /// frameworks that do not ship the attribute; the compiler matches it by name and namespace.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Tests
{
    // gRPC reads its trusted roots (GRPC_DEFAULT_SSL_ROOTS_FILE_PATH) once a process, at the first secure channel, which
    // other tests open too: the recording server's certificate is made, and gRPC pointed at it, when the tests load.
    internal static class RecordingServerCertificate
    {
        /// <summary>
        /// Set once by Make when the module loads, and read by Start for the certificate and key
        /// files.
        /// </summary>
        public static string Folder { get; private set; }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Make()
        {
            // A unique temporary folder, so parallel or repeated runs never share key files.
            var dir = Path.Combine(Path.GetTempPath(), "rs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Makes a self-signed RSA 2048 certificate valid for one day, with an unencrypted key
            // (-nodes). Its CN and subjectAltName are localhost, so that TLS hostname checks pass
            // for "localhost:" addresses. openssl must be on PATH, or Process.Start throws.
            var openssl = Process.Start(new ProcessStartInfo("openssl",
                $"req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=localhost -addext subjectAltName=DNS:localhost " +
                $"-keyout \"{dir}/key.pem\" -out \"{dir}/cert.pem\"") { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to the end before WaitForExit; otherwise a full redirected
            // pipe could block openssl and hang the wait.
            openssl.StandardError.ReadToEnd();
            openssl.WaitForExit();
            Environment.SetEnvironmentVariable("GRPC_DEFAULT_SSL_ROOTS_FILE_PATH", Path.Combine(dir, "cert.pem"));
            Folder = dir;
        }
    }

    // RecordingServerConnection fetches a recording's patient info over gRPC (GrpcPatientInfoClient on the
    // contract's patient_info.proto) from the recording server's stand-in on loopback (stubs/RecordingServer/Server),
    // over TLS with a certificate made here, which gRPC is told to trust through GRPC_DEFAULT_SSL_ROOTS_FILE_PATH.
    public class RecordingServerTests
    {
        /// <summary>
        /// Each server gets the PEM text of the shared certificate and key; its Port is read
        /// afterwards to build the address.
        /// </summary>
        static server::RecordingServer.Server Start()
        {
            var dir = RecordingServerCertificate.Folder;
            return new server::RecordingServer.Server(File.ReadAllText(Path.Combine(dir, "cert.pem")), File.ReadAllText(Path.Combine(dir, "key.pem")));
        }

        [Fact]
        public async Task An_organizations_recording_types_are_saved_read_back_and_deleted_through_the_settings_connection()
        {
            var recordingServer = Start();
            try
            {
                var address = "localhost:" + recordingServer.Port;
                var settings = new RecordingServerSettingsConnection(address, "org-1", "tenant-1", "user-1");
                var failures = 0;
                // Counts raises of CloudInformationUpdate; the test expects exactly one, coming
                // from the failing delete.
                settings.CloudInformationUpdate += (s, e) => failures++;
                var id = Guid.NewGuid();
                var type = new RecordingType { Id = id, Name = "Home PSG", Description = "two nights", Type = RecordingTypeEnum.A1Ambulatory, AnalysisProtocolId = "ap-3" };
                type.DeviceAndTemplateIds["A1"] = "tpl-9";
                settings.SaveRecordingType(type);

                var read = settings.GetRecordingTypes().Single();
                Assert.Equal(id, read.Id);
                Assert.Equal("Home PSG", read.Name);
                Assert.Equal(RecordingTypeEnum.A1Ambulatory, read.Type);
                Assert.Equal("tpl-9", read.DeviceAndTemplateIds["A1"]);
                // A connection for another organization sees no types, which shows that saved
                // types are scoped by organization.
                Assert.Empty(new RecordingServerSettingsConnection(address, "org-2", "tenant-1", "user-1").GetRecordingTypes());

                settings.DeleteRecordingType(id.ToString());
                Assert.Empty(settings.GetRecordingTypes());
                // not there: the save failure is raised
                Assert.ThrowsAny<Exception>(() => settings.DeleteRecordingType(id.ToString()));
                // One failure in total: the save, the read-back and the first delete raised
                // nothing, and only the second delete did.
                Assert.Equal(1, failures);
            }
            finally
            {
                await recordingServer.StopAsync();
            }
        }

        [Fact]
        public async Task Cloud_settings_list_the_analysis_protocols_the_server_holds_for_the_organization()
        {
            var recordingServer = Start();
            try
            {
                // One protocol is stored for each of two organizations, so a result with exactly
                // one entry shows the org-1 filter.
                recordingServer.PutAnalysisProtocol("org-1", "ap-3", "Adult PSG");
                recordingServer.PutAnalysisProtocol("org-2", "ap-4", "Pediatric");
                var settings = new RecordingServerSettingsConnection("localhost:" + recordingServer.Port, "org-1", "tenant-1", "user-1");

                // The factory gets null for its first two arguments; this test uses only its
                // settings connection, through the protocol provider.
                var protocol = Assert.Single(new BraneRix.UI.Core.SettingsProviderFactory(null, null, settings).AnalysisProtocolSettingsProvider.GetProtocols());
                Assert.Equal(("ap-3", "Adult PSG"), (protocol.Id, protocol.Name));
            }
            finally
            {
                await recordingServer.StopAsync();
            }
        }

        [Fact]
        public async Task An_online_recording_gets_its_configuration_and_patient_from_the_server()
        {
            var recordingServer = Start();
            try
            {
                var address = "localhost:" + recordingServer.Port;
                var typeId = Guid.NewGuid();
                // An Online recording type is saved under org-1 so that the device configuration
                // below can refer to its id.
                new RecordingServerSettingsConnection(address, "org-1", "tenant-1", "user-1").SaveRecordingType(
                    new RecordingType { Id = typeId, Name = "Lab PSG", Description = "", Type = RecordingTypeEnum.Online, AnalysisProtocolId = "" });
                // Stores the device configuration for rec-7, naming the saved type by its Guid
                // string and carrying one file's text.
                await new Lorvitor.RecordingServerGrpc.GrpcDeviceConfigurationClient(address).SetDeviceConfig("rec-7", new Lorvitor.RecordingServerGrpc.RecordingServerAccessToken(),
                    "dev-1", typeId.ToString(), "tpl-1", new System.Collections.Generic.Dictionary<string, string> { ["setup.xml"] = "<setup/>" });
                recordingServer.PutPatientInfo(new ServerPatientInfo { RecordingId = "rec-7", Id = "P-7", LastName = "Berg", SexAtBirth = "Male" });

                var adapter = new LorvitorCloudOnlineRecordingAdapter(new RecordingServerConnection(address, "rec-7", "sc-7"), "rec-7", "sc-7", Task.CompletedTask);
                // it retries every 5 s after a failed try; the configuration and the patient come in separately
                for (int i = 0; i < 600 && (adapter.ConfigData?.PreferredRecordingType == null || adapter.SubjectInfo?.LastName == null); i++) await Task.Delay(100);

                Assert.Equal("Lab PSG", adapter.ConfigData.PreferredRecordingType.Name);
                Assert.Equal(typeId, adapter.ConfigData.PreferredRecordingType.Id);
                Assert.Equal("Berg", adapter.SubjectInfo.LastName);
            }
            finally
            {
                await recordingServer.StopAsync();
            }
        }

        [Fact]
        public async Task The_patient_info_of_a_recording_comes_from_the_server_and_an_unknown_recording_is_not_found()
        {
            var recordingServer = Start();
            try
            {
                recordingServer.PutPatientInfo(new ServerPatientInfo
                {
                    RecordingId = "rec-1", Id = "P-31", FirstName = "Mira", LastName = "Tal", SexAtBirth = "Female", AgeAtRecording = 47,
                    Height = 1.68, Weight = 61, DateOfBirth = Google.Protobuf.WellKnownTypes.Timestamp.FromDateTime(new DateTime(1979, 5, 4, 0, 0, 0, DateTimeKind.Utc))
                });
                var address = "localhost:" + recordingServer.Port;

                var connection = new RecordingServerConnection(address, "rec-1", "sc-1");
                var signedIn = false;
                connection.AuthenticationComplete += (s, e) => signedIn = true;
                // the sign-in's stand-in hands a token
                await connection.UpdateAccessTokenAsync();
                Assert.True(signedIn);
                var subject = await connection.GetPatientInfoAsync();
                Assert.Equal("P-31", subject.ID);
                Assert.Equal("Tal", subject.LastName);
                // The server's sex string "Female" maps to GenderType.Female, and AgeAtRecording
                // maps to AgeAtTimeOfRecording.
                Assert.Equal(GenderType.Female, subject.Gender);
                Assert.Equal(47, subject.AgeAtTimeOfRecording);
                Assert.Equal(new DateTime(1979, 5, 4), subject.DateOfBirth);
                // The first Authorization header the server recorded must be a bearer token with a
                // non-empty value.
                Assert.Matches("^Bearer .+", recordingServer.Authorizations[0]);

                // rec-2 was never stored, so the RpcException with NotFound reaches the caller
                // through GetPatientInfoAsync.
                var missing = await Assert.ThrowsAsync<RpcException>(() => new RecordingServerConnection(address, "rec-2", "sc-1").GetPatientInfoAsync());
                Assert.Equal(StatusCode.NotFound, missing.StatusCode);
            }
            finally
            {
                await recordingServer.StopAsync();
            }
        }
    }
}
