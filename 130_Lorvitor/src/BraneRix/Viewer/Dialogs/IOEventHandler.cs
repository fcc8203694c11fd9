/*
 * Event callback signature that carries an IOEventArgs with the stream and operation.
 */
namespace BraneRix.Viewer.Dialogs
{
	public delegate void IOEventHandler(object sender, IOEventArgs e);
}
