/*
 * Collects periods and answers overlap queries with a forward-only cursor, m_index, where each
 * query starts. Results hold only when periods are added in time order and queries come in
 * increasing time.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;

sealed class PeriodOverlapChecker
{
    private int m_index;
    private List<Period> m_added = new List<Period>();

    public PeriodOverlapChecker()
    {
    }

    public void AddPeriod(Period period)
    {
        m_added.Add(period);
    }

    public bool OverlapsAnyPeriod(Period range)
    {
        for (int x = m_index; x < m_added.Count; x++)
        {
            Period period = m_added[x];
            if (period.From > range.To)
            {
                // The cursor stops at the first period that starts after the query ends.
                m_index = x;
                break;
            }

            if (range.Overlaps(period))
            {
                m_index = x;
                return true;
            }
        }
        return false;
    }
}
