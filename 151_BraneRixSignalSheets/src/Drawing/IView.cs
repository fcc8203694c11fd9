using log4net;
using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Core;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    /// Defines the physical bounds of an object.  Not responsible for drawing.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// Bounds in pixels, used for hit testing and layout.
        /// </summary>
        Rectangle Bounds { get; set; }
    }
}
