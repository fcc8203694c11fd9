namespace MiniUi.Core.Contracts.Abstractions
{
    /// <summary>
    /// A dispatcher queue.
    /// </summary>
    public interface IDispatcherQueue
    {
        /// <summary>
        /// Asynchronously adds an action to the queue.
        /// </summary>
        /// <param name="action">The action to add.</param>
        /// <returns>A task.</returns>
        Task EnqueueAsync(Func<Task> action);
    }
}
