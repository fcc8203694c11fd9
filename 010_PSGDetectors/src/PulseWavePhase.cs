/*
 * Finds regions of the SpO2 waveform that stay at or above 0.4. Each region is widened by a second
 * on both sides and handed to an overlap checker as a period. Initialize opens the stream and
 * builds the threshold locator. Process feeds each non-empty chunk, and session start and end
 * events reset and flush the locator.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

internal sealed class PulseWavePhase : SignalAnalysisPhase
{
    private StaticThresholdLocator m_PulseWaveLocator;
    private readonly PulseWaveSettings m_Settings;
    private PeriodOverlapChecker m_Helper;

    public PulseWavePhase(PulseWaveSettings settings, PeriodOverlapChecker helper)
    {
        m_Settings = settings;
        m_Helper = helper;
    }

    public override bool Initialize()
    {
        if (m_Settings == null) return false;
        if (!Streams.Contains(Strings.Spo2WaveForm)) return false;
        Streams.Open(Strings.Spo2WaveForm);

        // a threshold of 0.4 picks up most pulse waves
        double samplingRate = Streams[Strings.Spo2WaveForm].SamplingRate;
        // A region must last at least 0.2 s worth of samples and has no upper length limit. The
        // last argument is one second worth of samples; for example, at 100 Hz these come to 20
        // and 100 samples.
        m_PulseWaveLocator = new StaticThresholdLocator(0.4, 
                ThresholdOperator.GE, 
                (int)(0.2 * samplingRate), long.MaxValue, (long)samplingRate);
        m_PulseWaveLocator.PeriodFound += PulseWavePeriodFound;
        ConnectSessionEvents();

        return true;
    }

    public override bool Process()
    {
        DoubleVector data = (DoubleVector)Streams[Strings.Spo2WaveForm].Read();
        if (!DoubleVector.IsNullOrEmpty(data))
        {
            m_PulseWaveLocator.Process(data);
        }
        // Process does not flush the locator at the stream's end; within this class only the
        // session end event calls Finalize.
        return !Streams[Strings.Spo2WaveForm].IsAtEnd;
    }


    public override void Finalizing()
    {
    }


    #region Event Handlers
    protected override void StartSession(object sender, StreamEventArgs e)
    {
        m_PulseWaveLocator.Initialize(e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        m_PulseWaveLocator.Finalize(e.Position);
    }

    void PulseWavePeriodFound(object sender, EventArgs<IndexRange> e)
    {
        DateTime f = Streams[Strings.Spo2WaveForm].PositionToTime(e.Data.FirstIndex);
        DateTime t = Streams[Strings.Spo2WaveForm].PositionToTime(e.Data.LastIndex);

        // widen the region by a second on either side to include the pulses at the edges
        m_Helper.AddPeriod(new Period(f.AddSeconds(-1), t.AddSeconds(1)));
    }
    #endregion
}
