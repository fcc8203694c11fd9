/*
 * Groups the inputs reported by an XpneaReferenceProcessor into two independent runs, each cut by
 * its own ratio threshold, and raises the primary or secondary event for a closed run whose
 * display duration falls within the configured bounds. The constructor subscribes to the
 * processor, so detection is driven entirely by its XpneaInputFound and Finalized events. Each
 * input either extends the open candidate of a track or closes it, reports it if it qualifies, and
 * then starts a new candidate from that input. Finalized closes both open candidates. Handlers are
 * added and removed with lock-free compare-exchange loops.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.DetectorLibrary.Components;

#region Xpnea Reference Algorithms

sealed class DualThresholdXpneaDetector
{
    readonly double ratio;
    readonly double ratioCentral;
    TimeSpan optimalDisplay;
    TimeSpan maximumDisplay;
    readonly PositionToTimeDelegate positionToTime;
    XpneaCandidate xpneaCandidate;
    XpneaCandidate xpneaCandidateCentral;
    EventHandler<XpneaEventArgs> xpneaDetected;
    EventHandler<XpneaEventArgs> xpneaCentralDetected;

    public DualThresholdXpneaDetector(
        double xpneaMinimalRatio, 
        double xpneaMinimalRatioCentral, 
        TimeSpan optimalDisplay,
        TimeSpan maximumDisplay, 
        XpneaReferenceProcessor processor, 
        PositionToTimeDelegate positionToTime)
    {
        // The threshold is stored inverted: a minimal ratio of 0.3 gives 0.7, and any input whose
        // Ratio exceeds 0.7 ends the current run instead of extending it.
        this.ratio = 1 - xpneaMinimalRatio;
        this.ratioCentral = 1 - xpneaMinimalRatioCentral;
        this.optimalDisplay = optimalDisplay;
        this.maximumDisplay = maximumDisplay;
        // Nothing is detected until the processor raises these events.
        processor.XpneaInputFound += InputFound;
        processor.Finalized += Finalized;
        this.positionToTime = positionToTime;
    }

    public void AddPrimaryHandler(EventHandler<XpneaEventArgs> handler)
    {
        // The loop retries the swap until no other thread replaced the delegate between the read
        // and the exchange, so concurrent subscriptions are not lost.
        EventHandler<XpneaEventArgs> temp = xpneaDetected;
        EventHandler<XpneaEventArgs> undone;
        do
        {
            undone = temp;
            EventHandler<XpneaEventArgs> target = (EventHandler<XpneaEventArgs>)Delegate.Combine(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<XpneaEventArgs>>(ref this.xpneaDetected, target, undone);
        } while (temp != undone);
    }

    public void RemovePrimaryHandler(EventHandler<XpneaEventArgs> handler)
    {
        EventHandler<XpneaEventArgs> temp = xpneaDetected;
        EventHandler<XpneaEventArgs> undone;
        do
        {
            undone = temp;
            EventHandler<XpneaEventArgs> target = (EventHandler<XpneaEventArgs>)Delegate.Remove(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<XpneaEventArgs>>(ref this.xpneaDetected, target, undone);
        } while (temp != undone);
    }

    public void AddSecondaryHandler(EventHandler<XpneaEventArgs> handler)
    {
        EventHandler<XpneaEventArgs> temp = xpneaCentralDetected;
        EventHandler<XpneaEventArgs> undone;
        do
        {
            undone = temp;
            EventHandler<XpneaEventArgs> target = (EventHandler<XpneaEventArgs>)Delegate.Combine(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<XpneaEventArgs>>(ref this.xpneaCentralDetected, target, undone);
        } while (temp != undone);
    }

    public void RemoveSecondaryHandler(EventHandler<XpneaEventArgs> handler)
    {
        EventHandler<XpneaEventArgs> temp = xpneaCentralDetected;
        EventHandler<XpneaEventArgs> undone;
        do
        {
            undone = temp;
            EventHandler<XpneaEventArgs> target = (EventHandler<XpneaEventArgs>)Delegate.Remove(undone, handler);
            temp = System.Threading.Interlocked.CompareExchange<EventHandler<XpneaEventArgs>>(ref this.xpneaCentralDetected, target, undone);
        } while (temp != undone);
    }

    /// <summary>
    /// Closes both open candidates once the input ends, obstructive first and central second, so
    /// any pending run is reported.
    /// </summary>
    void Finalized(object sender, EventArgs e)
    {
        CalculateObstructive();
        CalculateCentral();
    }

    void InputFound(object sender, XpneaReferenceInputEventArgs e)
    {
        // The first input, or one above the threshold, closes the current candidate (reporting it
        // if it qualifies) and seeds a new candidate with itself.
        if (xpneaCandidate == null || e.Input.Ratio > ratio)
        {
            CalculateObstructive();
            xpneaCandidate = new XpneaCandidate(e.Input);
        }
        else
        {
            xpneaCandidate.AddContent(e.Input);
        }

        // The central track uses its own threshold, so the same input can close the obstructive
        // candidate while it extends the central one, or the reverse.
        if (xpneaCandidateCentral == null || e.Input.Ratio > ratioCentral)
        {
            CalculateCentral();
            xpneaCandidateCentral = new XpneaCandidate(e.Input);
        }
        else
        {
            xpneaCandidateCentral.AddContent(e.Input);
        }
    }

    void CalculateObstructive()
    {
        // Report the candidate as an xpnea when it qualifies, then drop it.
        if (xpneaCandidate != null && xpneaCandidate.HasContent && xpneaDetected != null)
        {
            Apnea2 xpnea = xpneaCandidate.ToXpnea(positionToTime);
            // Both bounds are inclusive: with 10 s and 120 s, a 10 s display is reported and a 121
            // s display is dropped.
            if (xpnea.Display.Duration >= optimalDisplay && xpnea.Display.Duration <= maximumDisplay)
                xpneaDetected(this, new XpneaEventArgs(xpnea));
        }

        // The candidate is cleared whether or not it was reported, and also when no handler is
        // attached, in which case it is never converted.
        xpneaCandidate = null;
    }

    void CalculateCentral()
    {
        // Report the candidate as an xpnea when it qualifies, then drop it.
        if (xpneaCandidateCentral != null && xpneaCandidateCentral.HasContent && xpneaCentralDetected != null)
        {
            Apnea2 xpnea = xpneaCandidateCentral.ToXpnea(positionToTime);
            if (xpnea.Display.Duration >= optimalDisplay && xpnea.Display.Duration <= maximumDisplay)
                xpneaCentralDetected(this, new XpneaEventArgs(xpnea));
        }

        xpneaCandidateCentral = null;
    }
}

#endregion
