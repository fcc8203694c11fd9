/*
 * Wraps a session and passes every sample read through a filter, handing all other members to the
 * wrapped session unchanged. The filter keeps state between reads. A read that starts where the
 * previous one ended is therefore filtered as one continuous stream, while a jump to another index
 * primes the filter again first.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;

internal sealed class FilteredSession : ISession
{
	// Fields
	private BraneRix.SignalProcessing.Filter.IFilter filter;
	private ISession session;
	private object syncRoot =new object();
	/// <summary>
	/// long.MinValue makes the first read prime the filter for any ordinary start index.
	/// </summary>
	private long prevStartIndex = long.MinValue;

	// Methods
	public FilteredSession(ISession session, BraneRix.SignalProcessing.Filter.IFilter filter)
	{
		this.filter = filter;
		this.session = session;
	}

	// Properties
	public long NumberOfSamples { get { return this.session.NumberOfSamples; } }

	public bool IsOnline
	{
		get
		{
			return this.session.IsOnline;
		}
	}

	public double SamplingRate
	{
		get
		{
			return this.session.SamplingRate;
		}
	}

	public DateTime StartTime
	{
		get
		{
			return this.session.StartTime;
		}
	}

	public DateTime StopTime
	{
		get
		{
			return this.session.StopTime;
		}
	}

	public TimeSpan Duration
	{
		get
		{
			TimeSpan span =this.StopTime.Subtract(this.StartTime);
			// A stop time earlier than the start time gives zero, not a negative duration.
			if (span < TimeSpan.Zero)
			{
				span = TimeSpan.Zero;
			}
			return span;
		}
	}
	public TimeSpan TimeOffset
	{
		get
		{
			return this.session.TimeOffset;
		}
		set
		{
			this.session.TimeOffset = value;
		}
	}

	public long DateToIndex(DateTime dateTime)
	{
		return this.session.DateToIndex(dateTime);
	}

	public double[] ReadSamples(long startIndex, long numberOfValues, ReadOptions options)
	{
		double[] headerBuffer;
		double[] buffer;
		double[] delayLine;
		double[] filtered;
		bool lockTaken = false;
		double[] result = default(double[]);
		try
		{
			// The lock serializes reads, because they share the filter state and prevStartIndex.
			System.Threading.Monitor.Enter(this.syncRoot, ref lockTaken);
			buffer =this.session.ReadSamples(startIndex, numberOfValues, options);
			if (this.prevStartIndex != startIndex)
			{
				// Reads up to 200 samples just before startIndex as a warm-up, and their filtered
				// output is thrown away. For startIndex 150 it reads 150 samples from index 0, and
				// for 1000 it reads 200 samples from index 800.
				headerBuffer =this.session.ReadSamples(Math.Max(startIndex - 200L, 0L), Math.Min(Math.Max(startIndex, 0L), 200L), options);
				delayLine =new double[2];
				delayLine[0] = 0.0;
				delayLine[1] = 0.0;
				// With fewer than two samples the delay line stays at zero.
				if (buffer.Length > 1)
				{
					delayLine[0] = buffer[0];
					delayLine[1] = buffer[1];
				}
				this.filter.DelayLine = (BraneRix.SignalProcessing.DoubleVector)delayLine;
				this.filter.Reset();
				this.filter.Process((BraneRix.SignalProcessing.DoubleVector)headerBuffer);
			}
			filtered = (double[])this.filter.Process((BraneRix.SignalProcessing.DoubleVector)buffer);
			// Records where the next continuous read would start: reading 500 samples from 1000
			// stores 1500, so a following read at 1500 skips the warm-up.
			this.prevStartIndex = Math.Max(0L, startIndex + filtered.Length);
			result = filtered;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(this.syncRoot);
			}
		}
		return result;
	}
	public DateTime IndexToDate(long index)
	{
		return this.session.IndexToDate(index);
	}
}
