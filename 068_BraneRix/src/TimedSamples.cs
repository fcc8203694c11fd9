using System;

/// <summary>
/// A block of float samples together with its start time and estimated end time.
/// </summary>
sealed class TimedSamples
{
    DateTime dataStart;
    DateTime dataEnd;
    float[] data;

    public TimedSamples()
    {
    }

    /// <summary>
    /// First sample of data present
    /// </summary>
    public DateTime Start
    {
        get { return dataStart; }
        set { dataStart = value; }
    }

    /// <summary>
    /// Last estimated time associated with the data in this object.
    /// </summary>
    public DateTime End
    {
        get { return dataEnd; }
        set { dataEnd = value; }
    }

    public float[] Values
    {
        get { return data; }
        set { data = value; }
    }
}
