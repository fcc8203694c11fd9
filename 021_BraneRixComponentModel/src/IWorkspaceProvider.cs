namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Describes an object requiring a workspace
    /// </summary>
    public interface IWorkspaceProvider
    {
        /// <summary>
        /// Set the current workspace
        /// </summary>
        /// <param name="workspace">The workspace to set</param>
        void SetWorkspace(IWorkspace workspace);
    }
}
