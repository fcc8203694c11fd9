/*
 * Callback signature taking a DockingTab and a property name string.
 */
namespace Docking
{
	public delegate void TabChangedHandler(DockingTab tab, string property);

}
