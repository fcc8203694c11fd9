using Lorvitor.ApplicationModel;
using System.Drawing;
using System.Xml.Serialization;

namespace BraneRix.SignalSheets.Core
{
    /// <summary>
    /// Handler to be called when the bounds of the signal change.
    /// </summary>
    /// <param name="sender">Signal whose bounds changed</param>
    /// <param name="bounds">New bounds</param>
    public delegate void SignalBoundsChangedHandler(object sender, Rectangle bounds);

}
