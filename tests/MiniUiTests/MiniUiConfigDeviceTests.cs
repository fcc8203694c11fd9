/*
 * Drives the configuration program end to end. A TLS recording server on loopback receives an A1
 * recording type, a device profile, a device configuration and patient info for recording rec-9,
 * and a device listener scans a temporary folder that holds one A1. The view models are resolved
 * from a service collection that mixes real services with Answering proxies. The preamble then
 * steps through Configure, Schedule and Finish, and the files the finish step writes into the A1
 * folder are parsed back and compared with what was saved. Order matters: the upload tests' static
 * setup must run before the server starts, and the scan must happen while the folder variable is
 * set.
 */
extern alias server;
using System.Reflection;
using System.Runtime.CompilerServices;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DeviceSupport;
using ConfigMiniUi.Models;
using Lorvitor.ComponentModel;
using Lorvitor.RecordingServerCore;
using Lorvitor.RecordingServerCore.Contract;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using MiniUi.Core.Contracts.Services;
using MiniUi.Core.Helpers;
using MiniUi.Core.Models;
using MiniUi.Core.Models.Enums;
using MiniUi.Core.Services;
using MiniUi.Core.ViewModels;
using Xunit;
using static MiniUiTests.MiniUiUploadFlowTests;
using RecordingType = Lorvitor.ComponentModel.RecordingType;

namespace MiniUiTests;

/// <summary>
/// The configuration mini program's flow on the view models, wired as the App wires them: the preamble gets the
/// recording's configuration and patient from the recording server's stand-in, finds an A1 that the portable-device
/// stand-in folder presents (the device listener), and steps Configure, Schedule, Finish; the finish step has the
/// device configured: the A1 plugin (registered as the upload test registers the program's download plugins) makes
/// the A1 device, which writes the configuration files onto the A1 (the portable-device stand-in's folder).
/// </summary>
public class MiniUiConfigDeviceTests
{
    [Fact]
    public async Task TheFlowFromPreambleToFinish_WritesTheRecordingsConfigurationOntoTheConnectedA1()
    {
        // A unique temporary folder serves as the device listener's folder of portable devices.
        // The A1 folder created inside it, with serial A1-0042 in its DEV_INFO.INI, is what the
        // scan later finds.
        var devices = Path.Combine(Path.GetTempPath(), "cfg-" + Guid.NewGuid().ToString("N"));
        var a1 = Directory.CreateDirectory(Path.Combine(devices, "Lorvitor#A1-0042")).FullName;
        File.WriteAllText(Path.Combine(a1, "DEV_INFO.INI"), "[DeviceInfo]\r\nSerialNumber=A1-0042\r\n[DigitalBoard]\r\nFirmware=2.1\r\n");
        // the program's download plugins (registered once a run); the A1's configuration folder
        RuntimeHelpers.RunClassConstructor(typeof(MiniUiUploadFlowTests).TypeHandle);
        // Builds the path of a configuration file on the A1. ConfigDirectory and the name are
        // concatenated directly, so any separator between them must come from ConfigDirectory
        // itself.
        string OnA1(string name) => Path.Combine(a1, Lorvitor.CommonStrings.Strings.ConfigDirectory + name);
        // Running the upload tests' class constructor first executes their static initializers,
        // MakeCertificate and MakeDevice. After that the PEM files exist, gRPC trusts the
        // certificate, and the download plugins, including the A1 plugin the finish step needs,
        // are registered. The folder is a private static field, hence the reflection read.
        var certificates = (string)typeof(MiniUiUploadFlowTests).GetField("CertificateFolder", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!;
        // The server serves TLS with the self-signed localhost certificate. Everything after this
        // sits in the try, so the finally stops the server even when an assertion fails.
        var recordingServer = new server::RecordingServer.Server(File.ReadAllText(Path.Combine(certificates, "cert.pem")),
            File.ReadAllText(Path.Combine(certificates, "key.pem")));
        try
        {
            // the organization's A1 recording type and device profile, saved as the program's /settings saves them
            var address = "localhost:" + recordingServer.Port;
            var settings = new RecordingServerSettingsConnection(address, "org-1", "tenant-1", "user-1");
            // TemplateID tpl-a1 and DeviceType TelmeTec.A1Device are repeated in the recording
            // type's DeviceAndTemplateIds and in SetDeviceConfig, so all three name this profile.
            // Its single channel, labeled Thorax, is what SETUP.INI must carry later.
            var profile = new RecordingTemplate { Name = "A1 home", TemplateID = "tpl-a1", DeviceType = "TelmeTec.A1Device", Description = "" };
            profile.Channels.Add(new ChannelTemplate { Type = SignalTypes.ThoraxBeltAC, Name = "EXG1", Label = "Thorax", Unit = "uV", SamplingRate = 25, Format = DataFormat.Int16, Scale = 1 });
            settings.SaveDeviceProfile(profile);
            var typeId = Guid.NewGuid();
            // The name Respiratory is what the Configure step is expected to have preselected.
            var type = new RecordingType { Id = typeId, Name = "Respiratory", Description = "", Type = RecordingTypeEnum.LorvitorA1, AnalysisProtocolId = "" };
            type.DeviceAndTemplateIds["TelmeTec.A1Device"] = "tpl-a1";
            settings.SaveRecordingType(type);
            // Stores rec-9's device configuration on the server. It points at the recording type
            // by its Guid text and at the profile by tpl-a1, with a default-constructed token and
            // no extra properties.
            await new Lorvitor.RecordingServerGrpc.GrpcDeviceConfigurationClient(address).SetDeviceConfig("rec-9",
                new Lorvitor.RecordingServerGrpc.RecordingServerAccessToken(), "", typeId.ToString(), "tpl-a1", new Dictionary<string, string>());
            // The first and last names here become the preamble's PatientFullName, Ada Berg.
            recordingServer.PutPatientInfo(new server::Lorvitor.Contracts.Rpc.Integration.Dalbevik.PatientInfo.PatientInfo
                { RecordingId = "rec-9", Id = "P-9", FirstName = "Ada", LastName = "Berg", SexAtBirth = "Female" });

            // the A1 is plugged in before the program starts
            var listener = new QuadeZo.QuadeZo.LorvitorDeviceListener(null);
            // The folder setting is set in the environment only for this scan and cleared in the
            // finally, so no other test sees it. The listener must keep the A1 it found, because
            // the preamble queries it long after the variable is gone.
            Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, devices);
            try { listener.Scan(); }
            finally { Environment.SetEnvironmentVariable(Lorvitor.PortableDevices.DeviceManager.FolderSetting, null); }

            var connection = new RecordingServerConfigConnection(address, "rec-9", null, "user-1");
            // The connection signs in once here, before any service registered below uses it.
            await connection.UpdateAccessTokenAsync();
            // Both helpers are static, so they are initialized directly with null loggers rather
            // than registered in the container.
            DeviceHelper.Initialize(NullLogger<DeviceHelper>.Instance);
            LorvitorDeviceUtilitiesHelper.Initialize(NullLogger<LorvitorDeviceUtilitiesHelper>.Instance, new System.IO.Abstractions.FileSystem());
            // A single ConfigureContext is registered as IConfigureContext and also handed
            // straight to the Configure and Schedule view models, so every step works on the same
            // instance.
            var context = new ConfigureContext();
            // Answering proxies return null for any member missing from their table. get_Arguments
            // is the getter of the Arguments property, so the command line reports rec-9.
            // DeviceFormatIsValid always answers true, and the calibration manager yields one
            // procedure with one step.
            var services = new ServiceCollection()
                .AddSingleton<ILoggerFactory>(NullLoggerFactory.Instance)
                .AddSingleton(typeof(ILogger<>), typeof(NullLogger<>))
                .AddSingleton<IRecordingInfoService>(new RecordingInfoService(connection, NullLogger<RecordingInfoService>.Instance))
                .AddSingleton<IDeviceListenerExtended>(listener)
                .AddSingleton<ConfigFlowViewStateManager>()
                .AddSingleton(Answering<IFormatDeviceService>.Make(new() { ["DeviceFormatIsValid"] = _ => Task.FromResult(true) }))
                .AddSingleton(Answering<IBringWindowToFrontService>.Make(new()))
                .AddSingleton(Answering<IMessageDialogService>.Make(new()))
                .AddSingleton(Answering<ICommandLineArgWrapper>.Make(new() { ["get_Arguments"] = _ => ArgumentParseResult.With(recordingId: "rec-9") }))
                .AddSingleton<IConfigureContext>(context)
                .AddSingleton(Answering<IBioCalibrationManager>.Make(new()
                {
                    ["LoadProcedures"] = _ => new[] { new BioCalibrationProcedure { Name = "Standard" } },
                    ["GetStepsForProcedure"] = _ => new[] { new BioCalibrationStep { ID = "s1", Step = "Breathe in", Result = "ok" } }
                }))
                .AddSingleton<IDownloadDeviceFactory, DownloadDeviceFactory>()
                .AddSingleton<IConfigureDeviceService, ConfigureDeviceService>()
                .AddSingleton(sp => new ConfigFlowConfigureViewModel(NullLogger<ConfigFlowConfigureViewModel>.Instance, null!, context))
                .AddSingleton(sp => new ConfigFlowScheduleViewModel(NullLogger<ConfigFlowScheduleViewModel>.Instance, null, context))
                .AddSingleton<ConfigFlowFinishViewModel>()
                .BuildServiceProvider();

            // After InitializeAsync the preamble is expected to know both the connected A1's
            // status and the patient name loaded for rec-9.
            var preamble = new ConfigPreambleViewModel(NullLoggerFactory.Instance, services);
            await preamble.InitializeAsync();
            Assert.Equal(ConnectedDeviceStatusEnum.CorrectConnected, preamble.ConnectedDeviceStatus);
            Assert.Equal("Ada Berg", preamble.PatientFullName);

            // The command is asynchronous and awaited. It opens the Configure step with the
            // recording type saved for rec-9 already selected.
            await preamble.ConfigureCommand.ExecuteAsync(null);
            Assert.Equal(ConfigFlowViewStepEnum.Configure, preamble.CurrentStep);
            Assert.Equal("Respiratory", preamble.ConfigureStepViewModel.SelectedRecordingType.RecordingType.Name);
            preamble.NavigateForwardCommand.Execute(null);
            var schedule = preamble.ScheduleStepViewModel;
            // The start is tomorrow at 22:00 local time, split into the date and the time of day
            // the Schedule step takes. The same value must come back unchanged from SETUP.INI.
            var start = DateTime.Today.AddDays(1).AddHours(22);
            schedule.IsScheduledStart = true;
            schedule.StartDate = new DateTimeOffset(start.Date);
            schedule.StartTime = start.TimeOfDay;
            schedule.IsDurationUnknown = false;
            // The duration is fixed at 8 hours instead of unknown.
            schedule.IsDuration8 = true;
            // Moving to Finish is what makes the Schedule step write its values into the shared
            // context.
            preamble.NavigateForwardCommand.Execute(null);
            Assert.Equal(ConfigFlowViewStepEnum.Finish, preamble.CurrentStep);

            // Configuration is a task of bool; awaiting it waits until the finish step's
            // configuration of the A1 ends. True means it succeeded, matching the
            // ConfigurationSuccessful state checked next.
            Assert.True(await preamble.FinishStepViewModel.Configuration);
            Assert.Equal(ConfigFinishStepEnum.ConfigurationSuccessful, preamble.FinishStepViewModel.FinishState);
            // SETUP.INI is read back through SetupParser as a template for the A1 device type. The
            // recording id, the single Thorax channel and the scheduled start are therefore
            // checked as the program itself would read them.
            var written = new SetupParser().ToTemplate(File.ReadAllText(OnA1("SETUP.INI")), "TelmeTec.A1Device");
            Assert.Equal("rec-9", written.RecordingID);
            Assert.Equal("Thorax", written.Channels.Cast<ChannelTemplate>().Single().Label);
            Assert.Equal(start, LorvitorDeviceUtilitiesHelper.GetRecordingStartTime(written));
            Assert.Equal("rec-9", RecordingTemplate.FromXml(File.ReadAllText(OnA1("TEMPLATE.XML"))).RecordingID);
            // the patient file (the encrypted patient info; only the recorder reads it), the recording types and the calibrations
            Assert.NotEmpty(File.ReadAllText(OnA1("PATINF.NPF")));
            // The recording types and calibrations are checked only for presence; their content is
            // not inspected.
            Assert.True(File.Exists(OnA1("RECTEMP.GZ")) && File.Exists(OnA1("BIOCAL.GZ")));
            // back from the finish step to the schedule
            preamble.NavigateBackCommand.Execute(null);
            // Navigating back from Finish lands on Schedule, the step before it.
            Assert.Equal(ConfigFlowViewStepEnum.Schedule, preamble.CurrentStep);
        }
        finally
        {
            // The server is stopped whether the flow passed or failed.
            await recordingServer.StopAsync();
        }
    }
}
