using System;
using System.Collections.Generic;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing.Filter;
using BraneRix.DetectorLibrary.Components;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Statistics;
using BraneRix.PSGDetectors;
using BraneRix.SignalProcessing.Windowing;
using FullTypes = BraneRix.ComponentModel.FullTypes;

/// <summary>
/// Class that encapsulates the processing for a single input stream.
/// </summary>
sealed class BruxismStreamDetector
{
    private readonly IStream m_stream;
    private readonly IScoring m_scoring;
    private readonly StaticThresholdLocator m_phasicDetector;
    private readonly StaticThresholdLocator m_tonicDetector;
    private readonly MarkerPeriodLocator m_markerPeriodLocator;
    private readonly CircularStatisticsCalculator m_circularStatistics;
    private readonly double m_detectionPhasicThresholdFraction;
    private readonly double m_detectionTonicThresholdFraction;
    private double m_currentBaseline;
    private List<Period> m_excludedRangesList = new List<Period>();

    private BruxismSettings m_settings;

    // order markers
    private SortedList<DateTime, Marker> m_orderMarkerList = new SortedList<DateTime, Marker>();

    private readonly BlockLine m_blockLine;

    private readonly PeriodCollector m_posBasedExclusion;

    private IFilter m_filterLP;
    private SampleDropper m_DropperLP;

    public BruxismStreamDetector(IStream stream, IScoring scoring, BruxismSettings settings, PeriodCollector posBasedExclusion)
    {
        m_settings = settings;
        m_posBasedExclusion = posBasedExclusion;
        m_stream = stream;
        m_scoring = scoring;
        // The threshold starts out of reach at 1E10 and is replaced with the running baseline once
        // data arrive, so nothing is detected before that. Durations are converted from seconds to
        // samples.
        m_phasicDetector = new StaticThresholdLocator(
            /* staticThreshold        */ 1E10,
            /* operator               */ ThresholdOperator.Greater, 
            /* minimumInputDuration   */ (long)(settings.PhasicMinimumDuration * stream.SamplingRate), 
            /* maximumInputDuration   */ (long)(settings.PhasicMaximumDuration * stream.SamplingRate), 
            /* maximumGapDuration     */ (long)(0.25 * stream.SamplingRate));
            // maxGap is to avoid fragmentation as our events are coming from noise from relaxed muscles.

        m_tonicDetector = new StaticThresholdLocator(
            /* staticThreshold        */ 1E10,
            /* operator               */ ThresholdOperator.Greater,
            /* minimumInputDuration   */ (long)(settings.TonicMinimumDuration * stream.SamplingRate),
            /* maximumInputDuration   */ (long)(settings.TonicMaximumDuration * stream.SamplingRate),
            /* maximumGapDuration     */ (long)(0.25 * stream.SamplingRate));

        m_detectionPhasicThresholdFraction = settings.PhasicDetectionThreshold;
        m_detectionTonicThresholdFraction = settings.TonicDetectionThreshold;

        m_markerPeriodLocator = new MarkerPeriodLocator(
            /* minimumMarkerDuration  */ settings.PhasicMinimumDuration,
            /* maximumMarkerDuration  ***** we dont want this to be used **** */   -1,
            /* minimumMarkerInterval  */ settings.PhasicMinimumInterval,
            /* maximumMarkerInterval  */ settings.PhasicMaximumInterval,
            /* minimumMarkerCount     */ settings.PhasicMinimumNumberOfEvents,
            /* locationMethod         */ MarkerPeriodLocator.PeriodLocationMethod.First);
        m_markerPeriodLocator.Initialize();
        m_markerPeriodLocator.PeriodFound += new EventHandler<PeriodEventArgs>(OnMarkerPeriodLocatorPeriodFound);

        m_currentBaseline = 1E10;

        // subscribe events for this streamprocessor
        m_phasicDetector.PeriodFound += new EventHandler<EventArgs<IndexRange>>(OnPhasicBruxismFound);
        m_tonicDetector.PeriodFound += new EventHandler<EventArgs<IndexRange>>(OnTonicBruxismFound);
        m_stream.EndSession += new SessionStateEventHandler(OnEndSession);
        m_stream.StartSession += new SessionStateEventHandler(OnStartSession);

        // filter the signal
        if (m_stream.SamplingRate > 80.0)
        {
            m_stream.SetBPFilter(10.0, 40.0, false, false);

            // add filter for the running baseline
            m_DropperLP = new SampleDropper((int)(0.5 * stream.SamplingRate));   // 2 Hz Filtering
            m_filterLP = BraneRix.SignalProcessing.Filter.Designer.FIRWindowFilterDesigner.LowPass(stream.SamplingRate, 2, WindowType.Hamming, (int)stream.SamplingRate);
        }

        // Holds 2 * 60 block means, so with the 2 values per second made above the baseline covers
        // roughly the last minute.
        m_circularStatistics = new CircularStatisticsCalculator(2 * 60, 1.0);
        m_blockLine = new BlockLine((int)m_stream.SamplingRate);
    }

    /// <summary>
    /// Called when a group of phasic bursts has been located
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnMarkerPeriodLocatorPeriodFound(object sender, PeriodEventArgs e)
    {
        // The key is the start time, and SortedList throws on a duplicate key, so two groups
        // starting at the same instant would fail.
        m_orderMarkerList.Add(e.Period.From, new Marker(e.Period, FullTypes.Bruxism.Phasic, m_stream.Type, null));
    }

    /// <summary>
    /// Called when session starts
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnStartSession(object sender, StreamEventArgs e)
    {
      m_phasicDetector.Initialize(e.Position);
      m_tonicDetector.Initialize(e.Position);

      // Reset the filter
      if (null != m_DropperLP)
          m_DropperLP.Reset();
    }

    /// <summary>
    /// Called when session ends
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnEndSession(object sender, StreamEventArgs e)
    {
    }


    /// <summary>
    /// Called when phasic bruxism is found
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnPhasicBruxismFound(object sender, EventArgs<IndexRange> e)
    {
        long startPosition = e.Data.FirstIndex;
        long endPosition = e.Data.LastIndex;

        // Negative or empty ranges are dropped.
        if (startPosition < 0 || endPosition - startPosition <= 0)
            return;

        DateTime startTime = m_stream.PositionToTime(startPosition);
        DateTime endTime = m_stream.PositionToTime(endPosition);

        Period period = new Period(startTime, endTime);

        // Make sure detection is not mark on a Noise or Artifact
        if (m_posBasedExclusion.IsUnrelated(period))
        {
            m_scoring.Add(new Marker(period, FullTypes.BruxismBurst.Burst, m_stream.Type, null));
            // Only phasic bursts are collected here, because the grouping into phasic episodes in
            // FinalizeScoring runs over this list.
            m_excludedRangesList.Add(period);
        }
    }

    /// <summary>
    /// Called when tonic bruxism is found
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void OnTonicBruxismFound(object sender, EventArgs<IndexRange> e)
    {
        Period period;

        long startPosition = e.Data.FirstIndex;
        long endPosition = e.Data.LastIndex;

        if (startPosition < 0 || endPosition - startPosition <= 0)
            return;

        DateTime startTime = m_stream.PositionToTime(startPosition);
        DateTime endTime = m_stream.PositionToTime(endPosition);
        period = new Period(startTime, endTime);

        // Make sure detection is not mark on a Noise or Artifact
        if (m_posBasedExclusion.IsUnrelated(period))
        {
            m_scoring.Add(new Marker(period, FullTypes.BruxismBurst.Burst, m_stream.Type, null));
            // A tonic burst is scored as a burst and also goes straight to the ordering list as a
            // tonic episode.
            m_orderMarkerList.Add(period.From, new Marker(period, FullTypes.Bruxism.Tonic, m_stream.Type, null));
        }
    }

    /// <summary>
    /// Process available data.
    /// </summary>
    public void ProcessStream()
    {
        DoubleVector samples = (DoubleVector)m_stream.Read();
        Process(samples);
    }

    private void Process(DoubleVector dataBlock)
    {
        if (dataBlock.Length <= 0)
            return; // nothing to do

        // rectify the signal
        DoubleVector dataBlockRectified = Maths.Abs(dataBlock);

        // This buffer is used as is when no filter exists.
        double[] filteredSignal = (double[])dataBlockRectified;
        if (null != m_filterLP)
        {
            // filter & decimate
            dataBlockRectified = m_filterLP.Process(dataBlockRectified);
            filteredSignal = m_DropperLP.Process((double[])dataBlockRectified);
        }

        // Add filteredSignal to the block
        m_blockLine.AddData((DoubleVector)filteredSignal);

        // Whenever the block is ready, compute the centile mean
        if (null != m_circularStatistics)
        {
            while (m_blockLine.IsBlockReady)
            {
                m_circularStatistics.Process(Maths.Mean(m_blockLine.GetBlock()));
            }

            // the threshold for detecting the events will come from the running baseline
            m_currentBaseline = m_circularStatistics.GetCentileMean(0.1, 0.7);

            m_phasicDetector.Threshold = m_currentBaseline * m_detectionPhasicThresholdFraction;
            m_tonicDetector.Threshold = m_currentBaseline * m_detectionTonicThresholdFraction;
        }
        

        // detect for the events using the filteredSignal
        m_phasicDetector.Process(filteredSignal);
        // Both detectors get the same samples, so a single stretch of signal can produce both a
        // phasic and a tonic burst.
        m_tonicDetector.Process(filteredSignal);
    }

    /// <summary>
    /// Called when no more data is available.
    /// </summary>
    internal void FinalizeScoring()
    {
        // order all of the markers in the list
        m_excludedRangesList.Sort();

        // process all the periods of detected bruxism
        foreach (Period period in m_excludedRangesList)
        {
            m_markerPeriodLocator.Process(period);
        }
        m_markerPeriodLocator.FinalizeAll();

        // combine all the events landing within 3 seconds, order them
        Marker first = null;
        double minimumOrderTimeDelta = 3.0; // 3s as minimum between 2 bruxism
        foreach (Marker m in m_orderMarkerList.Values)
        {
            if (first == null)
            {
                first = m;
                continue;
            }

            // A gap under 3 s extends the current marker over both events. A mix of phasic and
            // tonic becomes Mixed. Otherwise the current marker is written and a new one starts.
            TimeSpan interval = m.Period.From - first.Period.To;

            if (interval.TotalSeconds < minimumOrderTimeDelta)
            {
                first = new Marker((first.Period|m.Period).Enclosing,
                    AccumulateOrdering(first.Key.Type, m.Key.Type), m_stream.Type, null);
            }
            else
            {
                m_scoring.Add(first);
                first = m;
            }
        }

        // write the last order marker
        if (first != null)
            m_scoring.Add(first);
    }

    /// <summary>
    /// Accumulates the combines two bruxism markers into one.
    /// </summary>
    /// <param name="first"></param>
    /// <param name="second"></param>
    /// <returns></returns>
    private MarkerType AccumulateOrdering(MarkerType first, MarkerType second)
    {
        if (!first.IsTheSameTypeAs(second)) return FullTypes.Bruxism.Mixed;
        return first;
    }
}
