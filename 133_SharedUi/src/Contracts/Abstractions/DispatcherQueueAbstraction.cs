/*
 * Implements IDispatcherQueue by enqueueing an async callback on the calling thread's dispatcher
 * queue.
 */
using CommunityToolkit.WinUI;
using Microsoft.UI.Dispatching;
using MiniUi.Core.Contracts.Abstractions;

namespace SharedUi.Contracts.Abstractions;

public class DispatcherQueueAbstraction : IDispatcherQueue
{
    public Task EnqueueAsync(Func<Task> action)
    {
        // The queue is looked up on every call, so it belongs to the calling thread.
        return DispatcherQueue.GetForCurrentThread().EnqueueAsync(action);
    }
}
