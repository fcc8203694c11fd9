/*
 * Detects limb movements on one stream and can group them into periodic limb movement markers.
 * Each ReadAndProcess call rectifies a block and, for fast streams, low-pass filters and thins it.
 * It then feeds a 120-second statistics window and resets the movement locator's thresholds from
 * the resulting baseline before passing the samples on. Movements the locator reports become
 * twitch markers and are collected. FinalizeDetection must run after all blocks so the collected
 * movements can be sorted and fed to the periodic locator. The stream's start session event resets
 * the locator, and the owning ScoringContext decides which movements are kept.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.DetectorLibrary.Components;
using BraneRix.SignalProcessing.Filter;
using BraneRix.SignalProcessing.Base;
using BraneRix.SignalProcessing.Statistics;
using BraneRix.PSGDetectors;

/// <summary>
/// Scores limb movements.
/// </summary>
internal sealed class LimbMovementDetector2
{
    /// <summary>
    /// Small offset added to the manual starting thresholds and also passed to the statistics
    /// calculator, so a flat zero signal does not sit exactly on a threshold.
    /// </summary>
    private const double Epsilon = 2e-06;

    /// <summary>
    /// Movements kept for the periodic pass; this list is only filled when plmLocator exists, and
    /// it is sorted before use instead of relying on arrival order.
    /// </summary>
    private List<Period> periodicPeriods = new List<Period>();
    private readonly IStream stream; 
    private readonly IScoring scoring;
    private readonly StaticTriggeredThresholdLocator mvtLocator;    //Movement locator
    private readonly MarkerPeriodLocator plmLocator;                //Periodic locator
    /// <summary>
    /// The window holds 120 seconds of samples at the stream rate, for example 24000 samples at 200
    /// Hz.
    /// </summary>
    private readonly CircularStatisticsCalculator mncsa;            //Mean centile statistics accumulator

    private readonly double autoOnsetThresholdMultiplier;
    private double currentMean;
    private double currentOffsetThreshold;
    private double currentOnsetThreshold;
    private readonly BlockLine mvtBlockData;

    private IFilter lpf;
    private SampleDropper sdrop;
    private LimbMovementSettings.ThresholdType thresholdType;
    private readonly ScoringContext lmDetector;

    public LimbMovementDetector2(IStream stream,IScoring scoring,LimbMovementSettings settings,ScoringContext lmdetector)
	{
        this.lmDetector = lmdetector;
		this.stream = stream;
        this.scoring=scoring;
        // These are starting thresholds only, because Process overwrites Threshold and
        // TriggerThreshold on every block. Durations and the join interval become sample counts,
        // for example 0.5 s at 200 Hz gives 100 samples.
        this.mvtLocator = new StaticTriggeredThresholdLocator(Epsilon+settings.ManualOnsetThreshold,
                                                              Epsilon+settings.ManualOffsetThreshold,
                                                              settings.MaximumAllowedAmplitude,
                                                              ThresholdOperator.Above,
                                                              (long)(settings.MinimumLMDuration * stream.SamplingRate),
                                                              (long)(settings.MaximumLMDuration * stream.SamplingRate),
                                                              (long)(settings.JoinInterval * stream.SamplingRate));
        this.autoOnsetThresholdMultiplier= settings.AutomaticOnsetThreshold;

        this.thresholdType = settings.Type;
        // When JoinToOnePLM is set, no periodic locator is made, and movements go to the context's
        // shared period list instead.
        if (!settings.JoinToOnePLM)
        {
            this.plmLocator = new MarkerPeriodLocator(0,
                                                      -1,
                                                      settings.MinimumPLMInterval,
                                                      settings.MaximumPLMInterval,
                                                      settings.MinimumNumberOfLMs,
                                                      MarkerPeriodLocator.PeriodLocationMethod.GreatestDuration);
            this.plmLocator.Initialize();
            this.plmLocator.PeriodFound += OnPlmFoundHandler;
        }
        // Automatic values are multipliers of the baseline, while manual values are offsets added
        // to it; see Process.
        if (settings.Type == LimbMovementSettings.ThresholdType.Automatic)
        {
            this.currentOffsetThreshold = settings.AutomaticOffsetThreshold;
            this.currentOnsetThreshold = settings.AutomaticOnsetThreshold;
        }
        else
        {
            this.currentOffsetThreshold = settings.ManualOffsetThreshold;
            this.currentOnsetThreshold = settings.ManualOnsetThreshold;
        }
        this.mvtLocator.PeriodFound += OnLMFoundHandler;
		this.stream.EndSession += OnlmrEnd;
		this.stream.StartSession+=OnlmrStart;
        // Only streams above 20 Hz get this extra filtering, and for them Process uses the
        // low-passed SampleDropper output instead of the rectified samples. The FIR length is two
        // seconds of samples, for example 400 taps at 200 Hz.
        if(stream.SamplingRate>20)
        {
            stream.SetHPFilter(10, true, false);
            this.sdrop=new SampleDropper((int)stream.SamplingRate);
            this.lpf=Designer.FIRWindowFilterDesigner.LowPass(stream.SamplingRate,2,BraneRix.SignalProcessing.Windowing.WindowType.Blackman, (int) (2*stream.SamplingRate));
        }
        this.mncsa = new CircularStatisticsCalculator((int) (120 * this.stream.SamplingRate), Epsilon);
        this.mvtBlockData = new BlockLine((int)this.stream.SamplingRate);
        
    }
    private void OnPlmFoundHandler(Object sender, PeriodEventArgs e)
    {
        scoring.Add(new Marker(e.Period,FullTypes.LimbMovements.Periodic,this.stream.Type));
    }
	private void OnlmrStart(object sender, StreamEventArgs args)
	{
        // Realigns the locator to the session's start position and clears the dropper, so
        // leftovers from an earlier session are not mixed in.
        this.mvtLocator.Initialize(args.Position);
        if(this.sdrop!=null)
        {
            sdrop.Reset();
        }
       
   }
	private void OnlmrEnd(object sender, StreamEventArgs args)
    {
        //We need to finalize the plm period locator. This is done in an alternate method because it
        //needs to be called AFTER any periodic marker scoring. Don't ask me why, the framework is weird.
    }
    private void OnLMFoundHandler(Object sender,EventArgs<IndexRange> args)
    {
        long start = args.Data.FirstIndex;
        long end = args.Data.LastIndex;
        
        // Ranges with a negative start or no length, such as 100 to 100, are discarded before any
        // time conversion.
        if(start < 0  || (end-start) <= 0)
        {
            return;
        }

        DateTime t1 = this.stream.PositionToTime(start);
        DateTime t2 = this.stream.PositionToTime(end);
        Period period = new Period(t1, t2);
        
        
        // Only movements the context does not relate to other events are scored and kept for
        // periodic grouping.
        if (lmDetector.IsNotRelated(period))
        {
            scoring.Add(new Marker(period, FullTypes.LimbMovement.Twitch, this.stream.Type));
            if (this.plmLocator != null)
            {
                periodicPeriods.Add(period);
            }
            else
            { 
                lmDetector.GetPeriods().Add(period);
            }
        }
    }
    /// <summary>
    /// Reads one block per call; the caller repeats this until the stream ends and then calls
    /// FinalizeDetection.
    /// </summary>
    public void ReadAndProcess()
    {
        DoubleVector mvtData = this.stream.Read();
      
        Process(mvtData);
    }
    private void Process(DoubleVector mvtData)
    {
        // An empty block leaves the thresholds and statistics unchanged.
        if(mvtData.Length <= 0)
        {
            return;
        }
        DoubleVector absData = Maths.Abs(mvtData);

        double[] procData = absData;
        if(lpf!=null)
        {
            absData=lpf.Process(absData);
            procData = sdrop.Process(absData);
        }

        if (this.thresholdType == LimbMovementSettings.ThresholdType.Automatic)
        {
            // Samples are clipped at twice the onset level before entering the statistics, so
            // large movements do not inflate the baseline; while the mean is still zero no
            // clipping is applied.
            double fiftyValue = this.currentMean > 0 ? 2 * this.currentMean * this.currentOnsetThreshold : double.MaxValue;

            foreach (double d in procData)
            {
                double v = (double)d;
                mncsa.Process(System.Math.Min(v, fiftyValue));
            }

           // The baseline is the mean of the values between the 20th and 80th centiles. With a
           // baseline of 0.5, an onset multiplier of 8 and an offset multiplier of 2, a movement
           // triggers at 4, continues while above 1, and later samples are clipped at 8.
           this.currentMean = this.mncsa.GetCentileMean(0.2, 0.8);

           this.mvtLocator.Threshold = this.currentMean * this.currentOffsetThreshold;
           this.mvtLocator.TriggerThreshold = this.currentMean * this.currentOnsetThreshold;

        }
        else
        {
            //manual
            double max = this.currentMean + (2 * this.currentOnsetThreshold);
            // Samples are capped at the current mean plus twice the onset value. On the first
            // block the mean is still zero, so the cap is just twice the onset.
            foreach (double d in procData)
            {
                double v = (double)d;
                this.mncsa.Process(System.Math.Min(v, max));
            }

            this.currentMean = this.mncsa.Mean;
            // Manual thresholds are offsets: with a mean of 0.3, an offset of 1 and an onset of 2,
            // a movement triggers at 2.3 and continues while above 1.3.
            this.mvtLocator.Threshold = this.currentMean + this.currentOffsetThreshold;
            this.mvtLocator.TriggerThreshold = this.currentMean + this.currentOnsetThreshold;
        }
        // Thresholds updated from this block already apply to this same block.
        this.mvtLocator.Process(procData);
    }
    internal void FinalizeDetection()
    {
        if(this.plmLocator == null)
        {
            return;
        }
        // Ordering comes from Period's own comparison. The periodic locator then sees the
        // movements in that order before FinalizeAll flushes any open period.
        periodicPeriods.Sort();
        foreach (Period period in periodicPeriods)
        {
            plmLocator.Process(period);
        }
        this.plmLocator.FinalizeAll();
    }
}
