/*
 * Defines the abstract brush style that turns a fill into a GDI+ Brush for a given area and
 * opacity, and lets it merge with another style only when that style is also a brush.
 */
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.SignalSheets.Drawing
{
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes",
        Justification = "The abstract methods are implemented in the final classes produced in our toolset.")]
    public abstract class BrushBase : BaseStyle
    {
        /// <summary>
        /// Shared fallback instance built as a SolidFill.
        /// </summary>
        internal static readonly BrushBase Empty = new SolidFill();

        protected BrushBase()
        {
        }

        public abstract Brush ToBrush(RectangleF bounds, float opacity);

        public abstract float Opacity { get; set; }
        public abstract bool OpacityIsSet { get; }
        public abstract void ResetOpacity();

        protected internal abstract PenType PenType { get; }

        public abstract bool Equivalent(BrushBase BrushBase);

        public abstract Color GetFillColor();

        public override BaseStyle Union(BaseStyle otherStyle)
        {
            // Any non-brush style is ignored and this brush is returned unchanged; a brush goes to
            // the typed Union overload.
            return otherStyle is BrushBase? Union((BrushBase)otherStyle) : this;
        }

        public abstract BrushBase Union(BrushBase otherStyle);

        public override void Dispose()
        {
            base.Dispose();
        }

    }
}
