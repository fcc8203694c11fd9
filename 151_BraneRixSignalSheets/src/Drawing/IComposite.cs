using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Core;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    /// A graphical object that can contain other graphical objects
    /// </summary>
    public interface IComposite
    {
        /// <summary>
        /// Gets the collection of child graphics.
        /// </summary>
        IEnumerable<View> Children { get; }

        /// <summary>
        /// Occurs when one of the Children's dimensions have changed and
        /// it needs to be redrawn.
        /// </summary>
        /// <param name="view">The view that was actually updated</param>
        /// <param name="area">The new intended area for that view</param>
        /// <param name="eraseArea">The old area for that view</param>
        void ChildBoundsChanged(View view, Rectangle area, Rectangle eraseArea);

        /// <summary>
        /// The parent canvas
        /// </summary>
        Canvas Canvas { get; }

        /// <summary>
        /// Removes a view from Children; callers should not keep drawing it afterwards.
        /// </summary>
        void RemoveView(View view);
    }
}
