/*
 * Finds breaths on the airflow stream and passes the time span of each one to an overlap tracker,
 * adding no markers itself. The locator is built in Initialize with the positive half-wave rule
 * and the fixed values 0.25, 6.0 and 1.0. The settings object is only checked for null. Process
 * feeds each non-empty chunk, and session start and end events reset and flush the locator.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

internal sealed class BreathSessionPhase : SignalAnalysisPhase
{
    private BreathLocator m_BreathLocator;
    private readonly PhaseThresholdSettings m_Settings;
    private PeriodOverlapTracker m_helper;

    public BreathSessionPhase(PhaseThresholdSettings settings,PeriodOverlapTracker helperObj)
    {
        m_Settings = settings;
        m_helper = helperObj;
    }

    public override bool Initialize()
    {
        if (m_Settings == null) return false;
        if (!Streams.Contains(Strings.AirFlow)) return false;
        Streams.Open(Strings.AirFlow);

        m_BreathLocator = new BreathLocator(BreathLocator.ValidationRule.PositiveHemiWave,
                    Streams[Strings.AirFlow].SamplingRate, 0.25, 6.0, 1.0);

        m_BreathLocator.SamplesInRangeFound += SingleSamplesInRangeFound;
        ConnectSessionEvents();

        return true;
    }

    public override bool Process()
    {
        double[] data = Streams[Strings.AirFlow].Read();
        if (data.Length > 0) m_BreathLocator.Process(data);

        if (Streams[Strings.AirFlow].IsAtEnd)
            m_BreathLocator.Finalize((int)Streams[Strings.AirFlow].Position);
        // The locator is flushed at the stream's end here as well as on the session end event.
        return !Streams[Strings.AirFlow].IsAtEnd;
    }

    public override void Finalizing() { }

    #region Event Handlers
    protected override void StartSession(object sender, StreamEventArgs e)
    {
        m_BreathLocator.Initialize((int)e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        m_BreathLocator.Finalize((int) e.Position);
    }

    void SingleSamplesInRangeFound(object sender, SamplesInRangeEventArgs e)
    {
        IStream isfAirFlow = Streams[Strings.AirFlow];
        // record the period of the breath found
        Period period = new Period(isfAirFlow.PositionToTime(e.Value.FirstIndex), 
                isfAirFlow.PositionToTime(e.Value.LastIndex));

        // The tracker comes in through the constructor, so every period recorded here reaches
        // whoever passed it in.
        m_helper.AddFirstPeriod(period);
    }

    #endregion
}
