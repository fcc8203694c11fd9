/*
 * Register receives a workspace and a menu service; Unregister receives only the workspace.
 */
namespace BraneRix.ComponentModel
{
    public interface IWorkspaceAddin 
    {
        void Register(IWorkspace workspace, IMenuService menuService);
        void Unregister(IWorkspace workspace);
    }
}
