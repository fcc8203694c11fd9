/*
 * Plugin that runs a tool against a workspace, optionally with its UI suppressed.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public interface IToolPlugin : IPlugin
    {
        bool IsWorkspacePlugin { get; }
        void RunTool(IWorkspace workspace, bool supressUI = false);
        bool Visible { get; }
    }
}
