/*
 * Parameter whose value can be written into a given workspace as an untyped object.
 */
namespace Lorvitor.ApplicationModel
{
    public interface IWritableWorkspaceParameter
    {
        void SetValue(IWorkspace workspace, object value);
    }
}
