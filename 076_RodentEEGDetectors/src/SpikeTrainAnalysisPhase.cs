/*
 * Finds spikes in one EEG channel block by block and scores spike and spike-train markers. Process
 * sets the amplitude threshold, runs two threshold locators for negative and positive deflections,
 * collects their hits by start time in sortedMarkers and passes them in order to the
 * PeriodAggregator. Each merged spike it reports may be scored as a Spike and is fed to
 * markersLocator. Its candidate trains go to mergeLocator, whose results are scored as Train
 * markers. StartSession resets the locators, the aggregator and the block count. EndSession drains
 * the last hits, flushes the aggregator and finalizes markersLocator.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary;
using BraneRix.DetectorLibrary.Components;
using BraneRix.RodentEEGDetectors;
using BraneRix.SignalProcessing;

sealed class SpikeTrainAnalysisPhase : SignalAnalysisPhase
{
    #region Fields

    List<Period> analysisPeriods;
    List<Period> noAnalysisPeriods;

    SpikeTrainDetectorSettings settings;

    // Scores spike trains and, when asked to, each spike.
    public override Expression ScoredMarkers { get { return FullTypes.Spikes.Train | FullTypes.Spikes.Spike; } }

    StaticThresholdLocator spikesUpLocator;
    StaticThresholdLocator spikesDownLocator;
    MarkerPeriodLocator markersLocator;
    MarkerMergeLocator mergeLocator;

    PeriodAggregator accumulator;

    //used for dynamic thresholding
    List<double> valueList;
    /// <summary>
    /// Blocks processed since StartSession; while it is ten or less the threshold is a running mean
    /// kept in avgMin, and above ten each block may only move it in limited steps.
    /// </summary>
    int segmentsProcessed = 0;
    double avgMin = 0;

    /// <summary>
    /// Spikes found in the current block, keyed by start time so they reach the aggregator in time
    /// order; the aggregator drops a spike that starts before its open period ends without
    /// overlapping it.
    /// </summary>
    SortedList<DateTime, MarkedPeriod> sortedMarkers = new SortedList<DateTime, MarkedPeriod>();

    #endregion

    #region Initialization

    public SpikeTrainAnalysisPhase(SpikeTrainDetectorSettings settings)
        : base()
    {
        this.settings = settings;
    }

    public override bool Initialize()
    {
        //check integrity
        if (settings == null)
            return false;

        // Initialization fails without settings or when the channel is absent from the streams.
        if (!Streams.Contains(settings.Channel))
            return false;

        #region Open stream

        Streams.Open(settings.Channel);

        if (settings.UseHPFilter)
            Streams[settings.Channel].ApplyButterworthFilter(2, null, false);

        #endregion

        //create the appropriate item lists
        analysisPeriods = new List<Period>();
        noAnalysisPeriods = new List<Period>();

        valueList = new List<double>();
        double samplingRate = Streams[settings.Channel].SamplingRate;

        #region Configure extracting period locators
        // Durations in seconds become sample counts, so 0.01 s at 1000 Hz gives 10. This locator
        // looks for values below the negated threshold, and the other one looks for values above
        // the positive threshold.
        spikesUpLocator = new StaticThresholdLocator(
            settings.UseFixedThreshold ? -settings.FixedThreshold : -settings.DynamicMinimumValue,
            ThresholdOperator.Less,
            (long)((int)(settings.MinimumSpikeDuration * samplingRate)),
            (long)((int)(settings.MaximumSpikeDuration * samplingRate)),
            (long)((int)(settings.MinimumSpikeDuration * samplingRate)));

        // With a fixed threshold this stays NaN, because Process replaces it on each block only in
        // dynamic mode.
        spikesUpLocator.MaximumThreshold = Double.NaN;

        spikesUpLocator.PeriodFound += spikesLocator_PeriodFound;

        spikesDownLocator = new StaticThresholdLocator(
            settings.UseFixedThreshold ? settings.FixedThreshold : settings.DynamicMinimumValue,
            ThresholdOperator.Greater,
            (long)((int)(settings.MinimumSpikeDuration * samplingRate)),
            (long)((int)(settings.MaximumSpikeDuration * samplingRate)),
            (long)((int)(settings.MinimumSpikeDuration * samplingRate)));

        spikesDownLocator.MaximumThreshold = Double.NaN;

        spikesDownLocator.PeriodFound += spikesLocator_PeriodFound;

        markersLocator = new MarkerPeriodLocator(
            settings.MinimumTrainDuration / 2,
            Double.NaN,
            settings.MinimumSpikeInterval,
            settings.MaximumSpikeInterval,
            settings.MinimumNumberOfSpikes,
            default(MarkerPeriodLocator.PeriodLocationMethod));

        markersLocator.PeriodFound += new EventHandler<PeriodEventArgs>(MarkersLocator_PeriodFound);

        mergeLocator = new MarkerMergeLocator(
            settings.MinimumTrainDuration,
            Double.NaN,
            settings.TrainJoinInterval);

        mergeLocator.PeriodFound += new EventHandler<PeriodEventArgs>(spikesLocator_PeriodFound);

        // Example: a MaximumSpikeDuration of 0.07 s lets through merged spikes shorter than 0.105
        // s and gives an allowed gap of 0.021 s; the gap never exceeds 0.1 s.
        accumulator = new PeriodAggregator(0, settings.MaximumSpikeDuration * 1.5,
                Math.Min(settings.MaximumSpikeDuration * 0.3, 0.1));
        accumulator.AddPeriodHandler(new EventHandler<PeriodEventArgs>(DynamicAccumulation_PeriodAccumulated));


        #endregion

        ConnectSessionEvents();
        return true;
    }

    #endregion

    #region Execution

    public override bool Process()
    {
        sortedMarkers.Clear();

        //read the next chunk of data
        double[] buffer = Streams[settings.Channel].Read();

        if (!settings.UseFixedThreshold)
        {
            double threshold;

            //calculate threshold
            threshold = Math.Max(0.00001, CalculateThreshold((DoubleVector)buffer));


            // The raw estimate is scaled by DynamicThreshold; after the first ten blocks the new
            // value moves away from the previous threshold by at most 10% of it in the same
            // direction, so one noisy block cannot swing detection. Example: previous 1.0, scaled
            // estimate 1.5 gives 1.0 + 0.1 = 1.1.
            double currentThreshold = threshold * settings.DynamicThreshold;
            if (segmentsProcessed > 10)
            {
                // use threshold if it's less different from the average of the previous ones
                if (currentThreshold > spikesDownLocator.Threshold)
                    threshold = spikesDownLocator.Threshold + Math.Min(Math.Abs(currentThreshold - spikesDownLocator.Threshold), 0.1 * spikesDownLocator.Threshold);
                else
                    threshold = spikesDownLocator.Threshold - Math.Min(Math.Abs(currentThreshold - spikesDownLocator.Threshold), 0.1 * spikesDownLocator.Threshold);
            }
            else
            {
                // just calculate average of all the thresholds
                if (segmentsProcessed > 0)
                {
                    // Running mean over blocks: a first-block estimate of 0.5 with
                    // DynamicThreshold 2 gives 1.0, and a second estimate of 0.7 then gives (1 ×
                    // 1.0 + 1.4) / 2 = 1.2.
                    avgMin = (segmentsProcessed * avgMin + threshold * settings.DynamicThreshold) / (segmentsProcessed + 1);
                    threshold = avgMin;
                }
                else threshold *= settings.DynamicThreshold;

                avgMin = threshold;
            }

            spikesUpLocator.Threshold = -threshold;
            spikesDownLocator.Threshold = threshold;

            // The upper bounds are DynamicMaximum times the threshold taken back before
            // DynamicThreshold scaling: threshold 1.2, DynamicThreshold 2 and DynamicMaximum 6
            // give 3.6, and -3.6 for the up locator.
            spikesUpLocator.MaximumThreshold = -threshold * settings.DynamicMaximum / settings.DynamicThreshold;
            spikesDownLocator.MaximumThreshold = threshold * settings.DynamicMaximum / settings.DynamicThreshold;
        }

        spikesUpLocator.Process(buffer);
        spikesDownLocator.Process(buffer);

        foreach (MarkedPeriod p in sortedMarkers.Values)
        {
            accumulator.Add(p);
        }

        segmentsProcessed++;

        //return true if more buffers can be processed
        return !Streams.IsAtEnd;
    }

    #endregion

    #region Finalization

    public override void Finalizing()
    {
        mergeLocator.FinalizeAll();
    }

    #endregion

    #region Event Handlers
    protected override void StartSession(object sender, StreamEventArgs e)
    {
        //initialize the locators to avoid false positives at the start of the queue
        spikesUpLocator.Initialize(e.Position);
        spikesDownLocator.Initialize(e.Position);
        markersLocator.Initialize();
        // avgMin is not reset here; the first block of the next session overwrites it.
        accumulator.Reset();

        segmentsProcessed = 0;
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        spikesUpLocator.Finalize(e.Position);
        spikesDownLocator.Finalize(e.Position);
        // The spikes the locators give on finalizing are handed to the accumulator here, as Process hands its own.
        foreach (MarkedPeriod p in sortedMarkers.Values)
            accumulator.Add(p);
        sortedMarkers.Clear();
        // Flushing before markersLocator finalizes lets the last merged spike reach it first.
        accumulator.Flush();
        markersLocator.FinalizeAll();
    }
    #endregion

    #region Implementation
    /// <summary>
    /// Estimates the noise level. Samples beyond ±cap, the current upper bound, are replaced by
    /// DynamicMinimumValue, then the absolute values are sorted and the mean of the part between
    /// 60% and 90% of the length is taken, with DynamicMinimumValue as the floor. For 1000 samples
    /// SubVector gets 600 and 900, and blocks with fewer than two samples return
    /// DynamicMinimumValue.
    /// </summary>
    double CalculateThreshold(DoubleVector data)
    {
        if (data != null && data.Length > 1)
        {
            // On the first block this is the initial threshold set in Initialize, scaled by
            // DynamicMaximum over DynamicThreshold.
            double cap = spikesDownLocator.Threshold * settings.DynamicMaximum / settings.DynamicThreshold;

            //Cap the values to avoid biasing
            for (int n = 0; n < data.Length; n++)
            {
                double value = data[n];
                if (value > cap || value < -cap)
                    data[n] = settings.DynamicMinimumValue;
            }

            DoubleVector absData = Maths.Abs(data);
            Array.Sort((double[])absData);

            return Math.Max(Maths.Mean(absData.SubVector((int)(0.6 * absData.Length), (int)(0.9 * absData.Length))),
                settings.DynamicMinimumValue);
        }
        else return settings.DynamicMinimumValue;
    }

    /// <summary>
    /// Scores a Train marker for each period from mergeLocator; one sample period is added to the
    /// end so the marker covers the last sample, which is 1 ms at 1000 Hz.
    /// </summary>
    void spikesLocator_PeriodFound(object sender, PeriodEventArgs e)
    {
        //mark the period
        ScoreMarker(new Marker(new Period(e.Period.From, e.Period.To + TimeSpan.FromSeconds(1.0 / Streams[settings.Channel].SamplingRate)),
            FullTypes.Spikes.Train, Streams[settings.Channel].Type));
    }

    void MarkersLocator_PeriodFound(object sender, PeriodEventArgs e)
    {
        mergeLocator.Process(e.Period);
    }

    /// <summary>
    /// Turns a locator hit from sample indices into times; when both locators report the same start
    /// time, only the first is kept.
    /// </summary>
    void spikesLocator_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        DateTime t1 = Streams[settings.Channel].PositionToTime(e.Data.FirstIndex);
        DateTime t2 = Streams[settings.Channel].PositionToTime(e.Data.LastIndex);

        MarkedPeriod period = new MarkedPeriod(t1, t2, true);
        try
        {
            if (!sortedMarkers.ContainsKey(t1))
                sortedMarkers.Add(t1, period);
        }
        catch { }
    }

    /// <summary>
    /// Receives each merged spike from the aggregator; it is scored only when MarkIndividualSpikes
    /// is set, but it always goes on to train detection.
    /// </summary>
    void DynamicAccumulation_PeriodAccumulated(object sender, PeriodEventArgs e)
    {
        if (settings.MarkIndividualSpikes)
            //mark the period
            this.ScoreMarker(new Marker(new Period(e.Period.From, e.Period.To + TimeSpan.FromSeconds(1.0 / Streams[settings.Channel].SamplingRate)),
            FullTypes.Spikes.Spike, Streams[settings.Channel].Type));

        //process spikes for trains
        markersLocator.Process(e.Period);
    }
    #endregion
}
