using System;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The nice thing about interfaces, both formal (like this) and informal
    /// is that they protect you from change. If you write your plugin using this
    /// interface, it will be reusable in future version that implements the interface
    /// locally. In general, you should use informal interfaces when you can (to stay protected)
    /// and use a direct reference when accessing the Lorvitor providede implementation.
    /// </summary>
	public interface IBatchWorkflowRunner : IDisposable
    {
        /// <summary>
        /// These events are raised around each workflow in the batch, and BatchRunDone after the
        /// last.
        /// </summary>
        event EventHandler<WorkflowRunArgs> StartingWorkflow;
        event EventHandler<WorkflowRunArgs> StoppingWorkflow;
        event EventHandler BatchRunDone;

        /// <summary>
        /// StartAsynch returns at once; Wait blocks until the run ends.
        /// </summary>
        void StartAsynch();
        void Stop();
        void Wait();

	    /// <summary>
	    /// Folder where batch results are exported.
	    /// </summary>
	    string ExportPath { get; set; }
	}
}
