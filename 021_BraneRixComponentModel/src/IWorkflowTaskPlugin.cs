using System;
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A plugin that adds a kind of workflow task, with its own run wizard and edit editor.
    /// </summary>
    public interface IWorkflowTaskPlugin : Lorvitor.ComponentModel.IPlugin
    {
        /// <summary>
        /// Retrieve the category name for the task
        /// </summary>
        String Category { get; }

        /// <summary>
        /// Create an instance of the task containing the code to run.
        /// </summary>
        /// <returns>The new task instance</returns>
        WorkflowTask CreateTask();

        /// <summary>
        /// Create the UI for running the task in consideration of the current workspace.
        /// </summary>
        /// <returns>The UI</returns>
        Control CreateWizard();

        /// <summary>
        /// Create the UI for informating a task on editing a given type.
        /// </summary>
        /// <returns>The UI for editing task</returns>
        Control CreateEditor();
        
    }
}
