/*
 * Runs the "/asn" export from the command line. It parses the arguments and requires exactly two
 * values after "/asn": a source folder and a destination file. It opens an error log next to the
 * destination, then checks both folders and the overwrite rule. It then starts the application,
 * opens the first LORVITOR recording found in the source folder, and exports it through the
 * "BraneRix.EDFAliceExport" plugin. Failures after the log opens are written to it as codes: 3
 * plugin missing, 4 no recording, 5 file exists without /o, 7 export failed, 8 no source folder, 9
 * no destination folder. Argument-count errors and unexpected exceptions go to the console
 * instead.
 */
using System;
using System.IO;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Viewer.ASNCommandLine
{
    static class CommandLineHandler
    {
        internal static void ProccessASNCommands(string[] args)
        {
            ProcessASNDownload(args);
        }
        internal static void ProcessASNDownload(string[] args)
        {
            ASNCommandContext context = new ASNCommandContext();
            CommandLineParser _cmdLineParser = new CommandLineParser();
            _cmdLineParser.Parse(args);

            string sourcePath = string.Empty;
            string destPath = string.Empty;
            try
            {
                #region Parse command line
                CommandLineParser.CommandLineEntry cmd = _cmdLineParser.FindSwitch("/asn");
                // The parser attaches each following non-switch argument to the last switch. For
                // example, `/asn C:\rec C:\out\a.edf /o` gives "/asn" the data [C:\rec,
                // C:\out\a.edf] and "/o" an entry of its own.
                if (cmd != null && cmd.Data.Count == 2)
                {
                    // Leftover quotes are stripped and a backslash is appended so the value names
                    // a folder. For example, "C:\rec" becomes "C:\rec\".
                    sourcePath = cmd.Data[0].Trim('"') + "\\";
                    destPath = cmd.Data[1].Trim();
                    // The log is opened before the validations so that they can record their error
                    // codes.
                    context.OpenErrorLog(destPath);
                }
                else
                {
                    // This returns before any log is opened; the finally block still runs, but
                    // CloseErrorLog has nothing to close.
                    Console.Write("Error in number of input parameters");
                    return;
                }
                #endregion

                #region Validations
                if (!Directory.Exists(sourcePath))
                {
                    context.WriteError(8, "Source folder does not exists.", string.Empty);
                    return;
                }
                // A destination without a directory part gives an empty folder name.
                // Directory.Exists returns false for it, which leads to code 9.
                if (!Directory.Exists(Path.GetDirectoryName(destPath)))
                {
                    context.WriteError(9, "Destination folder does not exists.", string.Empty);
                    return;
                }
                if (File.Exists(destPath))
                {
                    // An existing file is replaced only when "/o" is present. FindSwitch
                    // lower-cases its input, so "/O" also matches.
                    if (!_cmdLineParser.HasSwitch("/o"))
                    {
                        context.WriteError(5, "Destination file already exists and you are not allowed to overwrite.", string.Empty);
                        return;
                    }
                }
                #endregion //Validations

                // The order matters: OpenRecording needs context.Application, and ExportRecording
                // needs the workspace that OpenRecording sets.
                InitializeApplication(context);
                OpenRecording(context, sourcePath);
                ExportRecording(context, destPath);
            }
            catch (Exception ex)
            {
                Console.Write("Error: " + ex.Message);
            }
            finally
            {
                // The workspace and application are closed first, then the XML log is completed.
                context.Close();
                context.CloseErrorLog();
            }
        }

        #region Methods
        /// <summary>
        /// The data, the application settings and the application itself are initialised in that
        /// order before the application is stored on the context.
        /// </summary>
        static void InitializeApplication(ASNCommandContext context)
        {
            BraneRix.UI.Core.Application braneRix = new BraneRix.UI.Core.Application();
            braneRix.InitializeData();

            braneRix.InitializeApplicationSettings();
            braneRix.Initialize();

            context.Application = braneRix;
        }

        static void OpenRecording(ASNCommandContext context, string sourcePath)
        {
            // Scan lists every recording found in the folder. The match on "LORVITOR" below is a
            // case-sensitive substring test.
            IScanResult[] availableRecordings = context.Application.Scan(sourcePath);
            IScanResult scanResult = null;
            foreach (IScanResult result in availableRecordings)
            {
                // The first scan result whose type contains "LORVITOR" is opened; any other recording
                // type is ignored.
                if (result.ScanType.Contains("LORVITOR"))
                {
                    scanResult = result;
                    break;
                }
            }

            if (scanResult != null)
            {
                Workspace workspace = new Workspace(true, context.Application);
                workspace.AddToLibrary = false;
                workspace.Open(scanResult);
                context.Workspace = workspace;
            }
            else
            {
                context.WriteError(4, "Failed to open recording: " + sourcePath, string.Empty);
            }
        }

        /// <summary>
        /// If OpenRecording logged code 4, context.Workspace is still null. The export call then
        /// throws inside its try, so code 7 is logged as well.
        /// </summary>
        static void ExportRecording(ASNCommandContext context, string destPath)
        {
            IRecordingExport export = context.Application.Exports.GetExport("BraneRix.EDFAliceExport");
            if (export != null)
            {
                try
                {
                    // Every signal of the opened recording is exported over the workspace's active
                    // period.
                    export.Export(destPath, context.Workspace.Recording.Info,
                                    context.Workspace.Recording.Signals.ToArray(), null, context.Workspace.ActivePeriod);
                }
                catch
                {
                    context.WriteError(7, "Failed to export EDF Alice Compatibility export plugin.", string.Empty);
                }
            }
            else
            {
                context.WriteError(3, "Failed to locate EDF Alice Compatibility export plugin.", string.Empty);
            }
        }

        #endregion //Methods

    }
}
