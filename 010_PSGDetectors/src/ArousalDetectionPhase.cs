using System;
using System.Reflection;
using System.IO;
using BraneRix.ComponentModel;
using BraneRix.PSGDetectors;

/// <summary>
/// Performs arousal decision algorithm over available detection results.
/// </summary>
sealed class ArousalDetectionPhase : AnalysisPhase
{
    private readonly DurationDetectorSettings m_settings = null;
    private SampleBuffer m_arousalMap = null;
    private double m_progress = 0;
    private double m_progressIncrement = 1.0;
    private int m_position = 0;
    private DateTime m_detectorStart = DateTime.MinValue;
    private ArousalDetectorModel m_svmModel;
    private SignalType m_signalType;

    /// <summary>
    /// Implementation of the arousal map algorithm.
    /// </summary>
    /// <param name="settings">The calc settings.</param>
    /// <param name="arousalMap">The computed arousal map.</param>
    public ArousalDetectionPhase(DurationDetectorSettings settings, SampleBuffer arousalMap)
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

        Assembly selfAssembly = Assembly.GetExecutingAssembly();
        Stream resourceStream = selfAssembly.GetManifestResourceStream(StringResolver.DecryptString(-1696395339));
        if (resourceStream == null)
        {
            LogWarning(StringResolver.DecryptString(-1696395292), null);
            return false;
        }

        // Deserialize model
        m_svmModel = new ArousalDetectorModel(resourceStream);
        
        // Set the progress increment
        m_progressIncrement = 1.0 / (double)m_arousalMap.Count();

        // Get the signal from wich extract the features
        if (Streams.Contains(StringResolver.DecryptString(-1696395491)))
            m_signalType = Streams[StringResolver.DecryptString(-1696395491)].Source.Type;
        else if (Streams.Contains(StringResolver.DecryptString(-1696395502)))
            m_signalType = Streams[StringResolver.DecryptString(-1696395502)].Source.Type;
        else if (Streams.Contains(StringResolver.DecryptString(-1696395477)))
            m_signalType = Streams[StringResolver.DecryptString(-1696395477)].Source.Type;
        else if (Streams.Contains(StringResolver.DecryptString(-1696395488)))
            m_signalType = Streams[StringResolver.DecryptString(-1696395488)].Source.Type;

        return true;
    }

    public override PhaseDuration Duration
    {
        get { return PhaseDuration.Constant; }
    }


    /// <summary>
    /// Performs arousal decision detection.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Process()
    {
        Tuple<DateTime, int, double[]> data = m_arousalMap.GetSample(m_position);
        // Calculate arousal map
        double retValue = m_svmModel.predict(data.Item3);
        
        // Only predictions strictly above the ratio become arousals. Each arousal starts at the
        // sample time with the initial duration.
        if (retValue > m_settings.GetRatio())
        {
            // Add the period
            AddArousals(new Period(data.Item1, m_settings.GetInitialDuration()), retValue);
        }

        m_position++;

        m_progress += m_progressIncrement;
        // Returning false after the last sample means an empty map is never read. The counter is
        // set to exactly 1 because the summed increments may round below it.
        if (m_position >= m_arousalMap.Count())
        {
            m_progress = 1;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Merges the new period into the last marker when the gap between them is shorter than the
    /// second duration, so close detections become one marker that spans both. Otherwise a new
    /// marker is added.
    /// </summary>
    void AddArousals(Period range, double certainty)
    {
        if (m_arousalMap.MarkerCount() > 0)
        {
            int lastIndex = m_arousalMap.MarkerCount() - 1;
            Marker last = m_arousalMap.GetMarker(lastIndex);

            if (range.From - last.Period.To < m_settings.GetSecondDuration())
            {
                Marker combinedMarker = new Marker(Period.Union(last.Period, range), last.Key, last.Properties);
                m_arousalMap.UpdateMarker(combinedMarker, lastIndex, certainty);
                return;
            }
        }
        
        m_arousalMap.AddMarker(range,m_signalType,certainty);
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
