/*
 * Add-in that registers with a workspace and its menu service, and later unregisters.
 */
namespace Lorvitor.ApplicationModel
{
    public interface IWorkspaceAddin
    {
        void Register(IWorkspace workspace, IMenuService menuService);
        void Unregister(IWorkspace workspace);
    }
}
