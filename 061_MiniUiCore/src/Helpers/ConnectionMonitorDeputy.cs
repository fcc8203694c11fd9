namespace MiniUi.Core.Helpers;

/// <summary>
/// This class can be used to signal connection state changes to the <see cref="ConnectionMonitor"/>.
/// </summary>
public class ConnectionMonitorDeputy
{
    public event EventHandler ConnectionActive;
    public event EventHandler ConnectionInactive;

    /// <summary>
    /// Does nothing when no monitor has subscribed.
    /// </summary>
    public void InformConnectionActive()
    {
        ConnectionActive?.Invoke(this, EventArgs.Empty);
    }
    
    public void InformConnectionInactive()
    {
        ConnectionInactive?.Invoke(this, EventArgs.Empty);
    }
}
