/// <summary>
/// Data that defines a threshold chart.
/// </summary>
internal sealed class ThresholdChartData
{
    /// <summary>
    /// The name of the selected period.
    /// </summary>
    public string SelectedPeriod;

    /// <summary>
    /// Whether show grid, false by default
    /// </summary>
    public bool ShowGrid;

    /// <summary>
    /// Whether draw border, false by default
    /// </summary>
    public bool DrawBorder;

    /// <summary>
    /// Whether show threshold, true by default
    /// </summary>
    public bool ShowThreshold;

    /// <summary>
    /// Threshold value, 90 by default
    /// </summary>
    public int ThresholdValue;

    /// <summary>
    /// Whether show legend, true by default
    /// </summary>
    public bool ShowLegend;

    /// <summary>
    /// Sets the defaults; a missing field in stored JSON keeps these values, since the object is
    /// built before fields are filled.
    /// </summary>
    public ThresholdChartData()
    {
        SelectedPeriod = string.Empty;
        ShowGrid = false;
        DrawBorder = false;
        ShowThreshold = true;
        // Threshold defaults to 90, shown along with the legend unless turned off.
        ThresholdValue = 90;
        ShowLegend = true;
    }
}
