/*
 * Declares eight named states with implicit values counting from zero, so an unset field of this
 * type holds None.
 */
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Core;
using BraneRix.SignalSheets.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Controls
{
    public enum TraceTrackingState
    {
        None,
        Drag,
        DragGroup,
        ResizeNorth,
        ResizeSouth,
        StretchGroupNorth,
        StretchNorth,
        StretchSouth
    }
}
