/*
 * Drives a whole /lorvitor console run. HandleCommandLine turns the arguments into settings with
 * ProcessCommandLine, opens the XML error log and builds the application under a named
 * cross-process mutex. It then gets an ordered task list from InitializeTasks and runs the tasks
 * one by one through a shared LorvitorCommandContext. The run stops at the first task that returns
 * false or throws, and the error log and application are closed however the run ends.
 * Validation.Success comes back on every path, so failures show only in the written errors.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Application = BraneRix.UI.Core.Application;
using CommandLineParser = BraneRix.Viewer.CommandLineParser;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public static class LorvitorConsoleCommands
    {
        public static async Task<Validation> HandleCommandLine(string[] args)
        {
            // Created outside the try so the finally block can close whatever the context managed
            // to open, even when parsing throws.
            LorvitorCommandContext commandLine = new LorvitorCommandContext();
            try
            {
                // Null here means fewer than two parsed entries; that return still runs the
                // finally, where CloseErrorLog does nothing because no log was opened.
                commandLine.Settings = ProcessCommandLine(args);
                if (commandLine.Settings == null)
                {
                    Console.WriteLine("No command option selected, exiting.");
                    return Validation.Success;
                }

                // The error log is opened before the application is built, so an exception thrown
                // while initializing reaches the outer catch and is written to the XML file too.
                commandLine.OpenErrorLog();
                InitializeConsoleApplication(commandLine);

                // List order is execution order, and each task sees the state earlier tasks left
                // in the shared context, such as the workspace opened by
                // LorvitorOpenRecordingTask.
                var tasks = InitializeTasks(commandLine);
                if (!tasks.Any())
                {
                    commandLine.WriteToConsole("No task found to execute.");
                }

                foreach (var task in tasks)
                {
                    try
                    {
                        // A false result ends the run with no further tasks. An exception is
                        // written with code 0, its message and its stack trace, and ends the run
                        // the same way.
                        var taskResult = await task.ExecuteWithOutput(commandLine);
                        if (!taskResult)
                        {
                            return Validation.Success;
                        }
                    }
                    catch (Exception ex)
                    {
                        commandLine.WriteError(0, ex.Message, ex.StackTrace);
                        return Validation.Success;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the task loop, such as those from argument parsing,
                // application startup or building the task list.
                commandLine.WriteError(0, ex.Message, ex.StackTrace);
            }
            finally
            {
                // The XML log is finished first, then Close shuts the workspace and the
                // application.
                commandLine.CloseErrorLog();
                await commandLine.Close();
            }

            return Validation.Success;
        }

        /// <summary>
        /// Adds one task for each selected option in a fixed order, whatever order the switches had
        /// on the command line. For example, "/recording X /report T /analysis P" yields the
        /// open-recording task, then analysis, then report export. Plugin tasks always come after
        /// every built-in task.
        /// </summary>
        public static List<LorvitorCommandLineTask> InitializeTasks(LorvitorCommandContext context)
        {
            var tasks = new List<LorvitorCommandLineTask>();
            
            if (context.Settings.ShowPreferences)
            {
                tasks.Add(new LorvitorPreferencesTask());
            }

            // /scan, /autodetectdevice or both together add a single scan task.
            if (context.Settings.DeviceScan || context.Settings.AutoDetectDevice)
            {
                tasks.Add(new LorvitorScanDevicesTask());
            }

            if (context.Settings.Download)
            {
                tasks.Add(new LorvitorDownloadTask());
            }

            // A downloaded recording is not opened by its own task, so /download together with
            // /recording skips LorvitorOpenRecordingTask.
            if (!string.IsNullOrEmpty(context.Settings.BasePath) && !context.Settings.Download)
            {
                tasks.Add(new LorvitorOpenRecordingTask());
            }

            if (context.Settings.ShowInfo)
            {
                tasks.Add(new LorvitorInfoTask());
            }

            if (context.Settings.Analyze)
            {
                tasks.Add(new LorvitorAnalysisTask());
            }

            if (context.Settings.ExportReport)
            {
                tasks.Add(new LorvitorExportReportTask());
            }

            if (context.Settings.ExportGraph)
            {
                tasks.Add(new LorvitorExportGraphTask());
            }

            if (context.Settings.ExportEvents)
            {
                tasks.Add(new LorvitorExportEventsTask());
            }

            if (context.Settings.ExportStatistics)
            {
                tasks.Add(new LorvitorExportStatisticsTask());
            }

            if (context.Settings.ExportRecording)
            {
                tasks.Add(new LorvitorExportRecordingTask());
            }

            if (context.Settings.ConfigureDevice)
            {
                tasks.Add(new LorvitorDeviceConfigurationTask());
            }

            if (context.Settings.Eject)
            {
                tasks.Add(new LorvitorEjectTask());
            }

            if (context.Settings.RecordingPatient)
            {
                tasks.Add(new LorvitorPatientConfigurationTask());
            }

            if (context.Settings.ConvertRawFiles)
            {
                tasks.Add(new LorvitorConvertRawFilesTask());
            }

            if (context.Settings.SetConfiguration)
            {
                tasks.Add(new LorvitorSetConfigTask());
            }

            if (context.Settings.ImportSettings)
            {
                tasks.Add(new LorvitorImportSettingsTask());
            }

            if (context.Settings.RunArousalTool)
            {
                tasks.Add(new LorvitorRunArousalToolTask());
            }

            // Plugins are looked up here but turned into tasks only at the end of the list; a null
            // anywhere in the chain gives an empty array instead of an exception.
            var plugins = context.Application?.Plugins?.FindByType(PluginType.CommandLineTask) ?? System.Array.Empty<IPlugin>();

            if (context.Settings.RunTxLinkAddCert)
            {
                tasks.Add(new LorvitorDownloadTxLinkCertificate());
            }

            if (context.Settings.Details)
            {
                tasks.Add(new LorvitorRecordingDetailsTask());
            }

            if (context.Settings.ExportSignal)
            {
                tasks.Add(new LorvitorExportSignalsTask());
            }

            if (context.Settings.RunIndexer)
            {
                tasks.Add(new LorvitorRecordingIndexerTask());
            }

            if (context.Settings.RunSleepTool)
            {
                tasks.Add(new LorvitorSleepTimeToolTask());
            }

            // Adds one task for each plugin that is a CommandLineTaskPlugin and whose PluginUsed
            // accepts the current context; any other plugin is skipped.
            foreach (var plugin in plugins)
            {
                if (plugin is CommandLineTaskPlugin taskPlugin && taskPlugin.PluginUsed(context))
                {
                    tasks.Add(taskPlugin.CreateCommandLineTask());
                }
            }

            return tasks;
        }

        static void InitializeConsoleApplication(LorvitorCommandContext context)
        {
            // The named mutex makes concurrent CLI processes build their application one at a
            // time. The wait is capped at 60000 ms (60 s); after a timeout initialization still
            // goes ahead, and the mutex is released only if it was acquired.
            using (var appMutex = new Mutex(false, "DalbevikCliMutex"))
            {
                bool acquired = appMutex.WaitOne(60000);
                try
                {
                    // context.Application is set only after all three initialization calls return.
                    // If one throws, it stays null, the exception reaches the outer catch in
                    // HandleCommandLine, and Close then skips the application.
                    var app = new Application(false);
                    app.InitializeData();
                    app.InitializeApplicationSettings();
                    app.Initialize(false);
                    context.Application = app;
                }
                finally
                {
                    if (acquired)
                    {
                        appMutex.ReleaseMutex();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the settings from the parsed arguments. Options that are only switched on become
        /// booleans from FindSwitch returning non-null, and options that carry a value take it from
        /// the switch's data. Most of them need exactly one data item and otherwise fall back to an
        /// empty string.
        /// </summary>
        public static LorvitorCommandLineSettings ProcessCommandLine(string[] args)
        {
            LorvitorCommandLineSettings settings = new LorvitorCommandLineSettings();
            CommandLineParser parser = new CommandLineParser();
            parser.Parse(args);
            // Fewer than two parsed entries, for example only /lorvitor, means no option was given,
            // and null makes the caller exit quietly.
            if (parser.Entries.Length < 2)
            {
                return null;
            }

            // Each switch is looked up once up front; a null result means the switch was not
            // given.
            var scanSwitch = parser.FindSwitch("/scan");
            var deviceSwitch = parser.FindSwitch("/device");
            var autoDeviceSwitch = parser.FindSwitch("/autodetectdevice");
            var deviceConfigSwitch = parser.FindSwitch("/configure");
            var downloadSwitch = parser.FindSwitch("/download");
            var ejectSwitch = parser.FindSwitch("/eject");
            var recordingSwitch = parser.FindSwitch("/recording");
            var analysisSwitch = parser.FindSwitch("/analysis");
            var reportSwitch = parser.FindSwitch("/report");
            var statisticsSwitch = parser.FindSwitch("/statistics");
            var cultureSwitch = parser.FindSwitch("/culture");
            var graphSwitch = parser.FindSwitch("/graph");
            var exportSwitch = parser.FindSwitch("/export");
            var outputSwitch = parser.FindSwitch("/output");
            var infoSwitch = parser.FindSwitch("/info");
            var logoSwitch = parser.FindSwitch("/logo");
            var singleDocumentSwitch = parser.FindSwitch("/singledocument");
            var periodsSwitch = parser.FindSwitch("/periods");
            var createSwitch = parser.FindSwitch("/createrecording");
            var detailsSwitch = parser.FindSwitch("/details");
            var exportSignalsSwitch = parser.FindSwitch("/exportsignals");
            var signalsSwitch = parser.FindSwitch("/signals");
            var onlySingleSessionSignalsSwitch = parser.FindSwitch("/onlyexportsignalswithsinglesession");
            var eventsSwitch = parser.FindSwitch("/exportevents");
            var patientSwitch = parser.FindSwitch("/patient");
            var patientFirstSwitch = parser.FindSwitch("/firstname");
            var patientLastSwitch = parser.FindSwitch("/lastname");
            var patientIdSwitch = parser.FindSwitch("/id");
            var patientDOBSwitch = parser.FindSwitch("/DOB");
            var preferencesSwitch = parser.FindSwitch("/preferences");
            var setConfigSwitch = parser.FindSwitch("/setconfiguration");
            var importSettingsSwitch = parser.FindSwitch("/importsettings");
            var importDbSwitch = parser.FindSwitch("/importdatabase");
            var importPluginSwitch = parser.FindSwitch("/importpluginid");
            var skipPairingSwitch = parser.FindSwitch("/skippairing");
            var skippressureCalibrationSwitch = parser.FindSwitch("/skippressurecalibrationcheck");
            var oximeterAdressSwitch = parser.FindSwitch("/oximeteraddress");
            var oximeterPinSwitch = parser.FindSwitch("/oximeterpin");
            var recordingTypeNameSwitch = parser.FindSwitch("/recordingtypename");
            var deviceProfileNameSwitch = parser.FindSwitch("/deviceprofilename");
            var startOnBeltsSwitch = parser.FindSwitch("/startonbelts");
            var recordingIdSwitch = parser.FindSwitch("/recordingid");
            var recordSoundSwitch = parser.FindSwitch("/recordsound");
            var pressureTypeSwitch = parser.FindSwitch("/pressuretype");
            var batteryTypeSwitch = parser.FindSwitch("/batterytype");
            var disableSsiSwitch = parser.FindSwitch("/disablessi");
            var enableSsiSwitch = parser.FindSwitch("/enablessi");
            var ssiDurationSwitch = parser.FindSwitch("/ssiduration");
            var durationSwitch = parser.FindSwitch("/duration");
            var startTimeSwitch = parser.FindSwitch("/starttime");
            var numberOfNightsSwitch = parser.FindSwitch("/numberofnights");
            var patientIdSwitch2 = parser.FindSwitch("/patientid");
            var patientNameSwitch2 = parser.FindSwitch("/patientname");
            var patientDateOfBirthSwitch2 = parser.FindSwitch("/patientdateofbirth");
            var patientGenderSwitch2 = parser.FindSwitch("/patientgender");
            var patientWeightSwitch2 = parser.FindSwitch("/patientweight");
            var patientHeightSwitch2 = parser.FindSwitch("/patientheight");
            var patientSidSwitch2 = parser.FindSwitch("/patientsid");
            var patientAddressSwitch2 = parser.FindSwitch("/patientaddress");
            var patientCitySwitch2 = parser.FindSwitch("/patientcity");
            var patientStateSwitch2 = parser.FindSwitch("/patientstate");
            var patientPostalCodeSwitch2 = parser.FindSwitch("/patientpostalcode");
            var patientPhoneSwitch2 = parser.FindSwitch("/patientphone");
            var patientEmailSwitch2 = parser.FindSwitch("/patientemail");
            var convertRawFilesSwitch = parser.FindSwitch("/convertrawfiles");
            var rawFilesPathSwitch = parser.FindSwitch("/rawfilespath");
            var indexerSwitch = parser.FindSwitch("/indexer");
            var sleepSwitch = parser.FindSwitch("/sleeptool");
            var arousalSwitch = parser.FindSwitch("/arousaltool");
            var configFileSwitch = parser.FindSwitch("/configfile");
            var printPluginsSwitch = parser.FindSwitch("/printplugins");
            var txlinkSwitch = parser.FindSwitch("/txlinkaddrootcert");
            var ipAddressSwitch = parser.FindSwitch("/ipaddress");
            var formatSwitch = parser.FindSwitch("/format");

            // Collects the first value of /exg1 through /exg13 in numeric order. Absent switches
            // leave no gap, so "/exg1 a /exg3 b" gives [a, b], and a value's position does not
            // record its switch number. Unlike ReadDataFromSwitch, a switch with several values
            // still gives its first one.
            var exgValues = new List<string>();
            for (int i = 1;
                 i <= 13;
                 i++)
            {
                var exgSwitch = parser.FindSwitch($"/exg{i}");
                if (exgSwitch?.Data != null && exgSwitch.Data.Count > 0)
                {
                    exgValues.Add(exgSwitch.Data[0]);
                }
            }

            // Same scheme for /bp1 through /bp4: at most four values, the first value of each
            // present switch, in numeric order with no gaps.
            var bpChannels = new List<string>();
            for (int i = 1;
                 i <= 4;
                 i++)
            {
                var bpChannelSwitch = parser.FindSwitch($"/bp{i}");
                if (bpChannelSwitch?.Data != null && bpChannelSwitch.Data.Count > 0)
                {
                    bpChannels.Add(bpChannelSwitch.Data[0]);
                }
            }

            settings.ExgChannelsConfigurations = exgValues;
            settings.BiPolarChannelsConfigurations = bpChannels;
            // These flags depend only on the switch being present; any values after such a switch
            // are ignored.
            settings.ShowPreferences = preferencesSwitch != null;
            settings.DeviceScan = scanSwitch != null;
            settings.Download = downloadSwitch != null;
            settings.Eject = ejectSwitch != null;
            settings.AutoDetectDevice = autoDeviceSwitch != null;
            settings.SkipPairing = skipPairingSwitch != null;
            settings.SkipPressureCalibration = skippressureCalibrationSwitch != null;
            settings.StartOnBelts = startOnBeltsSwitch != null;
            settings.RecordingPatient = patientSwitch != null;
            // ReadDataFromSwitch gives an empty string when the switch is absent or has anything
            // other than one value, so none of these fields ends up null.
            settings.RecordingPatientFirstName = ReadDataFromSwitch(patientFirstSwitch);
            settings.RecordingPatientLastName = ReadDataFromSwitch(patientLastSwitch);
            settings.RecordingPatientId = ReadDataFromSwitch(patientIdSwitch);
            settings.RecordingPatientDOB = ReadDataFromSwitch(patientDOBSwitch);
            // ReadDataFromSwitch never returns null, so ToUpper always gets a string; an absent
            // /oximeteraddress stays empty.
            settings.OximeterAddress = ReadDataFromSwitch(oximeterAdressSwitch).ToUpper();
            settings.OximeterPin = ReadDataFromSwitch(oximeterPinSwitch);
            settings.RecordingTypeName = ReadDataFromSwitch(recordingTypeNameSwitch);
            settings.DeviceProfileName = ReadDataFromSwitch(deviceProfileNameSwitch);
            settings.RecordingId = ReadDataFromSwitch(recordingIdSwitch);
            settings.RecordSound = ReadDataFromSwitch(recordSoundSwitch);
            settings.PressureType = ReadDataFromSwitch(pressureTypeSwitch);
            settings.BatteryType = ReadDataFromSwitch(batteryTypeSwitch);
            settings.Duration = ReadDataFromSwitch(durationSwitch);
            settings.StartTime = ReadDataFromSwitch(startTimeSwitch);
            settings.NumberOfNights = ReadDataFromSwitch(numberOfNightsSwitch);
            settings.PatientId = ReadDataFromSwitch(patientIdSwitch2);
            settings.PatientName = ReadDataFromSwitch(patientNameSwitch2);
            settings.PatientDateOfBirth = ReadDataFromSwitch(patientDateOfBirthSwitch2);
            settings.PatientGender = ReadDataFromSwitch(patientGenderSwitch2);
            settings.PatientWeight = ReadDataFromSwitch(patientWeightSwitch2);
            settings.PatientHeight = ReadDataFromSwitch(patientHeightSwitch2);
            settings.PatientSid = ReadDataFromSwitch(patientSidSwitch2);
            settings.PatientAddress = ReadDataFromSwitch(patientAddressSwitch2);
            settings.PatientCity = ReadDataFromSwitch(patientCitySwitch2);
            settings.PatientState = ReadDataFromSwitch(patientStateSwitch2);
            settings.PatientPostalCode = ReadDataFromSwitch(patientPostalCodeSwitch2);
            settings.PatientPhone = ReadDataFromSwitch(patientPhoneSwitch2);
            settings.PatientEmail = ReadDataFromSwitch(patientEmailSwitch2);
            // The nested conditionals give an empty string when the switch is absent or has zero
            // or several values, and its single value otherwise. An empty BasePath keeps the
            // open-recording task out of the list and stops OpenErrorLog from creating the XML
            // log.
            settings.DevicePath = deviceSwitch != null ? deviceSwitch.Data.Count == 1 ? deviceSwitch.Data[0] : string.Empty : string.Empty;
            settings.BasePath = recordingSwitch != null ? recordingSwitch.Data.Count == 1 ? recordingSwitch.Data[0] : string.Empty : string.Empty;
            settings.ShowInfo = infoSwitch != null;
            settings.Analyze = analysisSwitch != null;
            // /analysis with no name, or with more than one, still sets Analyze but leaves
            // AnalysisProtocol empty, which LorvitorAnalysisTask reports as error 200. The &&
            // keeps analysisSwitch from being read when it is null.
            settings.AnalysisProtocol = settings.Analyze && analysisSwitch.Data.Count == 1 ? analysisSwitch.Data[0] : string.Empty;
            settings.ExportGraph = graphSwitch != null;
            settings.ExportGraphConfigurationFile = settings.ExportGraph && graphSwitch.Data.Count == 1
                                                        ? graphSwitch.Data[0]
                                                        : string.Empty;
            settings.ExportReport = reportSwitch != null;
            // /report accepts up to two values, the template and then the extension: "/report
            // t.xml pdf" gives template t.xml and extension pdf, and a third value is ignored.
            // With one value the extension stays empty.
            settings.ExportReportTemplate = settings.ExportReport && reportSwitch.Data.Count > 0
                                                ? reportSwitch.Data[0]
                                                : string.Empty;
            settings.ExportReportExtension = settings.ExportReport && reportSwitch.Data.Count > 1
                                                 ? reportSwitch.Data[1]
                                                 : string.Empty;
            settings.ExportEvents = eventsSwitch != null;
            settings.ExportEventsScoring = settings.ExportEvents && eventsSwitch.Data.Count == 1
                                               ? eventsSwitch.Data[0]
                                               : string.Empty;
            // /logo only supplies a value; it sets LogoPath and has no flag of its own.
            settings.LogoPath = logoSwitch != null && logoSwitch.Data.Count == 1
                                    ? logoSwitch.Data[0]
                                    : string.Empty;
            settings.SingleDocumentExport = singleDocumentSwitch != null;
            settings.ExportStatistics = statisticsSwitch != null;
            // Null when /periods is absent or has no values. Otherwise each value goes through
            // ProcessPeriod and the ones it rejects are dropped, so a switch whose values all fail
            // gives an empty list rather than null.
            settings.Periods = periodsSwitch == null || periodsSwitch.Data.Count == 0
                                   ? null
                                   : periodsSwitch.Data.Select(ProcessPeriod).Where(p => p != null).ToList();
            settings.UseOutputFolder = outputSwitch != null;
            settings.OutputFolder = settings.UseOutputFolder && outputSwitch.Data.Count == 1
                                        ? outputSwitch.Data[0]
                                        : string.Empty;
            settings.ExportRecording = exportSwitch != null;
            settings.ExportRecordingPath = settings.ExportRecording && exportSwitch.Data.Count == 1
                                               ? exportSwitch.Data[0]
                                               : string.Empty;
            settings.ConfigureDevice = deviceConfigSwitch != null;
            settings.ConfigureDevicePath = settings.ConfigureDevice && deviceConfigSwitch.Data.Count == 1
                                               ? deviceConfigSwitch.Data[0]
                                               : string.Empty;
            settings.ConvertRawFiles = convertRawFilesSwitch != null;
            settings.RawFilesPath = ReadDataFromSwitch(rawFilesPathSwitch);
            // Unlike the other fields read with ReadDataFromSwitch, Culture and
            // ConfigurationKeyValue are null when their switch is absent, and empty when it is
            // present with zero or several values.
            settings.Culture = cultureSwitch != null ? ReadDataFromSwitch(cultureSwitch): null;
            settings.SetConfiguration = setConfigSwitch != null;
            settings.ConfigurationKeyValue = setConfigSwitch != null ? ReadDataFromSwitch(setConfigSwitch) : null;
            settings.ImportSettings = importSettingsSwitch != null;
            settings.ImportDatabase = ReadDataFromSwitch(importDbSwitch);
            settings.ImportPluginId = ReadDataFromSwitch(importPluginSwitch);
            settings.CreateDummyRecording = createSwitch != null;
            settings.DummyRecordingMetadataFilePath = settings.CreateDummyRecording && createSwitch.Data.Count == 1
                                                          ? createSwitch.Data[0]
                                                          : string.Empty;
            settings.ConfigFilePath = ReadDataFromSwitch(configFileSwitch);
            settings.RunArousalTool = arousalSwitch != null;
            settings.PrintPlugins = printPluginsSwitch != null;
            settings.RunTxLinkAddCert = txlinkSwitch != null;
            settings.IpAddress = ReadDataFromSwitch(ipAddressSwitch);
            settings.Details = detailsSwitch != null;
            settings.ExportSignal = exportSignalsSwitch != null;
            settings.SignalsToExport = ReadDataFromSwitch(signalsSwitch);
            settings.OnlyExportSignalsWithASingleSession = onlySingleSessionSignalsSwitch != null;
            settings.RunIndexer = indexerSwitch != null;
            settings.RunSleepTool = sleepSwitch != null;
            settings.Format = ReadDataFromSwitch(formatSwitch);
            settings.DisableSsi = disableSsiSwitch != null;
            settings.EnableSsi = enableSsiSwitch != null;
            settings.SsiDuration = ReadDataFromSwitch(ssiDurationSwitch);

            return settings;
        }

        /// <summary>
        /// Returns the switch's only value; an absent switch, or one with zero or two or more
        /// values, gives an empty string and never null.
        /// </summary>
        static string ReadDataFromSwitch(CommandLineParser.CommandLineEntry entry)
        {
            if (entry == null) return string.Empty;
            if (entry.Data.Count != 1) return string.Empty;
            return entry.Data[0];
        }

        /// <summary>
        /// Turns one /periods value into a Period. The value must split on '_' into exactly two
        /// parts, and DateTime.TryParse must read each part under the current culture. Any other
        /// input gives null, which the caller filters out; "a_b_c", for example, splits into three
        /// parts and is rejected at once.
        /// </summary>
        static Period ProcessPeriod(string periodString)
        {
            const bool validFormattedDate = true;
            var parts = periodString.Split('_');
            if (parts.Length != 2)
            {
                return null;
            }

            // The single & runs both TryParse calls every time, and the constant true operand does
            // not change the outcome, so the result depends only on the two parses.
            if (!(validFormattedDate &
                  DateTime.TryParse(parts.First(), out var startTime) &
                  DateTime.TryParse(parts.Last(), out var endTime)))
            {
                return null;
            }

            // The first part becomes the start and the last part the end.
            return new Period(startTime, endTime);
        }
    }
}
