/*
 * Writes a value for a given workspace; this interface does not extend IWorkspaceParameter.
 */
namespace BraneRix.ComponentModel
{
    public interface IWritableWorkspaceParameter 
    {
        void SetValue(IWorkspace workspace, object value);
    }
}
