/*
 * Finds stretches where the snoring signal is above 0.4 by streaming it through a
 * StaticThresholdLocator, whose PeriodFound event this phase handles. Initialize builds the
 * locator and Process feeds it each block it reads. The session start and end events initialize
 * and finalize the locator at the stream position. The phase scores no marker types of its own.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.Snoring;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Settings;
using BraneRix.SignalProcessing;

internal sealed partial class MovementExclusionPhase : SignalAnalysisPhase
{
    private readonly AdvancedSnoringDetectorSettings m_settings;
    private StaticThresholdLocator m_thresholding;
    private PeriodBuffers periodBuffers;

    public MovementExclusionPhase(AdvancedSnoringDetectorSettings settings, PeriodBuffers periodBuffers)
    {
        m_settings = settings;
        this.periodBuffers = periodBuffers;
    }

    public override bool Initialize()
    {
        // Don't run if there are no parameters.
        if (m_settings == null)
            return false;

        // Need this signal.
        if (!Streams.Contains(Names.Streams.SnoringSignal))
            return false;

        Streams.Open(Names.Streams.SnoringSignal);
        double samplingRate = Streams[Names.Streams.SnoringSignal].SamplingRate;
        // The last argument is the sampling rate truncated to a whole number, e.g. 99.9 becomes
        // 99.
        m_thresholding = new StaticThresholdLocator(0.4, ThresholdOperator.Greater, 2L, long.MaxValue, (long)samplingRate);
        m_thresholding.PeriodFound += thresholding_PeriodFound;

        // Connected only after the locator exists, because both session handlers dereference it.
        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        var inputSignalStream = this.Streams[Names.Streams.SnoringSignal];
        var data = (DoubleVector)inputSignalStream.Read();
        // Null or empty blocks are skipped, but the phase still reports whether the stream has
        // more data.
        if (!DoubleVector.IsNullOrEmpty(data))
        {
            m_thresholding.Process(data);
        }
        return !inputSignalStream.IsAtEnd;
    }

    public override void Finalizing()
    {
        
    }

    public override Expression ScoredMarkers
    {
        get { return null; }
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        m_thresholding.Initialize(e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        m_thresholding.Finalize(e.Position);
    }
}
