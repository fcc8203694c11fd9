namespace BraneRix.ComponentModel
{
    public interface IWorkflowTaskEditor
    {
        /// <summary>
        /// Workspace, required for performing some operations
        /// </summary>
        Lorvitor.ApplicationModel.IWorkspace Workspace { set; }

        /// <summary>
        /// The workflow task displaying its values in this editor
        /// </summary>
        WorkflowTask Task { get; set; }

        /// <summary>
        /// When the editor window is about to close, it routes the call 
        /// through this method, which then returns true if window should close
        /// and false if not.
        /// </summary>
        /// <returns>True is editor is closing</returns>
        bool Closing();
    }
}
