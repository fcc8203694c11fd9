/*
 * A signal view that adds a colormap index, a z-axis range that can only be set as a low and high
 * pair, a unit and major grid lines.
 */
#region Namespaces



#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Sheet View interface
    /// </summary>
    public interface ISignal3DView : ISignalView
    {
        int Colormap { get; set; }

        double ZAxisLow { get; }
        double ZAxisHigh { get; }
        void SetZAxisLowHigh(double low, double high);
        string ZAxisUnit { get; set; }
        bool ShowMajorGridLines { get; set;}
    }
}
