/*
 * Keeps index ranges around a current range and enumerates them in order: the preceding ranges,
 * then the current one, then the following ones.
 */
using System.Collections;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

internal sealed partial class RangeSequence : IEnumerable<DataIndexRange<double>>
{
    private List<DataIndexRange<double>> precedingRanges;
    private List<DataIndexRange<double>> followingRanges;
    private readonly int maximumCount;
    private readonly double sampleRate;
    private DataIndexRange<double> currentRange;

    public RangeSequence(double sampleRate, DataIndexRange<double> range)
    {
        this.sampleRate = sampleRate;
        // Ten seconds' worth of samples, truncated toward zero: at 25.5 Hz this is 255.
        maximumCount = (int)(10 * sampleRate);
        AddRange(range);
    }

    public IEnumerator<DataIndexRange<double>> GetEnumerator()
    {
        return EnumerateRanges();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private IEnumerator<DataIndexRange<double>> EnumerateRanges()
    {
        // Either list may be null; a null list yields nothing rather than failing.
        if (precedingRanges != null)
        {
            foreach (var range in precedingRanges)
            {
                yield return range;
            }
        }
        // A null current range is left out, so the sequence can hold only neighbouring ranges.
        if (CurrentRange() != null)
        {
            yield return CurrentRange();
        }
        if (followingRanges != null)
        {
            foreach (var range in followingRanges)
            {
                yield return range;
            }
        }
    }
}
