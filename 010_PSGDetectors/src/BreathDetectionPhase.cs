/*
 * Reads the airflow stream in chunks and hands them to a breath locator, which reports each breath
 * whose positive half-wave fits the configured duration limits. Each reported breath is scored as
 * normal or flow-limited by its flattening index. Initialize must run first: it opens the stream,
 * builds the locator and the flattening calculator from the same duration settings and sampling
 * rate, and subscribes the handler. Session start and end events reset and flush the locator, and
 * Process also flushes it when the stream reaches its end.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing;
using Lorvitor.ScoringEngine.Core;
using BraneRix.UI.Forms;
using BraneRix.PSGDetectors;

/// <summary>
/// Detects the breaths and scores each one as normal or flow-limited
/// </summary>
internal sealed class BreathDetectionPhase : SignalAnalysisPhase
{
    private BreathLocator m_BreathLocator;
    private readonly BreathDetectorSettings m_Settings;
    private FlatteningIndexCalculator m_FlatteningIndexCalc;

    public BreathDetectionPhase(BreathDetectorSettings settings)
    {
        m_Settings = settings;
    }

    public override bool Initialize()
    {
        // When the settings or the airflow stream are missing, this returns false before anything
        // is opened or built.
        if (m_Settings == null) return false;
        if (!Streams.Contains(Strings.AirFlow)) return false;
        Streams.Open(Strings.AirFlow);

        m_BreathLocator = new BreathLocator(BreathLocator.ValidationRule.PositiveHemiWave,
            Streams[Strings.AirFlow].SamplingRate,
            m_Settings.ShortestDuration, m_Settings.LongestDuration, m_Settings.JoinInterval);

        m_BreathLocator.SamplesInRangeFound += SingleSamplesInRangeFound;

        m_FlatteningIndexCalc = new FlatteningIndexCalculator(
                m_Settings.ShortestDuration,
                m_Settings.LongestDuration,
                Streams[Strings.AirFlow].SamplingRate,
                0.2,
                0.3,
                true);

        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        double[] data = Streams[Strings.AirFlow].Read();
        // An empty read is skipped, so the locator only ever sees non-empty chunks.
        if (data.Length > 0) m_BreathLocator.Process(data);

        if (Streams[Strings.AirFlow].IsAtEnd)
            m_BreathLocator.Finalize((int) Streams[Strings.AirFlow].Position);
        // Returning false once the stream is at its end tells the caller this phase has nothing
        // more to process.
        return !Streams[Strings.AirFlow].IsAtEnd;
    }

    public override void Finalizing() {}

    #region Handle data available

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        m_BreathLocator.Initialize((int) e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        m_BreathLocator.Finalize((int)e.Position);
    }

    void SingleSamplesInRangeFound(object sender, SamplesInRangeEventArgs e)
    {

        double flatteningIndex;
        m_FlatteningIndexCalc.Process(e.Value, out flatteningIndex);

        // A NaN index means the calculator could not rate this breath, so no marker is added for
        // it.
        if (double.IsNaN(flatteningIndex))
        {
            return;
        }

        IStream isfAirFlow = Streams[Strings.AirFlow];
        Period period = new Period(isfAirFlow.PositionToTime((long) e.Value.FirstIndex),
            isfAirFlow.PositionToTime((long) e.Value.LastIndex));


        // Only an index strictly above 0.15 counts as normal. For example, 0.16 gives a Normal
        // marker, while 0.15 or anything lower gives a Limitation marker.
        if (flatteningIndex > 0.15)
        {
            Scoring.Add(new Marker(period, FullTypes.Breath.Normal, isfAirFlow.Type, null));
        }
        else
        {
            Scoring.Add(new Marker(period, FullTypes.Breath.Limitation, isfAirFlow.Type, null));
        }
    }

    #endregion
}
