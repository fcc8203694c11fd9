using System;
using BraneRix.PSGDetectors;
using BraneRix.ComponentModel;
using FullTypes = BraneRix.ComponentModel.FullTypes;

/// <summary>
/// Scores position based on a static thowhold
/// </summary>
sealed class ManualPositionPhase : SignalAnalysisPhase
{
    private readonly ManualPositionDetectorSettings m_manualPositionSettings = null;
    private DateTime m_periodTime;
    /// <summary>
    /// Starts as Unknown so that the first classified sample closes an Unknown period from the
    /// start time when it differs.
    /// </summary>
    private MarkerType m_lastMarkerType = FullTypes.Position.Unknown;
    /// <summary>
    /// Counts the samples seen so far and is used as the stream position when a period is closed.
    /// </summary>
    private int m_position;
    private TimeSpan m_samplingInterval = TimeSpan.Zero;

    /// <summary>
    /// Implementation of the manual position detector.
    /// </summary>
    /// <param name="manualPositionSettings">The detector settings.</param>
    public ManualPositionPhase(ManualPositionDetectorSettings manualPositionSettings)
    {
        m_manualPositionSettings = manualPositionSettings;
    }

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Initialize()
    {
        if (null == m_manualPositionSettings)
            return false;

        if (false == Streams.Contains(StringResolver.DecryptString(-1696391978)))
            return false;

        Streams.Open(StringResolver.DecryptString(-1696391978));
        // The first period starts at the time of sample zero unless a session start moves it.
        m_periodTime = Streams[StringResolver.DecryptString(-1696391978)].PositionToTime(0);
        m_samplingInterval = TimeSpan.FromSeconds(1.0 / Streams[StringResolver.DecryptString(-1696391978)].SamplingRate);

        ConnectSessionEvents();

        return true;
    }

    /// <summary>
    /// Performs position detection over available epochs.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Process()
    {
        double[] readBuffer = Streams[StringResolver.DecryptString(-1696391978)].Read();

        foreach (double sample in readBuffer)
        {
            double value = (double)sample;
            
            MarkerType current = FullTypes.Position.Unknown;

            // Supine
            if(value >= m_manualPositionSettings.SupineLowValue && value <= m_manualPositionSettings.SupineHighValue)
            {
                current = FullTypes.Position.Supine;
            }
            // Left
            else if (value >= m_manualPositionSettings.LeftLowValue && value <= m_manualPositionSettings.LeftHighValue)
            {
                current = FullTypes.Position.Left;
            }
            // Right
            else if (value >= m_manualPositionSettings.RightLowValue && value <= m_manualPositionSettings.RightHighValue)
            {
                current = FullTypes.Position.Right;
            }
            // Prone
            else if (value >= m_manualPositionSettings.ProneLowValue && value <= m_manualPositionSettings.ProneHighValue)
            {
                current = FullTypes.Position.Prone;
            }
            // Upright
            else if (m_manualPositionSettings.ScoreUpright &&
                value >= m_manualPositionSettings.UprightLowValue && value <= m_manualPositionSettings.UprightHighValue)
            {
                current = FullTypes.Position.Upright;
            }

            // A marker is only written when the position changes, so a run of equal samples
            // becomes one period.
            if (false == current.IsTheSameTypeAs(m_lastMarkerType))
            {
                GeneratePositionChangeEvent();
                m_lastMarkerType = current;
            }

            m_position++;
        }

        return !Streams.IsAtEnd;
    }

    /// <summary>
    /// Closes the current period at the previous sample, because the sample that caused the change
    /// starts the next period. The position is clamped at zero for a change on the very first
    /// sample.
    /// </summary>
    private void GeneratePositionChangeEvent() 
    {
        DateTime endTime = Streams[StringResolver.DecryptString(-1696391978)].PositionToTime(
            Math.Max(0, m_position - 1));
        
        ScoreMarker(m_periodTime, endTime, m_lastMarkerType, Streams[StringResolver.DecryptString(-1696391978)].Type, TimeSpan.Zero);
        // The next period starts where this one ended, so consecutive position markers leave no
        // gap.
        m_periodTime = endTime;
    }

    /// <summary>
    /// Finalizing the instance.
    /// </summary>
    public override void Finalizing()
    {
    }

    /// <summary>
    /// Notifies the start session.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="StreamEventArgs"/> instance containing the event data.</param>
    protected override void  StartSession( object sender, StreamEventArgs args )
    {
        m_periodTime = args.Time;
    }

    /// <summary>
    /// Notifies the end session.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="StreamEventArgs"/> instance containing the event data.</param>
    protected override void EndSession(object sender, StreamEventArgs args)
    {
        // Writes the period that is still open when the session ends, since no later change would
        // close it.
        GeneratePositionChangeEvent();
    }
}
