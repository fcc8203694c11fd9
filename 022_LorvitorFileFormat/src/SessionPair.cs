/*
 * Immutable holder for two sessions and the gap between them, set once in the constructor and read
 * through getters.
 */
using BraneRix.ComponentModel;
using System;

internal sealed class SessionPair
{
	private ISession start;

	private ISession end;

	private TimeSpan gap;

	public SessionPair(ISession start, ISession end, TimeSpan gap)
	{
		this.start = start;
		this.end = end;
		this.gap = gap;
	}

	public ISession GetEnd()
	{
		return this.end;
	}

	public ISession GetStart()
	{
		return this.start;
	}

	public TimeSpan GetGap()
	{
		return this.gap;
	}
}
