/*
 * Runs one workflow protocol over many recordings in parallel. StartAsynch queues a scan work item
 * on a SmartThreadPool work-items group, and the scan queues one Start item per matching
 * recording. Each run makes a runner from the engine, opens a workspace for the recording and runs
 * the workflow in it. It then merges the tasks' exportable items into a shared list and closes the
 * workspace. When the group goes idle, OnThreadPoolWorkDone exports the collected items and raises
 * BatchRunDone. Set ExportPath before runs begin, because each run reads it when its runner is
 * created.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
// the program's (new API) application, workspaces, scan results and plugins: Application and Workspace run the workflows
using IApplication = Lorvitor.ApplicationModel.IApplication;
using IWorkspace = Lorvitor.ApplicationModel.IWorkspace;
using IScanResult = Lorvitor.ComponentModel.IScanResult;
using IPlugin = Lorvitor.ComponentModel.IPlugin;
using Amib.Threading;

namespace BraneRix.Workflow.Engine
{
    public class BatchWorkflowRunner : IBatchWorkflowRunner, IDisposable
    {
        public event EventHandler<WorkflowRunArgs> StartingWorkflow;
        public event EventHandler<WorkflowRunArgs> StoppingWorkflow;
        public event EventHandler BatchRunDone;

        private RecordingLocation[] _inputs;
        private string[] _subjectIds;
        private IApplication _application;
        private IWorkflowEngine _engine;
        private IWorkflowProtocol _workflow;
        private List<IExportableItem> _exportables;
        private string _exportPath;
        private SmartThreadPool _threadPool;
        private IWorkItemsGroup _workItems;
        /// <summary>
        /// Shared counter for runner indexes; Run increments it before use, so the first runner
        /// gets 1.
        /// </summary>
        private int _runnerIdxCount;
        private ILogger _logger;

        /// <summary>
        /// private default constructor. just to make sure that no one calls it
        /// </summary>
        private BatchWorkflowRunner() { }

        /// <summary>
        /// constructor
        /// </summary>
        public BatchWorkflowRunner(IWorkflowProtocol workflow, ILogger logger, string[] subjectIds, IWorkflowEngine workflowEngine, IApplication application, RecordingLocation[] inputs)
        {
            this._inputs = inputs;
            this._subjectIds = subjectIds;
            this._application = application;
            this._logger = logger;
            this._engine = workflowEngine;
            this._workflow = workflow;
            this._exportables = new List<IExportableItem>();
       
            this._threadPool = new SmartThreadPool();           
            // Caps how many items of this group run at once, for example 2 on a two-core machine
            // and 4 on eight cores; the scan item itself takes one of these slots while it runs.
            this._workItems = _threadPool.CreateWorkItemsGroup(Math.Min(4, Environment.ProcessorCount));
            // Idle fires once the group has no pending or running items, which is when results are
            // exported.
            this._workItems.OnIdle += OnThreadPoolWorkDone;
        }
        /// <summary>
        /// start
        /// </summary>
        public void StartAsynch()
        {
            _logger.Info("Scanning for recordings");
            // The pair carries the input locations as First and the subject ID filter as Second.
            _workItems.QueueWorkItem(ScanForRecordings, new Pair<RecordingLocation[], string[]>(_inputs, _subjectIds));
            _workItems.Start();
        }
        /// <summary>
        /// scan for recordings
        /// </summary>
        private object ScanForRecordings(object state)
        {
            // Holds subject IDs that were already queued, so each listed subject runs once across
            // all locations; the first scan result with that ID wins.
            HashSet<string> tested = new HashSet<string>();

            Pair<RecordingLocation[], string[]> itemState = (Pair<RecordingLocation[], string[]>)state;

            // Scan results cached by directory, so several locations in the same directory trigger
            // a single recursive scan.
            Dictionary<string, IScanResult[]> recordings = new Dictionary<string, IScanResult[]>();
            foreach (RecordingLocation location in itemState.First)
            {
                IScanResult[] results = new IScanResult[0];
                if (recordings.ContainsKey(location.Directory))
                {
                    results = recordings[location.Directory];
                }
                else
                {
                    results = _application.ScanRecursive(location.Directory);
                    recordings[location.Directory] = results;
                }
                foreach (IScanResult result in results)
                {
                    // A non-empty subject list selects by subject and ignores the location's
                    // recording name; otherwise a result is queued when its recording name matches
                    // the location's, or when the location's name is "all".
                    if (itemState.Second != null && itemState.Second.Length > 0)
                    {
                        string subjectId = result.Info.SubjectInfo.ID.Trim();
                        // The scanned ID is trimmed but the listed IDs are not, and the comparison
                        // is exact; for example, the list entry "S1 " never matches a scanned
                        // "S1".
                        bool testing = !tested.Contains(subjectId) && Array.Find(itemState.Second, member => member.Equals(subjectId)) != null;
                        if (testing)
                        {
                            tested.Add(subjectId);
                            _workItems.QueueWorkItem(Start, result);
                        }
                    }
                    else if (result.Info.Storage.RecordingName == location.RecordingName || location.RecordingName == "all" )
                    {
                        _workItems.QueueWorkItem(Start, result);
                    }
                }
            }
            return null;
        }

        public void Stop()
        {
            // Cancels the group's work and raises BatchRunDone directly, without exporting
            // collected items.
            if (_workItems != null)
            {
                _workItems.Cancel(true);
                if (BatchRunDone != null)
                {
                    BatchRunDone(this, EventArgs.Empty);
                }
            }
            GC.Collect();
        }

        public void Wait()
        {
            // Blocks the caller until the group has no queued or running items.
            _workItems.WaitForIdle();
        }

        public void Dispose()
        {
            if (_workItems != null)
            {
                // Cancels outstanding work without raising BatchRunDone.
                _workItems.Cancel(true);
            }
        }

        /// <summary>
        /// start
        /// </summary>
        private object Start(object state)
        {
            IScanResult input = (IScanResult)state;
            Run(input);
            return null;
        }
        /// <summary>
        /// run 
        /// </summary>
        private void Run(IScanResult input)
        {
            IWorkflowRunner runner = _engine.CreateRunner(this._workflow, this._logger, true);
            // Runs execute concurrently: the increment is atomic, so each runner gets its own index.
            runner.RunnerIdx = System.Threading.Interlocked.Increment(ref _runnerIdxCount);
            runner.ExportPath = _exportPath;
                
            if (this.StartingWorkflow != null)
            {
                // The sender is the recording's storage info, not this batch runner.
                this.StartingWorkflow(input.Info.Storage, new WorkflowRunArgs(runner));
            }
            // Null when the workspace did not load; RunWorkspace then does nothing, but both
            // events are still raised for this recording.
            IWorkspace workspace = OpenWorkspace(input);
            // Turns a null recording name into an empty string before it is passed to
            // RunWorkspace.
            string recordingName = string.IsNullOrEmpty(input.Info.Storage.RecordingName) ? string.Empty : input.Info.Storage.RecordingName; 
            
            this.RunWorkspace(workspace, runner, recordingName);
            if (this.StoppingWorkflow != null)
            {
                this.StoppingWorkflow(input.Info.Storage, new WorkflowRunArgs(runner));
            }

            runner = null;
        }
        /// <summary>
        /// run
        /// </summary>
        private void RunWorkspace(IWorkspace workspace, IWorkflowRunner runner, string name)
        {
            if (workspace != null)
            {
                try
                {
                     
                    runner.Start(workspace);
                    runner.Logger.Info("Closing");
                    // Exportables are read only after Start returns, so only items the tasks hold
                    // at that point are collected.
                    foreach (WorkflowTask task in runner.Tasks )
                    {
                        CollectExportablesFrom(task);
                    }
                }
                finally
                {
                    // The finally block closes the workspace even when the workflow throws; Wait
                    // blocks this worker until closing completes, then any exception continues to
                    // the thread pool.
                    workspace.Close().Wait();
                }
            }
        }
        /// <summary>
        /// An item that some already collected item accepts through Join is merged into it instead
        /// of being added. This list is shared by concurrent runs, so it is locked.
        /// </summary>
        private void CollectExportablesFrom(WorkflowTask task )
        {
            // The lock covers all of a task's items, so items from concurrent runs never
            // interleave within one task's merge. The first collected item in list order whose
            // Join returns true absorbs the new item.
            lock (_exportables)
            foreach (IExportableItem item in task.ExportableItems)
            {
                bool skip = false;
                foreach (IExportableItem other in _exportables)
                {
                    if (other.Join(item))
                    {
                        skip = true;
                        break;
                    }
                }
                if (!skip)
                {
                    _exportables.Add(item);
                }
            }
        }
        /// <summary>
        /// open workspace
        /// </summary>
        private IWorkspace OpenWorkspace(IScanResult result )
        {
            if (result != null)
            {
                IWorkspace workspace = _application.NewWorkspace(true);
                // Opening is awaited synchronously on the worker thread.
                workspace.Open(result).Wait();
                // Null tells Run that there is nothing to execute for this recording.
                return (workspace != null && workspace.IsLoaded) ? workspace : null;
            }
            return null;
        }
        /// <summary>
        /// export
        /// </summary>
        private void ExportResults()
        {
            _logger.Info("Exporting Results");
            foreach (IExportableItem item in _exportables )
            {
                item.Export();
            }
        }
        /// <summary>
        /// get/set the export path
        /// </summary>
        public string ExportPath
        {
            get { return _exportPath; }
            set { _exportPath = value; }
        }

        /// <summary>
        /// Handler for the group's idle event: exports first, then signals that the batch is done.
        /// </summary>
        private void OnThreadPoolWorkDone(IWorkItemsGroup workItemsGroup)
        {
            this.ExportResults();
            _logger.Info("Finishing Batch Processing");

            if (this.BatchRunDone != null)
            {
                this.BatchRunDone(this, EventArgs.Empty);
            }
        }
    }
}
