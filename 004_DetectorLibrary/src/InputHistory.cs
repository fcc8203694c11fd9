/*
 * Keeps inputs in arrival order, each tagged with a flag that is set only for the first input
 * added after a truncation, and measures how far an entry's PeakToPeak has dropped relative to the
 * nearest earlier entry whose GetIsPrimaryFlag is true.
 */
using System.Collections.Generic;
using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

sealed class InputHistory
{
    bool newRise;
    readonly List<XpneaRequest> rateMarkers;
    public InputHistory()
    {
        rateMarkers = new List<XpneaRequest>();
    }

    public XpneaInput this[int index]
    {
        get { return rateMarkers[index].GetInput(); }
    }

    public int EntryCount()
    {
        return rateMarkers.Count;
    }

    public void AddInput(XpneaInput entry)
    {
        rateMarkers.Add(new XpneaRequest(entry, newRise));
        newRise = false;
    }

    /// <summary>
    /// Discards every entry from superPos onward, and marks the next added input as the start of a
    /// new rise.
    /// </summary>
    public void TruncateAt(int superPos)
    {
        int count = rateMarkers.Count - superPos;
        rateMarkers.RemoveRange(superPos, count);
        newRise = true;
    }

    /// <summary>
    /// Walks back from the entry before currentIndex. If no flagged entry is found, it stops at
    /// index 0 and uses that entry.
    /// </summary>
    internal double FindReferencePeakToPeak(int currentIndex)
    {
        int peakPos = currentIndex - 1;
        while (peakPos > 0 && !rateMarkers[peakPos].GetIsPrimaryFlag())
        {
            peakPos--;
        }
        return rateMarkers[peakPos].GetInput().PeakToPeak;
    }

    /// <summary>
    /// For example, a reference of 2.0 and an entry of 0.5 give 1 - 0.25 = 0.75.
    /// </summary>
    internal double ComputeRelativeDrop(int i)
    {
        return 1 - rateMarkers[i].GetInput().PeakToPeak / FindReferencePeakToPeak(i);
    }
}
