/*
 * Carries the state that every command-line task shares: parsed settings, the application, the
 * open workspace and downloaded device information. Warnings and errors go to the log and the
 * console. They also go to an XML error log when OpenErrorLog has set one up, and CloseErrorLog
 * must then end that log so the file is a complete document. OpenRecording fills Workspace by
 * scanning the recording path, and Close shuts the workspace before the application.
 */
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Text;
using System.Threading.Tasks;
using Application = BraneRix.UI.Core.Application;

namespace Lorvitor.SelveZa.CommandLineHandlers.LorvitorCommandLineHandler
{
    public class LorvitorCommandContext : ILorvitorCommandContext
    {
        public LorvitorCommandLineSettings Settings { get; set; }
        public IApplication Application { get; set; }
        public IWorkspace Workspace { get; set; }
        public DownloadDeviceInformation DownloadDeviceInformation { get; set; }
        /// <summary>
        /// Null until OpenErrorLog succeeds; every writing method checks it, so without it output
        /// goes only to the log and the console.
        /// </summary>
        private XmlTextWriter _writer;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(LorvitorCommandContext));

        public async Task Close()
        {
            Workspace?.Close();

            if (Application != null)
            {
                await Application.Close();
            }
        }

        /// <summary>
        /// Writes each (code, message) pair in sequence order and then returns false, so a task can
        /// report and fail in one statement; an empty sequence writes nothing and still returns
        /// false.
        /// </summary>
        public bool WriteErrorsAndReturn(IEnumerable<(int, string)> failures)
        {
            foreach ((var key, var value) in failures)
            {
                WriteError(key, value, string.Empty);
            }

            return false;
        }

        public bool WriteErrorAndReturn(int code, string message)
        {
            WriteError(code, message, string.Empty);
            return false;
        }

        public void WriteWarning(string comment)
        {
            if (_writer != null)
            {
                _writer.WriteStartElement("warning");
                _writer.WriteElementString("comment", comment);
                _writer.WriteEndElement();
            }

            string warning = "Warning: Comment=" + comment;
            Logger.Warn(warning);
            Console.WriteLine(warning);
        }

        /// <summary>
        /// In the XML log each call adds an error element with code, comment and stack children
        /// inside the root errors element.
        /// </summary>
        public void WriteError(int code, string comment, string stack = "")
        {
            if (_writer != null)
            {
                _writer.WriteStartElement("error");
                _writer.WriteElementString("code", code.ToString());
                _writer.WriteElementString("comment", comment);
                _writer.WriteElementString("stack", stack);
                _writer.WriteEndElement();
            }

            Logger.Error(string.Format("Error: Code={0}, Comment={1}, Stack={2}", code, comment, stack));
            Console.WriteLine(string.Format("Error: Code={0}, Comment={1}, Stack={2}", code, comment, stack));
        }

        /// <summary>
        /// With no recording path no XML log is created. The file ErrorLog.xml is placed in the
        /// recording folder, and XmlTextWriter replaces any file already there. Any exception while
        /// creating it is swallowed, so the run goes on with log and console output.
        /// </summary>
        public void OpenErrorLog()
        {
            if (Settings == null || string.IsNullOrEmpty(Settings.BasePath))
            {
                return;
            }

            var logFileName = Path.Combine(Settings.BasePath, "ErrorLog.xml");
            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(logFileName, Encoding.UTF8);
                _writer = writer;
                _writer.WriteStartDocument();
                _writer.WriteStartElement("errors");
            }
            catch
            {
                writer?.Close();
            }
        }

        public void CloseErrorLog()
        {
            if (_writer == null)
            {
                return;
            }

            // Closes the errors root element opened in OpenErrorLog, then ends the document and
            // closes the file.
            _writer.WriteEndElement();
            _writer.WriteEndDocument();
            _writer.Close();
        }

        public void WriteToConsole(string text)
        {
            Logger.Debug(text);
            Console.WriteLine(text);
        }

        /// <summary>
        /// Returns false and opens nothing when a workspace is already loaded, and also when the
        /// scan yields no result outside the native format.
        /// </summary>
        public async Task<bool> OpenRecording()
        {
            if (Workspace != null && Workspace.IsLoaded)
            {
                return false;
            }

            var scanResults = Application.Scan(Settings.BasePath);
            // Only the first scan result whose IsNativeFormat is false is opened; any others are
            // ignored.
            var scanResult = scanResults.FirstOrDefault(result => !result.IsNativeFormat);
            try
            {
                if (scanResult != null)
                {
                    Logger.Info("Logging available files at load");
                    LogOutAvailableFiles(scanResult.Info.Storage.Directory);
                    Logger.Info("Done");
                    Workspace workspace = new Workspace(true, Application) {AddToLibrary = false};
                    if (!await workspace.Open(scanResult))
                    {
                        WriteError(4,
                                   "Failed to open recording as it is read only or corrupt: " + Settings.BasePath,
                                   string.Empty);
                        return false;
                    }

                    // Signal processing is waited for before Workspace is set, so later tasks get
                    // a fully processed recording.
                    workspace.Recording?.WaitForAllSignalProcessing();
                    Workspace = workspace;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Code 4 covers both a refused open and any exception, including one thrown while
                // listing the files.
                WriteError(4,
                           $"Failed to open recording at: {Settings.BasePath}, Ex: {ex}",
                           string.Empty);
                Logger.Error("Failed to open recording at : " + Settings.BasePath, ex);
            }

            return false;
        }

        /// <summary>
        /// Works recursively, depth first: it logs the directory name, then each of its files, then
        /// repeats this for every subdirectory.
        /// </summary>
        static void LogOutAvailableFiles(string path)
        {
            var files = Directory.GetFiles(path);
            Logger.Info($@"Directory: {Path.GetFileName(path)}");

            foreach (var file in files)
            {
                Logger.Info($"File: {Path.GetFileName(file)}");
            }

            var subDirectories = Directory.GetDirectories(path);
            foreach (var directory in subDirectories)
            {
                LogOutAvailableFiles(directory);
            }
        }
    }
}
