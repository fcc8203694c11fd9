/*
 * Scans one input stream for stretches at or below one threshold and at or above another, and
 * records each as a bradycardia or tachycardia marker. Initialize opens the stream and builds two
 * StaticThresholdLocator instances whose PeriodFound events feed Insert. Session start and end
 * events set and close each locator's position. Process reads each block, blanks out-of-range
 * samples and hands the same array to both locators, so both see identical data. Initialize must
 * run first, since Process and the session handlers use the locators it creates.
 */
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;
using System;

internal sealed class BradyTachyCardiaPhase : SignalAnalysisPhase
{
    private StaticThresholdLocator stbLocator;
    private StaticThresholdLocator sttLocator;
    private readonly BradyTachyCardiaSettings fcSettings;

    public BradyTachyCardiaPhase(BradyTachyCardiaSettings fcSettings)
    {
        this.fcSettings = fcSettings;
    }
    
    public override bool Initialize()
    {
        if (fcSettings == null)
            return false;

        if (!Streams.Contains(StringResolver.DecryptString(-1696396085)))
            return false;
        
        Streams.Open(StringResolver.DecryptString(-1696396085));
        
        double samplingRate = Streams[StringResolver.DecryptString(-1696396085)].SamplingRate;
        // Durations and intervals from the settings are scaled by the sampling rate into sample
        // counts, and the cast truncates any fraction; a duration of 10 at a rate of 25 gives 250.
        // long.MaxValue leaves the longest period unbounded.
        stbLocator = new StaticThresholdLocator(fcSettings.BradyCardiaThreshold, ThresholdOperator.LessThanEqualsTo, (long) (samplingRate * fcSettings.MinimumBradyCardiaDuration), long.MaxValue, (long) (samplingRate * fcSettings.MinimumBradyCardiaInterval));

        sttLocator = new StaticThresholdLocator(fcSettings.TachyCardiaThreshold, ThresholdOperator.GreaterThanEqualsTo, (long) (samplingRate * fcSettings.MinimumTachyCardiaDuration), long.MaxValue, (long) (samplingRate * fcSettings.MinimumTachyCardiaInterval));
        stbLocator.PeriodFound += bradyLocator_PeriodFound;
        sttLocator.PeriodFound += tachyLocator_PeriodFound;

        ConnectSessionEvents();
        
        return true;
    }

    public override bool Process()
    {
        double[] hr = Streams[StringResolver.DecryptString(-1696396085)].Read();
        if (hr.Length > 0)
        {
            for (int i = 0; i < hr.Length; i++) 
            {
                // Samples below 20 or above 200 are set to NaN in place before either locator sees
                // them, so a reading of 250 never reaches the tachycardia locator as 250.
                if (hr[i] < 20.0 || hr[i] > 200.0)
                {
                    hr[i] = double.NaN;
                }
            }
            
            sttLocator.Process(hr);
            stbLocator.Process(hr);    
        }

        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        stbLocator.Initialize(e.Position);
        sttLocator.Initialize(e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        stbLocator.Finalize(e.Position);
        sttLocator.Finalize(e.Position);
    }

    private void tachyLocator_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        Insert(e.Data, BraneRix.ComponentModel.FullTypes.Arrhythmia.Tachycardia);
    }

    private void bradyLocator_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        Insert(e.Data, BraneRix.ComponentModel.FullTypes.Arrhythmia.Bradycardia);
    }

    private void Insert(IndexRange range, MarkerType markerType)
    {
        // Converts the sample index range to start and end times on the same stream, then adds one
        // marker tagged with that stream's type.
        DateTime start = Streams[StringResolver.DecryptString(-1696396085)].PositionToTime(range.FirstIndex);
        DateTime end = Streams[StringResolver.DecryptString(-1696396085)].PositionToTime(range.LastIndex);
        Scoring.Add(new Marker(new Period(start, end), markerType, Streams[StringResolver.DecryptString(-1696396085)].Type));
    }
}
