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
}
