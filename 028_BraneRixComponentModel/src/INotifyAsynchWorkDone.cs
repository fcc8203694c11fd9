/*
 * Passes a work item to an IWorkDone receiver through NotifyWorkDone.
 */
namespace BraneRix.ComponentModel
{
    public interface INotifyAsynchWorkDone
    {
        void NotifyWorkDone(IWorkDone receiver, object workItem);
    }
}
