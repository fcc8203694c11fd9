/*
 * Holds the state that every Lorvitor task shares: the parsed settings, the host application, the
 * open workspace and an optional XML error log. LorvitorCommands sets Settings, opens the log and
 * sets Application before any task runs. Tasks then read Workspace or set it through
 * OpenRecording. At the end, CloseErrorLog and then Close release the log, the workspace and the
 * application. WriteError always writes to the console, and also writes to the log file while one
 * is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.Viewer.CommandLineHandlers.LorvitorCommandLineHandler
{
    internal class LorvitorCommandContext
    {
        internal LorvitorCommandSettings Settings
        {
            get;
            set;
        }

        internal IApplication Application
        {
            get;
            set;
        }

        internal IWorkspace Workspace
        {
            get;
            set;
        }


        /// <summary>
        /// The workspace is closed before the application that created it. Either one may be null
        /// if start-up stopped early.
        /// </summary>
        internal void Close()
        {
            if (Workspace != null)
            {
                Workspace.Close();
            }

            if (Application != null)
            {
                Application.Close();
            }
        }

        /// <summary>
        /// This stays null until OpenErrorLog sets it. While it is null, errors reach the console
        /// only.
        /// </summary>
        private XmlTextWriter _writer;

        /// <summary>
        /// Each call adds one error element, holding code, comment and stack children, inside the
        /// root errors element. The stack defaults to empty for errors that come from checks rather
        /// than exceptions.
        /// </summary>
        internal void WriteError(int code, string comment, string stack = "")
        {
            if (_writer != null)
            {
                _writer.WriteStartElement("error");

                _writer.WriteElementString("code", code.ToString());

                _writer.WriteElementString("comment", comment);

                _writer.WriteElementString("stack", stack);

                _writer.WriteEndElement();
            }

            Console.WriteLine(string.Format("Error: Code={0}, Comment={1}, Stack={2}", code.ToString(), comment, stack));
        }
        
        /// <summary>
        /// The log goes in the recording folder as ErrorLog.xml. Without a BasePath, no file is
        /// created.
        /// </summary>
        internal void OpenErrorLog()
        {
            if (Settings == null || string.IsNullOrEmpty(Settings.BasePath))
            {
                return;
            }

            string errorLogPath = Path.Combine(Settings.BasePath, "ErrorLog.xml");

            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(errorLogPath, Encoding.UTF8);

                _writer = writer;

                _writer.WriteStartDocument();

                _writer.WriteStartElement("errors");
            }
            catch
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }


        /// <summary>
        /// This ends the root element opened in OpenErrorLog and closes the file. It must run once,
        /// after the last WriteError.
        /// </summary>
        internal void CloseErrorLog()
        {
            if (_writer != null)
            {
                _writer.WriteEndElement();
                _writer.WriteEndDocument();
                _writer.Close();
            }
        }

        internal void WriteToConsole(string text)
        {
            Console.WriteLine(text);
        }

        

        /// <summary>
        /// An already loaded workspace is reused. Otherwise the BasePath folder is scanned, and the
        /// first result that is not in native format is taken as the recording.
        /// </summary>
        internal void OpenRecording()
        {
            if (Workspace != null && Workspace.IsLoaded)
            {
                return;
            }

            IScanResult[] results = Application.Scan(Settings.BasePath);

            IScanResult recordingResult = null;

            foreach (var result in results)
            {
                if (!result.IsNativeFormat)
                {
                    recordingResult = result;
                    break;
                }
            }

            try
            {
                if (recordingResult != null)
                {
                    Workspace workspace = new Workspace(true, Application) { AddToLibrary = false };

                    workspace.Open(recordingResult);

                    // Workspace is assigned only after Open returns. If Open throws, the property
                    // is left as it was.
                    Workspace = workspace;

                    if (Settings.IgnoreUpright)
                    {
                        Workspace.Recording.Info.IncludeUprightPosition = Settings.IgnoreUpright;
                    }

                    return;
                }
            }
            catch (Exception)
            {
            }

            // This is reached both when the scan found no non-native result and when opening
            // threw. Both cases give error 4.
            WriteError(4, "Failed to open recording: " + Settings.BasePath);
        }

        /// <summary>
        /// Returns an empty array when no workspace is loaded. Otherwise it returns the night
        /// periods found inside the current active period.
        /// </summary>
        internal IEnumerable<Period> GetNightPeriods()
        {
            if (Workspace == null || !Workspace.IsLoaded)
            {
                return new Period[0];
            }
            
            Days.From(Workspace.Periods.Active);

            Periods p = Workspace.Recording.Signals.GetNightPeriods(Workspace.Periods.Active);

            return p.Periods;
        }
    }
}
