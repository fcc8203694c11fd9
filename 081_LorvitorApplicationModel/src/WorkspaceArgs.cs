using System;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Generic event args that contains a workspace reference
    /// </summary>
    public class WorkspaceArgs : EventArgs
    {
        private IWorkspace _workspace;

        /// <summary>
        /// Event args that carry the workspace a notification refers to.
        /// </summary>
        public WorkspaceArgs(IWorkspace workspace)
        {
            _workspace = workspace;
        }

        /// <summary>
        /// The workspace referenced by these event args
        /// </summary>
        public IWorkspace Workspace { get { return _workspace; } }
    }
}
