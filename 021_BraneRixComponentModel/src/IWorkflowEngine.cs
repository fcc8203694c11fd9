/*
 * Registry and factory for workflow protocols. It creates, adds, clones, finds by Guid or by name,
 * removes, saves and loads them. It also builds single and batch runners and raises
 * WorkflowUpdated and WorkflowRemoved. Workflows is exposed as a List rather than an array.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    public interface IWorkflowEngine
    {
        event EventHandler<WorkflowEventArgs> WorkflowUpdated;
        event EventHandler<WorkflowEventArgs> WorkflowRemoved;

        WorkflowTaskPlugins TaskPlugins { get; }

        /// <summary>
        /// Create a new workflow
        /// </summary>
        /// <param name="name">THe workflow name</param>
        /// <returns>The new workflow</returns>
        IWorkflowProtocol CreateWorkflow(String name);

        /// <summary>
        /// Add a new workflow
        /// </summary>
        /// <param name="workflow">The new workflow to add</param>
        void Add(IWorkflowProtocol workflow);

        /// <summary>
        /// Both Remove overloads report their outcome as a bool, one matching by protocol instance
        /// and the other by Guid.
        /// </summary>
        bool Remove(IWorkflowProtocol workflow);
        bool Remove(Guid id);

        List<IWorkflowProtocol> Workflows { get; }
        IWorkflowProtocol Clone(IWorkflowProtocol protocol);
        IWorkflowProtocol Find(Guid id);

        IWorkflowProtocol Find(String name);

        /// <summary>
        /// The two batch overloads differ only in the subject ID array; both take the recording
        /// inputs as an array and a logger.
        /// </summary>
        IBatchWorkflowRunner CreateBatchRunner(IWorkflowProtocol workflow, RecordingLocation[] inputs,
                                               String[] subjectIDs, ILogger logger);

        IBatchWorkflowRunner CreateBatchRunner(IWorkflowProtocol workflow, RecordingLocation[] inputs,
                                               ILogger logger);

        /// <summary>
        /// The automatic flag has a counterpart in IWorkflowRunner.IsAutomatic.
        /// </summary>
        IWorkflowRunner CreateRunner(IWorkflowProtocol workflow, ILogger logger, bool automatic);

        void Save(IWorkflowProtocol protocol);
        IWorkflowProtocol Load(String path);
    }
}
