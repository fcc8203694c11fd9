/// <summary>
/// Provides the ability to hold multiple threshold variables.
/// </summary>
sealed class TimedRangeSettings
{
    /// <summary>
    /// Chains to the three-argument constructor with 25.0 and 3.0, the same values as the field
    /// initializers.
    /// </summary>
    public TimedRangeSettings(double contourThreshold) : this(contourThreshold, 25.0, 3.0) { }

    /// <summary>
    /// This 4.0 initializer is always overwritten, because every constructor path assigns
    /// m_contourThreshold.
    /// </summary>
    double m_contourThreshold = 4.0;
    
    double m_peakMax = 25.0;

    double m_peakMin = 3.0;

    public TimedRangeSettings(double contourThreshold, double peakMax, double peakMin)
    {
        m_contourThreshold = contourThreshold;
        m_peakMax = peakMax;
        m_peakMin = peakMin;
    }

    /// <summary>
    /// First, Second and Third map to the contour threshold, peakMax and peakMin.
    /// </summary>
    public double GetFirstValue()
    {
        return m_contourThreshold;
    }

    public void SetFirstValue(double value)
    {
        m_contourThreshold = value;
    }

    public double GetSecondValue()
    {
        return m_peakMax;
    }

    public void SetSecondValue(double value)
    {
        m_peakMax = value;
    }

    public double GetThirdValue()
    {
        return m_peakMin;
    }

    public void SetThirdValue(double value)
    {
        m_peakMin = value;
    }
}
