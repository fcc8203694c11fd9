using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

/// <summary>
/// Holds two sorted period lists with separate forward-only indices. Periods must be added in time
/// order and queried with increasing ranges, otherwise earlier periods are skipped.
/// </summary>
sealed class PeriodOverlapTracker
{
    // indices to keep track of the sieve's position
    private int m_indexConsiderArtifact;
    private int m_indexExcludeArtifact;
    // exclusion criteria (periods)
    private List<Period> m_consideredArtifact = new List<Period>();
    private List<Period> m_excludedArtifact = new List<Period>();
    

    public PeriodOverlapTracker()
    {
    }

    public void AddFirstPeriod(Period range)
    {
        m_consideredArtifact.Add(range);
    }

    /// <summary>
    /// Checks the specified period.
    /// </summary>
    /// <returns>The fraction of the period that is overlapped.</returns>
    public double GetOverlapFraction(Period range)
    {
        TimeSpan totalOverlap = TimeSpan.Zero;
        for (int x = m_indexConsiderArtifact; x < m_consideredArtifact.Count; x++)
        {
            Period period = m_consideredArtifact[x];
            // the data is sorted. So if we dont overlap by now, we can end here
            if (period.From > range.To)
            {
                m_indexConsiderArtifact = x;
                break;
            }
            
            if (range.Overlaps(period))
            {
                m_indexConsiderArtifact = x;
                // sum the total overlap of the exclusion range and the epoch
                totalOverlap += (range & period).Duration;
            }
        }
        // compute ratio if intersection vs. epoch length
        return (double)totalOverlap.TotalSeconds / range.Duration.TotalSeconds;
    }

    public void AddSecondPeriod(Period range)
    {
        m_excludedArtifact.Add(range);
    }
    
    public bool OverlapsSecondPeriod(Period range)
    {
        for (int x = m_indexExcludeArtifact; x < m_excludedArtifact.Count; x++)
        {
            Period period = m_excludedArtifact[x];
            if (period.From > range.To)
            {
                m_indexExcludeArtifact = x;
                break;
            }
            
            if (range.Overlaps(period))
            {
                m_indexExcludeArtifact = x;
                return true;
            }
        }
        return false;
    }
}
