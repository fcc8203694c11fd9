/*
 * Drives a Lorvitor command-line run from parsing to clean-up. HandleCommandLine turns the
 * switches into settings through ProcessCommandLine and opens the error log. It then chooses tasks
 * with InitializeTasks, builds the host application and runs the tasks against one shared context.
 * The first task that returns false or throws ends the run. The finally block always calls the log
 * and context close steps, including when parsing returned no settings.
 */
using System;
using System.Collections.Generic;
using BraneRix.UI.Core;
using BraneRix.DataEngine;
using BraneRix.Cryptography;
using Microsoft.Win32;
using BraneRix.ApplicationModel;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal static class LorvitorCommands
    {
        public static void HandleCommandLine(string[] args)
        {
            // This global is set before the application is built and before any task runs, so it
            // is already in place when analysis starts.
            BraneRix.ComponentModel.Constants.Settings.MinimumAnalysisRegionDuration = 0;

            LorvitorCommandContext context = new LorvitorCommandContext();

            List<LorvitorCommandLineTask> tasks = new List<LorvitorCommandLineTask>();


            try
            {
                context.Settings = ProcessCommandLine(args);

                // A null result means no option followed "/lorvitor". Nothing is opened in that
                // case, so returning is enough and the finally block still runs.
                if (context.Settings == null)
                {
                    Console.WriteLine("No command option selected, exiting.");
                    return;
                }

                // The log needs Settings.BasePath, so it is opened after parsing. Errors raised
                // while building the application are then logged too.
                context.OpenErrorLog();

                // Tasks are chosen before the application exists. Their order comes from
                // InitializeTasks, not from the order in which the switches were typed.
                InitializeTasks(context, tasks);

                InitializeApplication(context);


                foreach (LorvitorCommandLineTask task in tasks)
                {
                    try
                    {
                        // A task that returns false ends the loop, and the tasks after it never
                        // run.
                        if (!task.ExecuteWithOutput(context))
                        {
                            break;
                        }
                    }
                    catch (Exception exception)
                    {
                        // An exception from one task is logged with code 0 and its stack trace,
                        // and also ends the loop, just as a false result does.
                        context.WriteError(0, exception.Message, exception.StackTrace);
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures outside the task loop, in parsing or application start-up, are logged
                // here with code 0.
                context.WriteError(0, exception.Message, exception.StackTrace);
            }
            finally
            {
                // The log is finished first, so its root element is closed even if closing the
                // workspace or application then throws.
                context.CloseErrorLog();
                context.Close();
            }
        }


        /// <summary>
        /// The order of these checks is the run order: preferences, device scan, download, open
        /// recording, info, analysis, report, graph, statistics, recording export, device
        /// configuration, eject. Opening the recording therefore comes before info, analysis and
        /// every export.
        /// </summary>
        private static void InitializeTasks(LorvitorCommandContext context, List<LorvitorCommandLineTask> tasks)
        {
            if (context.Settings.ShowPreferences)
            {
                tasks.Add(new LorvitorPreferencesTask());
            }

            // Either /scan or /autodetectdevice adds the scan task, and it is added once even when
            // both are given.
            if (context.Settings.DeviceScan || context.Settings.AutoDetectDevice)
            {
                tasks.Add(new LorvitorScanDevicesTask());
            }

            if (context.Settings.Download)
            {
                tasks.Add(new LorvitorDownloadTask());
            }

            // The recording is opened only when /recording had exactly one value, since BasePath
            // is empty otherwise.
            if (!string.IsNullOrEmpty(context.Settings.BasePath))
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
        }

        /// <summary>
        /// Builds the application that tasks reach through context.Application. It is stored only
        /// after all three initialisation calls return, so if one throws, Application stays null
        /// and Close skips it.
        /// </summary>
        private static void InitializeApplication(LorvitorCommandContext context)
        {
            BraneRix.UI.Core.Application application = new BraneRix.UI.Core.Application();

            application.InitializeData();

            application.InitializeApplicationSettings();

            application.Initialize(false);

            context.Application = application;
        }

        /// <summary>
        /// Builds the settings from the switches. Returns null when nothing besides "/lorvitor" was
        /// given.
        /// </summary>
        private static LorvitorCommandSettings ProcessCommandLine(string[] args)
        {
            LorvitorCommandSettings settings = new LorvitorCommandSettings();

            CommandLineParser m_Parser = new CommandLineParser();
            m_Parser.Parse(args);

            // Fewer than two entries means "/lorvitor" alone.
            if (m_Parser.Entries.Length < 2)
            {
                return null;
            }

            // SCAN, DEVICE, DOWNLOAD, EJECT, RECORDING, ANALYSIS, REPORT, STATISTICS, GRAPH, EXPORT, OUTPUT
            CommandLineParser.CommandLineEntry scan_entry = m_Parser.FindSwitch("/scan");
            // Each lookup returns null when its switch is absent, and the null checks below turn
            // that into the flags.
            CommandLineParser.CommandLineEntry device_entry = m_Parser.FindSwitch("/device");
            CommandLineParser.CommandLineEntry autodetect_entry = m_Parser.FindSwitch("/autodetectdevice");
            CommandLineParser.CommandLineEntry configure_entry = m_Parser.FindSwitch("/configure");
            CommandLineParser.CommandLineEntry download_entry = m_Parser.FindSwitch("/download");
            CommandLineParser.CommandLineEntry eject_entry = m_Parser.FindSwitch("/eject");
            CommandLineParser.CommandLineEntry recording_entry = m_Parser.FindSwitch("/recording");
            CommandLineParser.CommandLineEntry analysis_entry = m_Parser.FindSwitch("/analysis");
            CommandLineParser.CommandLineEntry report_entry = m_Parser.FindSwitch("/report");
            CommandLineParser.CommandLineEntry statistics_entry = m_Parser.FindSwitch("/statistics");
            CommandLineParser.CommandLineEntry graph_entry = m_Parser.FindSwitch("/graph");
            CommandLineParser.CommandLineEntry export_entry = m_Parser.FindSwitch("/export");
            CommandLineParser.CommandLineEntry graphwidth_entry = m_Parser.FindSwitch("/graphwidth");
            CommandLineParser.CommandLineEntry output_entry = m_Parser.FindSwitch("/output");
            CommandLineParser.CommandLineEntry ignoreupright_entry = m_Parser.FindSwitch("/ignoreupright");

            CommandLineParser.CommandLineEntry info_entry = m_Parser.FindSwitch("/info");
            CommandLineParser.CommandLineEntry logo_entry = m_Parser.FindSwitch("/logo");
            CommandLineParser.CommandLineEntry preferences_entry = m_Parser.FindSwitch("/preferences");



            // Flags only test whether a switch is present. Most value options need exactly one
            // value: "/device a b" and a bare "/device" both leave DevicePath empty.
            settings.ShowPreferences = preferences_entry != null;
            settings.DeviceScan = scan_entry != null;
            settings.Download = download_entry != null;
            settings.Eject = eject_entry != null;
            settings.AutoDetectDevice = autodetect_entry != null;
            settings.DevicePath = device_entry != null ? (device_entry.Data.Count == 1 ? device_entry.Data[0] : string.Empty) : string.Empty;
            settings.BasePath = recording_entry != null ? (recording_entry.Data.Count == 1 ? recording_entry.Data[0] : string.Empty) : string.Empty;
            settings.ShowInfo = info_entry != null;
            settings.Analyze = analysis_entry != null;
            // The flag is tested first, so && short-circuits and analysis_entry is not read when
            // the switch is absent. The same pattern guards graph, report, output, export and
            // configure.
            settings.AnalysisProtocol = settings.Analyze && analysis_entry.Data.Count == 1 ? analysis_entry.Data[0] : string.Empty;
            settings.ExportGraph = graph_entry != null;
            settings.ExportGraphTemplate = settings.ExportGraph && graph_entry.Data.Count == 1 ? graph_entry.Data[0] : string.Empty;
            settings.ExportReport = report_entry != null;
            // /report reads up to two values by position. "/report tpl pdf" gives template "tpl"
            // and extension "pdf". A single value leaves the extension empty, and any further
            // values are ignored.
            settings.ExportReportTemplate = settings.ExportReport && report_entry.Data.Count > 0 ? report_entry.Data[0] : string.Empty;
            settings.ExportReportExtension = settings.ExportReport && report_entry.Data.Count > 1 ? report_entry.Data[1] : string.Empty;
            settings.LogoPath = logo_entry != null && logo_entry.Data.Count == 1 ? logo_entry.Data[0] : string.Empty;
            settings.ExportStatistics = statistics_entry != null;
            settings.UseOutputFolder = output_entry != null;
            settings.OutputFolder = settings.UseOutputFolder && output_entry.Data.Count == 1 ? output_entry.Data[0] : string.Empty;
            settings.ExportRecording = export_entry != null;
            settings.ExportRecordingPath = settings.ExportRecording && export_entry.Data.Count == 1 ? export_entry.Data[0] : string.Empty;
            settings.IgnoreUpright = ignoreupright_entry != null;
            settings.ConfigureDevice = configure_entry != null;
            settings.ConfigureDevicePath = settings.ConfigureDevice && configure_entry.Data.Count == 1 ? configure_entry.Data[0] : string.Empty;


            // Only a single value that int.TryParse accepts replaces the default. "/graphwidth
            // 1024" gives 1024, while "/graphwidth wide" keeps 700.
            if (graphwidth_entry != null && graphwidth_entry.Data.Count == 1)
            {
                int width = 700;

                if (int.TryParse(graphwidth_entry.Data[0], out width))
                {
                    settings.GraphWidth = width;
                }
            }
            
            return settings;
        }


        
    }
}
