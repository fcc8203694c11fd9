/*
 * Callback signature taking a single TabPanel and returning nothing.
 */
namespace Docking
{
	public delegate void NewTabHandler(TabPanel control);
}
