using System;
using BraneRix.ComponentModel;

/// <summary>
/// Adds the detected markers whose duration lies within the configured limits.
/// </summary>
sealed class DurationFilterPhase : AnalysisPhase
{
    private readonly DurationDetectorSettings m_settings = null;
    private SampleBuffer m_arousalMap = null;
    private double m_progress = 0;
    private int m_sleepStage = 0;
    private int m_position = 0;
    private double m_progressIncrement = 1.0;
    private DateTime m_detectorStart = DateTime.MinValue;

    /// <summary>
    /// Implementation of the duration filter.
    /// </summary>
    /// <param name="settings">The calc settings.</param>
    /// <param name="arousalMap">The computed arousal map.</param>
    public DurationFilterPhase(DurationDetectorSettings settings, SampleBuffer arousalMap)
    {
        m_settings = settings;
        m_arousalMap = arousalMap;
    }


    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Initialize()
    {
        if (null == m_settings)
            return false;
        return true;
    }

    public override PhaseDuration Duration
    {
        get { return PhaseDuration.Constant; }
    }

    /// <summary>
    /// Filters the markers by their duration.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Process()
    {
        // Keeps markers whose duration lies between the third duration and the long duration, with
        // both ends included. Runs over all markers in a single step.
        for (int i = 0; i < m_arousalMap.MarkerCount(); i++)
        {
            Marker newMarker = m_arousalMap.GetMarker(i);
            if (newMarker.Period.Duration <= m_settings.GetLongDuration() && newMarker.Period.Duration >= m_settings.GetThirdDuration())
                Scoring.Add(newMarker);
        }

        // Completes after one pass because IsDone becomes true.
        m_progress = 1;

        return true;
    }

    /// <summary>
    /// Finalizing the instance.
    /// </summary>
    public override void Finalizing()
    {
    }

    /// <summary>
    /// Gets the progress of the phase.
    /// </summary>
    public override double Progress
    {
        get { return m_progress; }
    }

    /// <summary>
    /// Gets a value indicating whether this phase is complete.
    /// </summary>
    public override bool IsDone
    {
        get { return m_progress >= 1.0; }
    }
}
