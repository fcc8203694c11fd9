/*
 * Runs a workflow's tasks against a workspace from Start until Stop. It exposes ActiveTask with
 * its change event, RunnerIdx and a logger.
 */
using System;

namespace BraneRix.ComponentModel
{
    public interface IWorkflowRunner
    {
        event EventHandler ActiveTaskChanged;
        WorkflowTask ActiveTask { get; }
        
        int RunnerIdx { get; set; }
        bool IsRunning { get; }
        bool IsAutomatic { get; }
        
        Guid ProtocolID { get; }

        String Name { get; }
        /// <summary>
        /// This IWorkspace comes from Lorvitor.ApplicationModel, not from BraneRix.ComponentModel.
        /// </summary>
        Lorvitor.ApplicationModel.IWorkspace Workspace { get; }

        String ExportPath { get; set; }

        WorkflowTask[] Tasks { get; }

        void Start(Lorvitor.ApplicationModel.IWorkspace workspace);
        void Stop();
        void Reset();
        ILogger Logger { get; }
    }
}
