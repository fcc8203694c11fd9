/*
 * Joins short periods that arrive in time order into longer ones and reports each finished one
 * through an event. Add keeps one open period. Input that overlaps it is merged into it, and input
 * starting within the allowed gap after its end stretches it. Input starting later closes it,
 * reports it if it passes the checks in SendTrailingPeriod, and opens a new one. Flush reports the
 * open period at the end of input, and Reset drops it without reporting.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

/// <summary>
/// Helper class that assists in accumulating dynamic threshold data
/// </summary>
sealed class PeriodAggregator
{
    /// <summary>
    /// Limits as TimeSpan values; the constructor maps a negative or NaN argument to zero for the
    /// minimum and the gap, and to TimeSpan.MaxValue for the maximum, which leaves that bound open.
    /// </summary>
    TimeSpan minTime;
    TimeSpan maxTime;
    TimeSpan allowedGap;

    /// <summary>
    /// The period being built; null until the first Add and again after Reset.
    /// </summary>
    MarkedPeriod targetPeriod;
    EventHandler<PeriodEventArgs> periodAccumulated;

    public PeriodAggregator(double MinimumTime, double MaximumTime, double AllowableGap)
    {
        if (MinimumTime >= 0 && !Double.IsNaN(MinimumTime))
            this.minTime = TimeSpan.FromSeconds(MinimumTime);
        else
            this.minTime = TimeSpan.Zero;

        if (MaximumTime >= 0 && !Double.IsNaN(MaximumTime))
            this.maxTime = TimeSpan.FromSeconds(MaximumTime);
        else
            this.maxTime = TimeSpan.MaxValue;

        if (AllowableGap >= 0 && !Double.IsNaN(AllowableGap))
            this.allowedGap = TimeSpan.FromSeconds(AllowableGap);
        else
            this.allowedGap = TimeSpan.Zero;

        Reset();
    }

    public void AddPeriodHandler(EventHandler<PeriodEventArgs> handler)
    {
        periodAccumulated += handler;
    }

    public void RemovePeriodHandler(EventHandler<PeriodEventArgs> handler)
    {
        periodAccumulated -= handler;
    }

    /// <summary>
    /// Resets the accumulator
    /// </summary>
    public void Reset()
    {
        targetPeriod = null;
    }

    public void Flush()
    {
        SendTrailingPeriod();
    }

    /// <summary>
    /// Sends the trailing period
    /// </summary>
    void SendTrailingPeriod()
    {
        // A period is reported only when at least one handler is attached, IsValid is set, and its
        // duration runs from minTime inclusive up to maxTime exclusive.
        if (targetPeriod != null && periodAccumulated != null)
            if (targetPeriod.IsValid && targetPeriod.Duration >= minTime && targetPeriod.Duration < maxTime)
                periodAccumulated(this, new PeriodEventArgs(targetPeriod));
    }

    public TimeSpan GetMinDuration()
    {
        return minTime;
    }

    public void SetMinDuration(TimeSpan value)
    {
        minTime = value;
    }

    public TimeSpan GetMaxDuration()
    {
        return maxTime;
    }

    public void SetMaxDuration(TimeSpan value)
    {
        maxTime = value;
    }

    public TimeSpan GetMergeGap()
    {
        return allowedGap;
    }

    public void SetMergeGap(TimeSpan value)
    {
        allowedGap = value;
    }

    /// <summary>
    /// Adds an interval to the serie
    /// </summary>
    public void Add(MarkedPeriod period)
    {
        if (targetPeriod == null){
            targetPeriod = new MarkedPeriod(period);
            return;
        }

        if (targetPeriod.Overlaps(period)){
            targetPeriod.Merge(period);
            return;
        }

        // Example: open period 10.000 to 10.020 s and the next one starting at 10.030 s give a gap
        // of 0.010 s; with a 0.021 s allowed gap the open period becomes 10.000 s to the next
        // one's end. A negative gap matches no branch, so that period is left out.
        TimeSpan gap = period.From - targetPeriod.To;
        if (gap.TotalSeconds >= 0){
            if (gap <= allowedGap){
                targetPeriod = new MarkedPeriod(targetPeriod.From, period.To, targetPeriod.IsValid || period.IsValid);
                return;
            }
            else
            {
                SendTrailingPeriod();
                targetPeriod = new MarkedPeriod(period);
            }
        }
    }
}

//class extending period class to incorporate validity
sealed class MarkedPeriod : Period
{
    public bool IsValid = true;

    public MarkedPeriod(DateTime from, DateTime to, bool val)
        : base(from, to){
        this.IsValid = val;
    }

    public MarkedPeriod(MarkedPeriod period)
        : base(period){
        this.IsValid = period.IsValid;
    }
}
