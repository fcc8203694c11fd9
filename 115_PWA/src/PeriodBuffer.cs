using System.Collections.Generic;
using Lorvitor.ComponentModel;

/// <summary>
/// This class holds a list of periods where there is supposed to be pulse waves
/// </summary>
internal sealed class PeriodBuffer
{
	List<Period> m_PwPeriodFinder = new List<Period>();
	int m_Count = 0;

	public PeriodBuffer()
	{
	}

	// The members its phases call (written from its callers, as PeriodOverlapChecker, the older form of this
	// buffer): periods are added in time order and asked about in time order, so the start index only moves forward.
	public void AddPeriod(Period period)
	{
		m_PwPeriodFinder.Add(period);
	}

	public bool OverlapsAnyPeriod(Period range)
	{
		for (int x = m_Count; x < m_PwPeriodFinder.Count; x++)
		{
			Period period = m_PwPeriodFinder[x];
			if (period.From > range.To)
			{
				m_Count = x;
				break;
			}
			if (range.Overlaps(period))
			{
				m_Count = x;
				return true;
			}
		}
		return false;
	}
}
