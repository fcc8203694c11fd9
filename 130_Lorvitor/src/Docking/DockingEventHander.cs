/*
 * Callback signature taking a DockingTab and its DockClosingEventArgs.
 */
namespace Docking
{
	public delegate void DockClosingHandler(DockingTab tab, DockClosingEventArgs args);
}
