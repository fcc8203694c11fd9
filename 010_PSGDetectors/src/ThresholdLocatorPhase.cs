using System;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

sealed class ThresholdLocatorPhase : SignalAnalysisPhase
{
    private readonly ScoringContext m_context;
    private StaticThresholdLocator m_detector;

    public ThresholdLocatorPhase(ScoringContext context)
    {
        m_context = context;
    }

    public override PhaseDuration Duration
    {
        get { return PhaseDuration.Variable; }
    }

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Initialize()
    {
        if (false == Streams.Contains(StringResolver.DecryptString(-1696396790)))
            return false;

        Streams.Open(StringResolver.DecryptString(-1696396790));
        // Values above 0.5 that last at least 0.5 s are found, with gaps up to 10 s bridged and no
        // upper limit on length.
        m_detector = new StaticThresholdLocator(0.5, ThresholdOperator.Greater,
            (long)(0.5 * this.BaseStream.SamplingRate), long.MaxValue, (long)(10.0 * this.BaseStream.SamplingRate));
        m_detector.PeriodFound += new EventHandler<EventArgs<IndexRange>>(OnPeakPeriodFound);
        ConnectSessionEvents();

        return true;
    }

    private IStream BaseStream
    {
        get { return Streams[StringResolver.DecryptString(-1696396790)]; }
    }

    private void OnPeakPeriodFound(object sender, EventArgs<IndexRange> e)
    {
        // Each period is extended by 10 s past its last sample before being added to the context.
        Period period = new Period(BaseStream.PositionToTime(e.Data.FirstIndex), BaseStream.PositionToTime(e.Data.LastIndex).AddSeconds(10.0));
        m_context.AddPeriod(period);
    }

    /// <summary>
    /// Performs threshold detection.
    /// </summary>
    /// <returns>Returns <see langword="true"/> if successful, otherwise <see langword="false"/>.</returns>
    public override bool Process()
    {
        double[] samples = BaseStream.Read();
        if (samples.Length > 0)
            m_detector.Process(samples);
        // Flushes a period that is still open at the end of the stream.
        if (BaseStream.IsAtEnd)
            m_detector.Finalize(BaseStream.Position);

        return !Streams.IsAtEnd;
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
