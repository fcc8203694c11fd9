/*
 * Event handler signature for session events, passing the sender and a SessionEventArgs.
 */
namespace Lorvitor.ComponentModel
{
	public delegate void SessionEventHandler(object sender, SessionEventArgs e);
}
