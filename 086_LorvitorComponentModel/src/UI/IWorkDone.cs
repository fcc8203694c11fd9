/*
 * Declares the receiver that INotifyAsynchWorkDone.NotifyWorkDone is given for a finished work
 * item.
 */
namespace Lorvitor.ComponentModel.UI
{
    public interface IWorkDone
    {
        void WorkDone(object workItem);
    }
}
