using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using FullTypes = BraneRix.ComponentModel.FullTypes;

/// <summary>
/// Contains the periods calculated by the clip signal contour phase for soft reject of
/// certain composite detectors.
/// </summary>
sealed class ArtifactDetectionPhase : SignalAnalysisPhase
{
    private readonly string m_signalID;
    private ThresholdRangeLocator m_detector;
    
    public ArtifactDetectionPhase(string signalID)
    {
        m_signalID = signalID;
    }

    private IStream BaseStream
    {
        get { return Streams[m_signalID]; }
    }

    private void OnPeakPeriodFound(object sender, EventArgs<IndexRange> e)
    {
        Period period = new Period(BaseStream.PositionToTime(e.Data.FirstIndex), BaseStream.PositionToTime(e.Data.LastIndex));
        Scoring.Add(new Marker(period, FullTypes.Signal.Artifact, BaseStream.Type, null));
    }

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Initialize()
    {
        if (false == Streams.Contains(m_signalID))
            return false;

        Streams.Open(m_signalID);
        
        // Finds stretches within 0 to 0, that is a flat signal, using a length of five seconds of
        // samples rounded up.
        m_detector = new ThresholdRangeLocator(0.0, 0.0, 
            /* getLongestRange */(long)Math.Ceiling(5.0 * BaseStream.SamplingRate), ThresholdRangeLocator.LocateOption.Within);
        m_detector.PeriodFound += new EventHandler<EventArgs<IndexRange>>(OnPeakPeriodFound);
        ConnectSessionEvents();

        return true;
    }

    /// <summary>
    /// Performs clipped signal contour detection.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Process()
    {
        double[] samples = BaseStream.Read();
        if (samples.Length > 0)
            m_detector.Process(samples);
        // The detector is finalized only once, when the stream reaches its end.
        if (false == BaseStream.IsAtEnd)
            return true;

        m_detector.Finalize(BaseStream.Position);

        return false;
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
    protected override void StartSession(object sender, StreamEventArgs args)
    {
        m_detector.Initialize(args.Position);
    }

    /// <summary>
    /// Notifies the end session.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="StreamEventArgs"/> instance containing the event data.</param>
    protected override void EndSession(object sender, StreamEventArgs args)
    {
        m_detector.Finalize(args.Position);
    }
}
