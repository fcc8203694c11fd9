using System;
using System.Xml;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// An ordered list of workflow tasks with its info. It is saved to and loaded from XML.
    /// </summary>
    public interface IWorkflowProtocol
    {
        /// <summary>
        /// Retrieve the info object for this workflow.
        /// </summary>
        WorkflowProtocolInfo Info { get; }

        /// <summary>
        /// Retrieve the tasks contains by this workflow
        /// </summary>
        WorkflowTask[] Tasks { get; }

        void Add(WorkflowTask taskInfo);
        bool Remove(WorkflowTask taskInfo);
        /// <summary>
        /// Removes a task by its id. Returns false when no task matched.
        /// </summary>
        bool Remove(String id);
        /// <summary>
        /// MoveUp and MoveDown swap a task with its neighbour. The order of Tasks is the order in
        /// which they run.
        /// </summary>
        void MoveUp(WorkflowTask taskInfo);
        void MoveDown(WorkflowTask taskInfo);
        /// <summary>
        /// Needs the task plugins so that each saved task can be recreated from its type.
        /// </summary>
        void Load(WorkflowTaskPlugins plugins, XmlNode node);
        void Save(XmlWriter writer);
    }
}
