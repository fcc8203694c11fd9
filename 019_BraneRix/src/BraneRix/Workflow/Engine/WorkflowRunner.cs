using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
// the program's (new API) application, workspaces, scan results and plugins: Application and Workspace run the workflows
using IApplication = Lorvitor.ApplicationModel.IApplication;
using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
using IScanResult = Lorvitor.ComponentModel.IScanResult;
using IPlugin = Lorvitor.ComponentModel.IPlugin;
using Strings = BraneRix.Workflow.Engine.Resources.Strings;
using Properties = BraneRix.Workflow.Engine.Properties;

namespace BraneRix.Workflow.Engine
{
    /// <summary>
    /// Runs its own clones of the protocol's tasks in list order. Each task that finishes starts
    /// the next paused one through its state-changed event.
    /// </summary>
    public class WorkflowRunner : IWorkflowRunner
    {
        private IWorkspace _workspace;
        private WorkflowProtocolInfo _protocolInfo;
        private bool _isAutomatic;
        private List<WorkflowTask> _tasks;
        private string _name;
        private Guid _protocolID;
        private string _exportPath;
        private int _runnerIdx;
        private ILogger _logger;

        public event EventHandler ActiveTaskChanged;
        /// <summary>
        /// constructor
        /// </summary>
        public WorkflowRunner(IWorkflowProtocol workflow, ILogger logger, bool automatic)
        {
            this._name = workflow.Info.Name;
            this._protocolID = workflow.Info.ID;
            this._isAutomatic = automatic;
            _protocolInfo = new WorkflowProtocolInfo();
            this._logger = logger;
            this._tasks = new List<WorkflowTask>();            
            foreach ( WorkflowTask step in workflow.Tasks){
                // Cloning keeps each runner's task state separate from the shared protocol and
                // from other runners. A step whose clone is not a WorkflowTask is added as null.
                WorkflowTask clone = step.Clone() as WorkflowTask;
                this._tasks.Add(clone);
            }
            this.WireTasks();
        }
        /// <summary>
        /// runner index
        /// </summary>
        public int RunnerIdx
        {
            get { return _runnerIdx; }
            set { _runnerIdx = value; }
        }
        /// <summary>
        /// unwire tasks
        /// </summary>
        private void UnwireTasks()
        {
            foreach ( WorkflowTask task in this._tasks )
            {
                task.StateChanged -= OnStepSateChanged;
            }
        }
       
        /// <summary>
        /// wire tasks
        /// </summary>
        private void WireTasks()
        {
            foreach (WorkflowTask task in this._tasks)
            {
                task.StateChanged += OnStepSateChanged;
            }
        }
      /// <summary>
      /// get current workspace
      /// </summary>
        public IWorkspace Workspace
        {
            get { return _workspace; }
        }
      /// <summary>
      /// returns true if workflow is automatic
      /// </summary>
        public bool IsAutomatic
        {
            get { return _isAutomatic; }
        }
        /// <summary>
        /// get/set export path
        /// </summary>
        public string ExportPath
        {
            get 
            {
                // With no export path set, output goes to the recording's own directory. That
                // needs a workspace, so reading this property before Start throws.
                if (string.IsNullOrEmpty(_exportPath))
                {
                    return this._workspace.Recording.Storage.Directory;
                }
                return _exportPath; 
            }
            set { _exportPath = value; }
        }
        /// <summary>
        /// restart function to start the workflow over again
        /// restart is setup to trigger when re-running the same workflow on the same data set
        /// </summary>
        /// <remarks>
        /// need to unwire the tasks before going throug the reset function
        /// as each task needs to trigger the next one in the list
        /// </remarks>
        public void Reset()
        {
            // The tasks are unwired during the reset so that the state changes it causes do not
            // start the next tasks. They are rewired afterwards, and the workflow is restarted
            // explicitly.
            UnwireTasks();

            string msg = string.Format("{0} {1}", Properties.Resources.Workflow, Properties.Resources.Reset);
            _logger.Info(msg);

            foreach ( WorkflowTask task in this._tasks )
            {
                task.Reset();
            }
            
            this.WireTasks();
            this.UpdateRunningStep();
        }
        /// <summary>
        /// called when a step state is changed
        /// </summary>
        private void OnStepSateChanged(object sender, EventArgs e)
        {
            WorkflowTask task = (WorkflowTask)sender;
            // Only a task reaching Done moves the workflow forward. Any other change just notifies
            // listeners.
            if (task.Status == TaskState.Done)
            {
                this.UpdateRunningStep();
            }
            if (this.ActiveTaskChanged != null)
            {
                this.ActiveTaskChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// update running step
        /// </summary>
        private void UpdateRunningStep()
        {
            WorkflowTask runningStep = this.ActiveTask;
            if (runningStep == null)
            {
                WorkflowTask next = WaitingTask;
                if (next != null)
                {
                    next.Run(this);
                } 
                else
                {
                    this.Done();
                }
            }
            else
            {
                // While a task runs, every later task is reset, so rerunning an earlier step
                // invalidates the results after it.
                int idx = _tasks.IndexOf(runningStep);
                for (int i = idx + 1; i < _tasks.Count; i++)
                {
                    WorkflowTask clean = _tasks[i];
                    clean.Reset();
                }
            }
        }
        /// <summary>
        /// get the protocol id of the workflow
        /// </summary>
        public Guid ProtocolID
        {
            get { return _protocolID; }
        }
        /// <summary>
        /// get the name of the workflow
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
        /// <summary>
        /// reutrns the active task
        /// </summary>
        public WorkflowTask ActiveTask
        {
            get
            {                
                if (_tasks != null )
                {
                    foreach (WorkflowTask step in _tasks)
                    {
                        // The first Running task is the active one. Paused tasks are the
                        // candidates to run next, in list order.
                        if (step.Status == TaskState.Running)
                        {
                            return step;
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// get the waiting task
        /// </summary>
        public WorkflowTask WaitingTask
        {
            get
            {
                foreach ( WorkflowTask step in _tasks )
                {
                    if (step.Status == TaskState.Waiting)
                    {
                        return step;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// returns the tasks
        /// </summary>
        public WorkflowTask[] Tasks
        {
            // This returns a copy, so callers cannot change the runner's own task list.
            get { return _tasks.ToArray(); }
        }
        /// <summary>
        /// returns true if any of the tasks is not done
        /// </summary>
        public bool IsRunning
        {
            get 
            {
                foreach ( WorkflowTask task in this._tasks)
                {
                    if (task.Status != TaskState.Done)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// start workflow
        /// </summary>
        public void Start(IWorkspace workspace)
        {
            _workspace = workspace;
            // From here on, log messages carry the recording name. Reset, Stop and Done log
            // through this wrapper too.
            _logger = new RecordingLogger(_logger, _workspace.Recording.Storage.RecordingName);
            Start();
        }
        /// <summary>
        /// start workflow
        /// </summary>
        private void Start()
        {
            RunNext();
        }
        /// <summary>
        /// runs next task
        /// </summary>
        private void RunNext()
        {
            // Starting again while a task is running continues that task instead of starting a new
            // one.
            WorkflowTask step = this.ActiveTask;
            if (step == null)
            {
                WorkflowTask task = this.WaitingTask;
                if (task != null)
                {
                    task.Run(this);
                }
            }
            else
            {
                _logger.Info(Strings.WorkflowContinued);
                step.Continue();
            }
        }
      
        /// <summary>
        /// Stop Workflow
        /// </summary>
        public void Stop()
        {
            WorkflowTask step = this.ActiveTask;
            if (step != null)
            {
                step.Stop();
                string msg = string.Format("{0} {1}", Properties.Resources.Workflow, Properties.Resources.Stopped);
                _logger.Info(msg);
            }
        }
        /// <summary>
        /// finish up
        /// </summary>
        private void Done()
        {
            string msg = string.Format("{0} {1}", Properties.Resources.Workflow, Properties.Resources.Done);
            _logger.Info(msg);
        }
        /// <summary>
        /// get logger
        /// </summary>
        public ILogger Logger
        {
            get { return _logger ; }
        }
    }
}
