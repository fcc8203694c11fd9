using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Dispatcher interface for marshalling requests from worker thread to a UI thread.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>
        /// Synchronously call given method in a target thread.
        /// </summary>
        /// <param name="method">Pointer to method to call.</param>
        /// <returns>Return value from the method.</returns>
        object Invoke(Delegate method);

        /// <summary>
        /// Synchronously call given method in a target thread with parameters.
        /// </summary>
        /// <param name="method">Pointer to method to call.</param>
        /// <param name="args">Parameters given to method.</param>
        /// <returns>Return value from the method.</returns>
        object Invoke(Delegate method, object[] args);

        /// <summary>
        /// Asynchronously call given method in a target thread.
        /// You have to be watchfull on the async result to detect method completition.
        /// MAKE SURE THERE'S NO BLOCKED ASYNC RESULT LEFT AROUND!!
        /// </summary>
        /// <param name="method">Pointer to method to call.</param>
        /// <returns>Status of the call.</returns>
        IAsyncResult BeginInvoke(Delegate method);

        /// <summary>
        /// Asynchronously call given method in a target thread with parameters.
        /// You have to be watchfull on the async result to detect method completition.
        /// MAKE SURE THERE'S NO BLOCKED ASYNC RESULT LEFT AROUND!!
        /// </summary>
        /// <param name="method">Pointer to method to call.</param>
        /// <param name="args">Parameters given to method.</param>
        /// <returns>Status of the call.</returns>
        IAsyncResult BeginInvoke(Delegate method, object[] args);
    }
}
