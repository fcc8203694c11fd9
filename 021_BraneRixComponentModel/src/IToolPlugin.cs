namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A plugin that runs once as an action on a workspace rather than showing a view.
    /// </summary>
    public interface IToolPlugin : IPlugin
    {
        /// <summary>
        /// Returns true if this plugin should be available in workspace active or
        /// in all sheets
        /// </summary>
        bool IsWorkspacePlugin { get; }
        /// <summary>
        /// Runs the tool against the given workspace.
        /// </summary>
        void RunTool(IWorkspace workspace);
    }
}
