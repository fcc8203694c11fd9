/*
 * Runs delegates: Invoke returns an object, BeginInvoke an IAsyncResult, and each comes with and
 * without an argument array.
 */
namespace BraneRix.ComponentModel
{
    public interface IDispatcher
    {
        object Invoke(System.Delegate method);

        object Invoke(System.Delegate method, object[] args);

        System.IAsyncResult BeginInvoke(System.Delegate method);

        System.IAsyncResult BeginInvoke(System.Delegate method, object[] args);
    }
}
