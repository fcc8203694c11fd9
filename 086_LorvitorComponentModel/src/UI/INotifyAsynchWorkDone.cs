/*
 * Declares passing a finished work item to an IWorkDone receiver.
 */
namespace Lorvitor.ComponentModel.UI
{
    public interface INotifyAsynchWorkDone
    {
        void NotifyWorkDone(IWorkDone receiver, object workItem);
    }
}
