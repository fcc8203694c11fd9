/*
 * Tracks one active/inactive flag for gRPC traffic and fires a callback only when that flag flips.
 * Calls wrapped by ExecuteAsync flip it to inactive on an RpcException, which is then rethrown,
 * and to active on success. Deputies handed out by GetDeputy flip it the same way through their
 * events. Dispose detaches from all deputies handed out so far.
 */
using Grpc.Core;

namespace MiniUi.Core.Helpers;

/// <summary>
/// This class monitors RPC connections. Convenience methods 'ObserveAsync' are provided.
/// Connection state changes are signaled through the supplied event handler delegates.
/// Any state change listeners must signal connection state changes through deputies.
/// </summary>
public class ConnectionMonitor : IDisposable
{
    private readonly Action _onConnectionBecomesActiveDelegate;
    private readonly Action _onConnectionBecomesInactiveDelegate;
    /// <summary>
    /// Starts true, so the active callback cannot fire until an inactive transition has happened
    /// first.
    /// </summary>
    private bool _connectionActive = true;
    private readonly List<ConnectionMonitorDeputy> _deputies = new();

    public ConnectionMonitor(Action onConnectionBecomesActiveDelegate, Action onConnectionBecomesInactiveDelegate)
    {
        _onConnectionBecomesActiveDelegate = onConnectionBecomesActiveDelegate;
        _onConnectionBecomesInactiveDelegate = onConnectionBecomesInactiveDelegate;
    }

    public async Task ExecuteAsync(Func<Task> action)
    {
        try
        {
            // Only RpcException counts as a lost connection; any other exception propagates
            // without changing the state and without marking it active.
            await action();
        }
        catch (RpcException)
        {
            OnConnectionInactive();
            throw;
        }
        OnConnectionActive();
    }

    public async Task<TResult> ExecuteAsync<TResult>(Func<Task<TResult>> action)
    {
        TResult retVal;
        try
        {
            retVal = await action();
        }
        catch (RpcException)
        {
            OnConnectionInactive();
            throw;
        }
        OnConnectionActive();
        return retVal;
    }

    private void OnConnectionActive()
    {
        // This guard makes the callback run once per inactive-to-active transition. For example,
        // failure, success, success fires it exactly once.
        if (_connectionActive)
        {
            return;
        }

        _connectionActive = true;
        _onConnectionBecomesActiveDelegate();
    }

    private void OnConnectionInactive()
    {
        if (!_connectionActive)
        {
            return;
        }
        _connectionActive = false;
        _onConnectionBecomesInactiveDelegate();
    }

    /// <summary>
    /// Return deputy that can be used to signal connection state to this monitor
    /// </summary>
    public ConnectionMonitorDeputy GetDeputy()
    {
        var deputy = new ConnectionMonitorDeputy();
        deputy.ConnectionInactive += OnDeputyConnectionInactive;
        deputy.ConnectionActive += OnDeputyConnectionActive;
        _deputies.Add(deputy);
        return deputy;
    }

    private void OnDeputyConnectionActive(object sender, EventArgs e)
    {
        OnConnectionActive();
    }

    private void OnDeputyConnectionInactive(object sender, EventArgs e)
    {
        OnConnectionInactive();

    }

    public void Dispose()
    {
        // Unsubscribing stops deputies from reporting to this monitor; raising their events
        // afterwards no longer reaches it.
        foreach (var deputy in _deputies)
        {
            deputy.ConnectionInactive -= OnDeputyConnectionInactive;
            deputy.ConnectionActive -= OnDeputyConnectionActive;
        }
        _deputies.Clear();
    }
}
