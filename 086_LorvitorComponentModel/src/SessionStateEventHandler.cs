/*
 * Handler type for the StartSession and EndSession events of IStream; the arguments arrive as
 * StreamEventArgs.
 */
namespace Lorvitor.ComponentModel
{
 	public delegate void SessionStateEventHandler(object sender, StreamEventArgs args);
}
