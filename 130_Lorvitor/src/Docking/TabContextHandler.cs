/*
 * Callback signature taking a TabPanel and a Point for its position.
 */
using System.Drawing;

namespace Docking
{
	public delegate void TabContextHandler(TabPanel control, Point position);
}
