using Lorvitor.ApplicationModel;
using BraneRix.SignalSheets.Controls;
using BraneRix.SignalSheets.Core;
using BraneRix.UI.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
	/// Handler for the Draw event on a View
	/// </summary>
	/// <param name="view">The view the event concerns.</param>
	public delegate void ViewHandler(View view);

    /// <summary>
    /// Styling information for a graphical class
    /// </summary>
    public interface IVisual
    {
        /// <summary>
        /// Opacity.
        /// </summary>
        float Opacity { get; set; }

        /// <summary>
        /// Fill information for the shape's interior.
        /// </summary>
        BrushBase Fill { get; }

        /// <summary>
        /// Line information for the shape's outline.
        /// </summary>
        Stroke Stroke { get; }

        /// <summary>
        /// Text appearance information
        /// </summary>
        TextApperance TextStyle { get; }
    }

    /// <summary>
    /// A drawing surface that hosts layers of views.
    /// </summary>
    internal interface ICanvas : IComposite, IDisposable
    {
        /// <summary>
        /// Color the canvas is cleared to before its layers are drawn.
        /// </summary>
        Color BackColor { get; }

        Rectangle Bounds { get; set; }

        /// <summary>
        /// Raised when the canvas bounds change, so dependents can recompute their layout.
        /// </summary>
        event EventHandler CanvasBoundsChanged;

        void Clear();

        Control Container { get; set; }

        /// <summary>
        /// Builds the mouse task for a press at the given point in canvas coordinates.
        /// </summary>
        MouseTask CreateMouseTask(Point location);

        Cursor Cursor { get; set; }

        Display Display { get; set; }

        void Draw(DrawEventArgs args);

        /// <summary>
        /// Finds the view whose bounds contain the point, or null when none does.
        /// </summary>
        View FindEnclosingView(Point location);

        void Focus();

        void ForceScreenUpdate();

        Layers Layers { get; }

        /// <summary>
        /// Area taken up by the layers inside the canvas bounds.
        /// </summary>
        Rectangle LayersBounds { get; }

        int LayersHeight { get; set; }

        /// <summary>
        /// Vertical position where the layers begin, together with LayersViewPadding and
        /// ViewStartPosY.
        /// </summary>
        int LayersStartPos { get; }

        int LayersViewPadding { get; }

        void MouseLeave();

        View MouseOverView { get; set; }

        void Redraw();

        /// <summary>
        /// Redraws a single child instead of the whole canvas.
        /// </summary>
        void RefreshChild(View child);

        void RefreshChildBounds(Rectangle bounds);

        event EventHandler<ScrollOffsetArgs> ScrollOffsetChanged;

        event EventHandler SetFocus;

        /// <summary>
        /// Sets the horizontal scroll position; kept as a long because sheet positions can exceed
        /// the int range.
        /// </summary>
        void SetXLocation(long xLocation);

        Size Size { get; set; }

        void UpdatePixelBounds();

        int ViewStartPosY { get; }

        long XLocation { get; set; }

        int YLocation { get; set; }
    }
}
