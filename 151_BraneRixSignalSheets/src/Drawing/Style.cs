/*
 * Declares a callback interface that receives the changed BaseStyle along with a StyleChange kind,
 * plus two enums with implicit zero-based values.
 */
using Lorvitor.ApplicationModel;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    /// Alerted when a BaseStyle is updated
    /// </summary>
    public interface IStyleParent
    {
        void Changed(BaseStyle child, StyleChange type);
    }

    public enum StyleChange
    {
        Display,
        Bounds
    }

    public enum GradientType
    {
        TwoColor,
        TwoColorBell,
        TwoColorTriangular,
        MultipleColor
    }

}
