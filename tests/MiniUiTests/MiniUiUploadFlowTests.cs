/*
 * Runs the upload program's import flow against a real gRPC recording server on loopback. One-time
 * static setup makes a self-signed certificate and points gRPC's native trust at it. It then
 * writes an A1 device folder with a recorded signal and registers the download plugins; other test
 * classes trigger the same setup by running this class's constructor. Connect points the static
 * FileTransferHelper at a server, and Import starts a device import through the managers and waits
 * for the upload to end. The tests compare the server's copy with the device's files, or drive a
 * failed upload and its retry.
 */
extern alias server;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using BraneRix.DataEngine;
using Lorvitor.PriraRa;
using Lorvitor.ComponentModel;
using Lorvitor.RecordingServerCore;
using Microsoft.Extensions.Logging.Abstractions;
using MiniUi.Core.Contracts.Abstractions;
using MiniUi.Core.Models;
using MiniUi.Core.Models.Enums;
using MiniUi.Core.Services;
using UploadMiniUi.Helpers;
using UploadMiniUi.Managers;
using UploadMiniUi.ViewModels;
using Xunit;

namespace MiniUiTests;

/// <summary>
/// The upload mini program's flow (the managers and transfer helper over the services): a device's import copies its
/// recording to temporary storage and uploads it over gRPC to the recording server's stand-in on loopback (TLS, with a
/// certificate made here). The device is an A1 mounted as a drive (a folder with its DEVICE.INI), downloaded by the
/// download device that the A1 plugin makes (the plugins registered as the App registers them).
/// </summary>
public class MiniUiUploadFlowTests
{
    /// <summary>
    /// Static initializers run once, in textual order, when the type is first used, so the
    /// certificate is made before the device folder.
    /// </summary>
    private static readonly string CertificateFolder = MakeCertificate();

    /// <summary>
    /// Declared against libc, so it binds only on Unix-like systems. It changes the native process
    /// environment that gRPC's native code reads, which Environment.SetEnvironmentVariable does not
    /// change there.
    /// </summary>
    [DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);

    /// <summary>
    /// openssl writes a self-signed RSA 2048 certificate, valid for one day, naming localhost as
    /// both subject and subject alternative name. The key is unencrypted, so the server loads it
    /// without a password and clients can match the host name.
    /// </summary>
    private static string MakeCertificate()
    {
        var dir = Path.Combine(Path.GetTempPath(), "rs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var openssl = Process.Start(new ProcessStartInfo("openssl",
            $"req -x509 -newkey rsa:2048 -nodes -days 1 -subj /CN=localhost -addext subjectAltName=DNS:localhost " +
            $"-keyout \"{dir}/key.pem\" -out \"{dir}/cert.pem\"") { UseShellExecute = false, RedirectStandardError = true })!;
        // Standard error is redirected, so it is drained before waiting; otherwise a full pipe
        // could block openssl, and WaitForExit would never return.
        openssl.StandardError.ReadToEnd();
        openssl.WaitForExit();
        // gRPC's native side reads the process's own environment
        setenv("GRPC_DEFAULT_SSL_ROOTS_FILE_PATH", Path.Combine(dir, "cert.pem"), 1);

        return dir;
    }

    /// <summary>Answers each call by name from a table (the services the flows are handed).</summary>
    public class Answering<T> : DispatchProxy where T : class
    {
        /// <summary>
        /// Each call on the proxy is answered by method name, so overloads share one answer and
        /// property getters are looked up as get_Name. The argument array is passed to the answer,
        /// and a name missing from the table returns null.
        /// </summary>
        public Dictionary<string, Func<object?[]?, object?>> Answers = new();
        public static T Make(Dictionary<string, Func<object?[]?, object?>> answers)
        {
            // Create builds the proxy as an instance of Answering<T>, which is why it can be cast
            // back to set its table.
            var proxy = Create<T, Answering<T>>();
            ((Answering<T>)(object)proxy).Answers = answers;
            return proxy;
        }
        protected override object? Invoke(MethodInfo? method, object?[]? args) =>
            Answers.TryGetValue(method!.Name, out var answer) ? answer(args) : null;
    }

    /// <summary>
    /// Runs each queued action at once on the calling thread, so work the managers dispatch happens
    /// inline.
    /// </summary>
    private sealed class Dispatcher : IDispatcherQueue
    {
        public Task EnqueueAsync(Func<Task> action) => action();
    }

    private static readonly string DeviceFolder = MakeDevice();

    /// <summary>
    /// Writes the A1 folder that the upload tests import: DEVICE.INI, one signal written through
    /// LorvitorFileFormat, a SETUP.INI naming a recording, and an OLD.BAK that the upload test
    /// leaves out of its comparison.
    /// </summary>
    private static string MakeDevice()
    {
        var folder = Path.Combine(Path.GetTempPath(), "a1-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "DEVICE.INI"), "[DeviceInfo]\r\nType=A1\r\nSerialNumber=SN4711\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
        // a signal written by the program's own writer (the LorvitorFileFormat)
        var template = new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Label = "Thorax", SamplingRate = 10, Format = DataFormat.Int16, Scale = 0.5, Offset = 1, HASH = "rec-1" };
        var signal = (LorvitorSignal3)new LorvitorFileFormat().CreateSignal(folder, template, true, false);
        signal.CreateSession(new DateTime(2024, 3, 1, 22, 0, 0));
        // Writes 36000 samples of 0.5 × (i mod 200): a ramp from 0 to 99.5 that repeats every 200
        // samples. At 10 samples per second that is one hour.
        signal.ActiveSession.Write(Enumerable.Range(0, 36000).Select(i => 0.5 * (i % 200)).ToArray());
        signal.ActiveSession.Close();
        signal.Dispose();
        File.WriteAllText(Path.Combine(folder, "SETUP.INI"), "[Recording]\nId=rec-42\n");
        File.WriteAllText(Path.Combine(folder, "OLD.BAK"), "not uploaded");
        // The plugins are registered here, so any use of this class has them, including another
        // class running its constructor.
        PluginLoader.RegisterPlugins(QuadeZo.LorvitorDevicePlugins.DevicePlugins.DownloadDevices().ToArray());
        return folder;
    }

    private static server::RecordingServer.Server StartServer() =>
        new(File.ReadAllText(Path.Combine(CertificateFolder, "cert.pem")), File.ReadAllText(Path.Combine(CertificateFolder, "key.pem")));

    /// <summary>Points the transfer helper at a recording server, as the program's start does.</summary>
    private static async Task<RecordingInfoService> Connect(string address, string recordingId, bool signIn = true)
    {
        // Both connections use the same address and recording id, but only the upload connection
        // signs in.
        var info = new RecordingInfoService(new RecordingServerConfigConnection(address, recordingId, null, "user-1"), NullLogger<RecordingInfoService>.Instance);
        var upload = new RecordingServerUploadConnection(address, recordingId, null, "user-1");
        // with no server there, signing in would fail before the upload is tried
        if (signIn)
            await upload.UpdateAccessTokenAsync();
        // FileTransferHelper is static, so each call replaces the server it talks to. The retry
        // test relies on this to point it at a live server after a failure.
        FileTransferHelper.Initialize(NullLogger<FileTransferHelper>.Instance, new System.IO.Abstractions.FileSystem(), info,
            new RecordingImportService(upload, NullLogger<RecordingImportService>.Instance));
        return info;
    }

    /// <summary>Starts an import of the stand-in device's recording and waits until its upload ends.</summary>
    private static async Task<(RecordingModel, DeviceModel, List<RecordingState>, UploadEntryManager)> Import(RecordingInfoService info, string recordingId)
    {
        var transactions = new ModelTransactionManager();
        var entries = new UploadEntryManager();
        // The command-line proxy has an empty table, so every argument it is asked for is null.
        var recordings = new RecordingModelManager(info, transactions, entries, new Dispatcher(),
            Answering<ICommandLineArgWrapper>.Make(new()), NullLogger<RecordingModelManager>.Instance);
        recordings.Initialize();
        var states = new List<RecordingState>();
        // Every state change raised by the transaction manager is appended in the order it is
        // raised.
        transactions.RecordingStateChanged += (_, e) => states.Add(e.NewRecordingState);
        // Device info is read from DeviceFolder's DEVICE.INI, and the recording id set on it names
        // the model to look up below.
        var device = BraneRix.DataEngine.DeviceSupport.LorvitorDownloadDeviceUtilities.GetDeviceInfoFromIni(DeviceFolder);
        device.RecordingID = recordingId;
        var deviceModel = new DeviceModel(device, DeviceState.Connected);
        transactions.NotifyImportFromDevice(deviceModel);
        // Exactly one model must carry the id; otherwise Single throws.
        var model = recordings.RecordingModels.Single(m => m.RecordingId == recordingId);
        await UploadEnded(model);
        return (model, deviceModel, states, entries);
    }

    private static async Task UploadEnded(RecordingModel model)
    {
        // Waits a fixed 200 ms, then polls up to 300 times at 100 ms, about 30 seconds more. On
        // timeout it returns quietly, and the caller's asserts then fail.
        await Task.Delay(200);
        for (var i = 0; i < 300 && model.CurrentRecordingState is not (RecordingState.Uploaded or RecordingState.UploadFailed); i++)
            await Task.Delay(100);
    }

    [Fact]
    public async Task Import_CopiesTheDevicesRecording_AndUploadsIt_ThenTheServerHoldsIt()
    {
        var recordingServer = StartServer();
        try
        {
            // A fresh id per run keeps the server's map and the upload entries of different tests
            // apart.
            var id = "rec-" + Guid.NewGuid().ToString("N");
            var (model, deviceModel, states, entries) = await Import(await Connect("localhost:" + recordingServer.Port, id), id);

            Assert.Equal(new[] { RecordingState.InProgress, RecordingState.ImportComplete, RecordingState.Uploading, RecordingState.Uploaded }, states);
            var held = recordingServer.UploadedRecordings[id];
            // The expected set is every file in the device folder except OLD.BAK, sorted by name.
            // It must include SETUP.INI and at least one other file, and the server must hold
            // byte-identical copies under the same names.
            var written = Directory.GetFiles(DeviceFolder).Select(Path.GetFileName).Where(n => n != "OLD.BAK").OrderBy(n => n).ToArray();
            Assert.Contains("SETUP.INI", written);
            Assert.True(written.Length > 1);
            Assert.Equal(written, held.Keys.OrderBy(k => k));
            foreach (var name in written)
                Assert.Equal(File.ReadAllBytes(Path.Combine(DeviceFolder, name)), held[name]);
            // removed after the upload
            Assert.False(Directory.Exists(deviceModel.TemporaryStoragePath));
            // Progress ends at 100, and the newest upload entry for this id records Uploaded.
            Assert.Equal(100, model.ProgressValue);
            Assert.Equal(RecordingState.Uploaded, entries.LatestEntries.Single(e => e.RecordingId == id).RecordingState);

            // an uploaded recording is not uploaded again: the server's status says so
            Assert.True(await FileTransferHelper.UploadFilesFromTempStorageToServer(id, "/nonexistent", new Progress<double>()));
            // The temporary path does not exist, so the true above can only come from the server's
            // status for the id already uploaded; an id the server has never seen gives false.
            Assert.False(await FileTransferHelper.UploadFilesFromTempStorageToServer(id + "-other", "/nonexistent", new Progress<double>()));
        }
        finally
        {
            await recordingServer.StopAsync();
        }
    }

    [Fact]
    public async Task FailedUpload_KeepsTheCopiedFiles_AndRetryUploadsThem()
    {
        var recordingServer = StartServer();
        try
        {
            var id = "rec-" + Guid.NewGuid().ToString("N");
            // no server there
            var (model, deviceModel, states, _) = await Import(await Connect("localhost:1", id, false), id);

            Assert.Equal(new[] { RecordingState.InProgress, RecordingState.ImportComplete, RecordingState.Uploading, RecordingState.UploadFailed }, states);
            // The copied files stay in temporary storage after the failure, and these are what the
            // retry uploads.
            Assert.True(File.Exists(Path.Combine(deviceModel.TemporaryStoragePath, "SETUP.INI")));

            // Re-initializes the static helper for the live server before retrying.
            await Connect("localhost:" + recordingServer.Port, id);
            model.RetryIconCommand.Execute(null);
            await UploadEnded(model);

            Assert.Equal(RecordingState.Uploaded, model.CurrentRecordingState);
            Assert.True(recordingServer.UploadedRecordings.ContainsKey(id));
            // After the successful retry the temporary copy is removed.
            Assert.False(Directory.Exists(deviceModel.TemporaryStoragePath));
        }
        finally
        {
            await recordingServer.StopAsync();
        }
    }
}
