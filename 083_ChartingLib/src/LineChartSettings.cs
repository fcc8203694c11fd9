using System.Drawing;

/// <summary>
/// Settings of a line chart.
/// </summary>
internal sealed class LineChartSettings
{
    /// <summary>
    /// InputSignal group name
    /// </summary>
    public string InputSignalGroup;

    /// <summary>
    /// HTML color string
    /// </summary>
    public string SignalColor;

    /// <summary>
    /// Whether scale the value axis automatically, false by default
    /// </summary>
    public bool AutoScale;

    /// <summary>
    /// Low value of y axis area
    /// </summary>
    public double AxisLow;

    /// <summary>
    /// High value of y axis area
    /// </summary>
    public double AxisHigh;

    /// <summary>
    /// Whether show x axis, true by default
    /// </summary>
    public bool ShowXAxis;

    /// <summary>
    /// Whether show y axis
    /// </summary>
    public bool ShowYAxis;

    /// <summary>
    /// Whether show y axis label
    /// </summary>
    public bool ShowYLabel;

    /// <summary>
    /// Whether draw border, false by default
    /// </summary>
    public bool DrawBorder;

    /// <summary>
    /// Whether draw percentage value under this chart
    /// </summary>
    public bool DrawContentLabel;

    /// <summary>
    /// Label of the color map
    /// </summary>
    public string ColorMapLabel;

    /// <summary>
    /// The name of the selected period.
    /// </summary>
    public string SelectedPeriod;

    /// <summary>
    /// Default y range is 80 to 110, used only while AutoScale is false, which is the default here.
    /// </summary>
    public LineChartSettings()
    {
        InputSignalGroup = string.Empty;
        // Gray stored as an HTML color string so it survives JSON storage.
        SignalColor = ColorTranslator.ToHtml(Color.Gray);
        AutoScale = false;
        AxisLow = 80.0;
        AxisHigh = 110.0;
        ShowXAxis = true;
        ShowYAxis = true;
        ShowYLabel = false;
        DrawBorder = false;
        // The percentage label under the chart is drawn by default.
        DrawContentLabel = true;
        ColorMapLabel = string.Empty;
        SelectedPeriod = string.Empty;
    }
}
