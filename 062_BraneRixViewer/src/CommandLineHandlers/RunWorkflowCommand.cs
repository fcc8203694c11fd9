/*
 * Runs a stored or file-based workflow over recording folders from the command line. Activate
 * calls the steps in a fixed order through the activation info: parse and validate the arguments,
 * start the application, turn each data path into a recording location, load the workflow, then
 * hand everything to a batch runner and block until it finishes. Each later step starts only if
 * the earlier ones left usable state in the shared fields: a non-null _parameters, a non-empty
 * _locations list and a non-null _workflow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BraneRix.UI;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer.CommandLineHandlers
{
    internal class RunWorkflowCommand : ICommandLineHandler
    {
        private BraneRix.UI.Core.Application _app;
        private string[] _args;

        List<RecordingLocation> _locations = new List<RecordingLocation>();

        private ActivationParameters _parameters;

        private IWorkflowProtocol _workflow;

        public CommandlineActivation Activation
        {
            get { return CommandlineActivation.Compiled; }
        }

        /// <summary>
        /// Both "wfl" and "/wfl" are accepted, case-insensitively, the same two forms the parser
        /// treats as the main command.
        /// </summary>
        public bool CanHandle(string[] args)
        {
            if (args.Length > 0)
            {
                string first = args[0].ToLower();
                if (first == "wfl" || first == "/wfl")
                    return true;
            }
            return false;
        }

        public CommandDescription Description
        {
            get 
            {
                string command = "run existing workflow";
                string description = "Run workflow from an existing workflow file or from an existing workflow stored by the application.";
                string example = "wfl workflow_file.xml /datapath C:\\batchrun";
                CommandOption[] options = new CommandOption[] {
                    new CommandOption("/datapath", "specifies the path of the recordings to run the workflow on"),
                    new CommandOption("/ids", "specifies the ids of the recordings to run on, seperated by ';'"),
                    new CommandOption("/outputpath", "specifies the output folder to store the results in")
                };
                string arguments = "WORKFLOW [/datapath PATH] [/ids ID1[;ID2[;..]]] [/outputpath OUTPATH]";
                return new CommandDescription("wfl", command, description, example, arguments, options);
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
            // Blocks on the task returned by Close, so the shutdown completes before control
            // returns to the caller.
            _app.Close().Wait();
        }

        /// <summary>
        /// Validation runs before the application is started, so bad arguments never initialize or
        /// close it. Failures in the later steps are swallowed by the inner catch, while Finalizing
        /// still runs from the finally block.
        /// </summary>
        public void Activate(object state, CommandActivationInfo info, params string[] args)
        {
            _args = args;

            info.RunTask("Validating Inputs", ParseParameters);
            if (_parameters != null)
            {
                try
                {
                    info.RunTask("Initializing", Initialize);

                    try
                    {
                        info.RunTask("Checking Locations", CheckLocations);
                        if (_locations.Count > 0)
                        {
                            info.RunTask("Reading Workflow", ReadWorkflow);
                            if (_workflow!=null)
                            {
                                info.RunTask("Running Workflow", RunWorkflow);
                            }
                        }

                    }
                    catch { }
                }
                finally { info.RunTask("Finalizing", this.Finalize); }
            }
        }

        private void ParseParameters(ILogger logger)
        {
            var cmdline = new CommandLineParser("wfl");
            cmdline.Parse(_args);
            bool success = true;
            _parameters = new ActivationParameters();

            var entry = cmdline.MainEntry;
            if (entry != null)
            {
                string[] data = entry.Data.ToArray();
                // A first value beginning with "/" is another switch, not a workflow, so it is
                // rejected.
                if (data.Length > 0 && !data[0].StartsWith("/"))
                {
                    _parameters.WorkflowProtocolName = data[0];
                    // An argument naming an existing file becomes the path and the name is
                    // cleared; anything else is kept as a name for the workflow engine to look up.
                    // Example: "wfl flow.xml" with flow.xml present sets the path to flow.xml.
                    if (System.IO.File.Exists(_parameters.WorkflowProtocolName))
                    {
                        _parameters.WorkflowProtocolPath = _parameters.WorkflowProtocolName;
                        _parameters.WorkflowProtocolName = string.Empty;
                    }
                }
                else
                {
                    logger.Error("wfl does not follow with a valid workflow protocol name or path");
                    success = false;
                }
            }
            else
            {
                logger.Error("wfl parameter not set");
                success = false;
            }

            if (success && cmdline.HasSwitch("/datapath"))
            {
                // Values are rejoined with spaces before splitting on ';', so a path the shell
                // split at a space is restored: "/datapath C:\My Data;D:\x" gives "C:\My Data" and
                // "D:\x". Every path must be an existing directory, and the first missing one
                // stops the check.
                var joinRet = string.Join(" ", cmdline.FindSwitch("/datapath").Data.ToArray());
                var dataRet = joinRet.Split(';');
                _parameters.InputPaths.AddRange((IEnumerable<string>)dataRet);
                foreach (var path in _parameters.InputPaths)
                {
                    if (!Directory.Exists(path))
                    {
                        logger.Error(string.Format("{0} - path not found", path));
                        success = false;
                        break;
                    }
                }

                if (success && _parameters.InputPaths.Count == 0)
                {
                    logger.Error("/datapath parameter not correctly set");
                    success = false;
                }

            }
            else if (success)
            {
                // Data paths are required, so a missing /datapath fails the whole parse.
                logger.Error("/datapath parameter not set");
                success = false;
            }

            //subject ids
            if (success && cmdline.HasSwitch("/ids"))
            {
                // IDs are rejoined and split the same way, then trimmed, so "/ids 1; 2" yields "1"
                // and "2". Without /ids the list stays empty.
                var splitRes = string.Join(" ", cmdline.FindSwitch("/ids").Data.ToArray());
                var data = splitRes.Split(';');
                var ids = from v in data select v.Trim();
                _parameters.SubjectIDs.AddRange(ids);
            }

            //output path
            if (success && cmdline.HasSwitch("/outputpath"))
            {
                // Only the first value after /outputpath is used, so unlike /datapath a path the
                // shell split at a space keeps just its first part.
                string[] data = cmdline.FindSwitch("/outputpath").Data.ToArray();
                if (data.Length > 0)
                {
                    _parameters.OutputPath = data[0];
                }
            }


            if (!success)
                _parameters = null;
        }

        /// <summary>
        /// Each validated input folder becomes one location with the "all" argument. Parsing only
        /// succeeds with at least one path, so the list is non-empty here.
        /// </summary>
        private void CheckLocations(ILogger logger)
        {
            foreach (var rec in _parameters.InputPaths)
            {
                _locations.Add(new RecordingLocation(rec, "all"));
            }
        }

        private void ReadWorkflow(ILogger logger)
        {
            try
            {
                if (!string.IsNullOrEmpty(_parameters.WorkflowProtocolPath))
                {
                    // An output path stored in the workflow file overrides any /outputpath given
                    // on the command line; a workflow found by name keeps the command-line value.
                    _workflow = _app.WorkflowEngine.Load(_parameters.WorkflowProtocolPath);
                    var outPath = _workflow.Info.OutputPath;
                    if (!string.IsNullOrEmpty(outPath))
                        _parameters.OutputPath = outPath;
                }
                else
                    _workflow = _app.WorkflowEngine.Find(_parameters.WorkflowProtocolName.Trim());
            }
            catch
            {
            }

            // Exceptions from loading are swallowed above, so a failed load and an unknown name
            // both end here with _workflow null, which makes Activate skip the run.
            if (_workflow == null)
            {
                var id = string.IsNullOrEmpty(_parameters.WorkflowProtocolPath) ? _parameters.WorkflowProtocolName
                                : _parameters.WorkflowProtocolPath;
                logger.Error(string.Format("Could not load workflow: {0}", id));
            }
        }

        private void RunWorkflow(ILogger logger)
        {
            // Without an output path, results go to a new folder under the user's documents: "My
            // Workflow Runs", then a folder named with the long date, a space and the 12-hour time
            // as hh.mm.ss.
            if (string.IsNullOrEmpty(_parameters.OutputPath))
            {
                _parameters.OutputPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                _parameters.OutputPath = Path.Combine(_parameters.OutputPath, "My Workflow Runs");
                _parameters.OutputPath = Path.Combine(_parameters.OutputPath, DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToString("hh.mm.ss"));

            }

            // A failure to create the folder is logged, and the run is abandoned before any batch
            // runner is made.
            try
            {
                if (!Directory.Exists(_parameters.OutputPath))
                    Directory.CreateDirectory(_parameters.OutputPath);
            }
            catch
            {
                logger.Error(string.Format("Could not create output path {0}", _parameters.OutputPath));
                return;
            }

            if (string.IsNullOrEmpty(_parameters.OutputPath))
            {
                logger.Error("Output path not set");
                return;
            }

            // The runner gets every location and the subject IDs, which may be empty. StartAsynch
            // followed by Wait keeps this step running until the batch is done.
            var runner = this._app.WorkflowEngine.CreateBatchRunner(_workflow,
                _locations.ToArray(), _parameters.SubjectIDs.ToArray(), logger);

            runner.ExportPath = _parameters.OutputPath;
            runner.StartAsynch();
            runner.Wait();

        }

        /// <summary>
        /// Starts every string empty and every list allocated, so later steps can test with
        /// IsNullOrEmpty and add to the lists without null checks.
        /// </summary>
        private class ActivationParameters
        {
            public ActivationParameters()
            {
                WorkflowProtocolName = string.Empty;
                WorkflowProtocolPath = string.Empty;
                OutputPath = string.Empty;
                SubjectIDs = new List<string>();
                InputPaths = new List<string>();
            }
            public string WorkflowProtocolName { get; set; }
            public string WorkflowProtocolPath { get; set; }
            public string OutputPath { get; set; }
            public List<string> SubjectIDs { get; set; }
            public List<string> InputPaths { get; set; }
        }
    }
}
