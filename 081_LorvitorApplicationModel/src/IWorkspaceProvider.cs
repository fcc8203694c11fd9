/*
 * Object that receives a workspace through SetWorkspace and reports a sheet name.
 */
namespace Lorvitor.ApplicationModel
{
    public interface IWorkspaceProvider
    {
        string SheetName { get; }
        void SetWorkspace(IWorkspace workspace);
    }
}
