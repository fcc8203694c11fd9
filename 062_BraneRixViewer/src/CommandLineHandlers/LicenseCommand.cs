/*
 * Applies a license from the command line: it matches the "license-upgrade" argument, starts the
 * application, reads the license identifier, fetches the license into a temp file and copies it
 * over the readable license file. Activate drives these steps through the activation info's task
 * runner, which hands each step its logger. The parse result reaches the fetch step through the
 * _parameters field, which is null when the identifier is missing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BraneRix.UI;
using BraneRix.ComponentModel;
using BraneRix.Licensing;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer.CommandLineHandlers
{
    internal class LicenseCommand : ICommandLineHandler
    {
        private const string Command = "license-upgrade";

        private BraneRix.UI.Core.Application _app;
        private string[] _args;

        List<RecordingLocation> _locations = new List<RecordingLocation>();

        private Parameters _parameters;

        private IWorkflowProtocol _workflow;

        public CommandlineActivation Activation
        {
            get { return CommandlineActivation.Compiled; }
        }

        /// <summary>
        /// Only an exact, case-insensitive match of the first argument counts here, so the
        /// "/license-upgrade" form that the parser would also take as the main command is not
        /// claimed.
        /// </summary>
        public bool CanHandle(string[] args)
        {
            if (args.Length > 0)
            {
                string first = args[0].ToLower();
                if (first == Command)
                    return true;
            }
            return false;
        }

        public CommandDescription Description
        {
            get 
            {
                string command = "upgrade license";
                string description = "Apply or upgrade license";
                string example = string.Format("{0} <license-identifier>", LicenseCommand.Command);
                CommandOption[] options = new CommandOption[] { };
                string arguments = "LICENSE-ID";
                return new CommandDescription(LicenseCommand.Command, command, description, example, arguments, options);
            }
        }

        public void Initialize(ILogger logger)
        {
            _app = new BraneRix.UI.Core.Application();
            _app.InitializeData();
            _app.InitializeApplicationSettings();
            _app.Initialize(false);
        }

        public void Finalize(ILogger logger)
        {
            _app.Close();
        }

        /// <summary>
        /// The application is initialized before the arguments are validated. The finally block
        /// closes it whether validation and activation succeeded or not, and exceptions from the
        /// license step are swallowed here.
        /// </summary>
        public void Activate(object state, CommandActivationInfo info, params string[] args)
        {
            _args = args;

            info.RunTask("Initializing", Initialize);

            try
            {
                info.RunTask("Validating Inputs", ParseParameters);
                if (_parameters != null)
                {
                    try
                    {
                        info.RunTask("License Activation", FetchAndApplyLicense);
                    }
                    catch { }
                }

            }
            finally { info.RunTask("Finalizing", this.Finalize); }
        }

        /// <summary>
        /// Any leftover temp file is removed first, so the File.Copy at the end can only find a
        /// file written by the fetch call in this run; otherwise it throws FileNotFoundException.
        /// </summary>
        private void FetchAndApplyLicense(ILogger logger)
        {
            string tempLic = Path.Combine(Path.GetTempPath(), "license.lcx");
            if (File.Exists(tempLic))
                File.Delete(tempLic);

            logger.Info("Retrieving license from server");
            Networked.FetchAndWriteEVRALIXLicense(_parameters.LicenseID, tempLic);
            logger.Info("Applying license");
            // File.Copy without the overwrite flag throws if the target exists, so an existing
            // license file is deleted before the new one is copied in.
            var licensePath = LicenseReader.ReadableLicenseFile;
            if (File.Exists(licensePath))
                File.Delete(licensePath);
            File.Copy(tempLic, licensePath);
        }

        /// <summary>
        /// Example: "license-upgrade ABC-123" stores ABC-123 as the identifier. "license-upgrade
        /// /x" or the bare command logs an error and leaves _parameters null, which makes Activate
        /// skip the license step.
        /// </summary>
        private void ParseParameters(ILogger logger)
        {
            var cmdline = new CommandLineParser(LicenseCommand.Command);
            cmdline.Parse(_args);
            bool success = true;
            _parameters = new Parameters();

            var entry = cmdline.MainEntry;
            if (entry != null)
            {
                string[] data = entry.Data.ToArray();
                if (data.Length > 0 && !data[0].StartsWith("/"))
                {
                    _parameters.LicenseID = data[0];
                }
                else
                {
                    logger.Error(string.Format("{0} is not followed by a valid license identifier", LicenseCommand.Command));
                    success = false;
                }
            }
            else
            {
                logger.Error(string.Format("{0} parameter not set", LicenseCommand.Command));
                success = false;
            }

            if (!success)
                _parameters = null;
        }

        private class Parameters
        {
            public string LicenseID { get; set; }
        }
    }
}
