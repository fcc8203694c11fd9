/*
 * Callback through which a finished work item is reported back.
 */
namespace BraneRix.ComponentModel
{
    public interface IWorkDone
    {
        void WorkDone(object workItem);
    }
}
