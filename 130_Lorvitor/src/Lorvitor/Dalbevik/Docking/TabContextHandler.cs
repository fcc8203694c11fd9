using System.Drawing;

namespace Lorvitor.Dalbevik.Docking;

/// <summary>
/// Delegate for context menus on tab panels.
/// </summary>
public delegate void TabContextHandler(TabPanel control, Point position);
