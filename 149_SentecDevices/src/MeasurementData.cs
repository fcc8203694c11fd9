/*
 * Holds one measurement's summary values (timestamp, minimum, maximum, average, deviation,
 * duration and target), each read and written through a get/set method pair that stores the value
 * exactly as given.
 */
using System;

internal sealed partial class MeasurementData
{
    /// <summary>
    /// Until set, the timestamp is DateTime.MinValue and the numbers and duration are zero, so an
    /// unset value looks the same as a real zero reading.
    /// </summary>
    private DateTime timestamp;
    private double minimum;
    private double maximum;
    private double average;
    private double deviation;
    private TimeSpan duration;
    private MeasurementTarget target;

    public MeasurementData()
    {
    }

    public DateTime GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(DateTime value)
    {
        timestamp = value;
    }

    public double GetMinimum()
    {
        return minimum;
    }

    /// <summary>
    /// No setter checks values against each other, so nothing keeps minimum at or below average and
    /// maximum.
    /// </summary>
    public void SetMinimum(double value)
    {
        minimum = value;
    }

    public double GetMaximum()
    {
        return maximum;
    }

    public void SetMaximum(double value)
    {
        maximum = value;
    }

    public double GetAverage()
    {
        return average;
    }

    public void SetAverage(double value)
    {
        average = value;
    }

    public double GetDeviation()
    {
        return deviation;
    }

    public void SetDeviation(double value)
    {
        deviation = value;
    }

    public TimeSpan GetDuration()
    {
        return duration;
    }

    public void SetDuration(TimeSpan value)
    {
        duration = value;
    }

    public MeasurementTarget GetTarget()
    {
        return target;
    }

    public void SetTarget(MeasurementTarget value)
    {
        target = value;
    }
}
