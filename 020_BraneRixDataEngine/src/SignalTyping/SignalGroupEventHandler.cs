/*
 * Delegate type for events that carry SignalGroupEventArgs.
 */
namespace BraneRix.DataEngine.SignalTyping
{
    public delegate void SignalGroupEventHandler(object sender, SignalGroupEventArgs e);
}
