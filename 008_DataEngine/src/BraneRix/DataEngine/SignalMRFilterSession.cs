using System;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DataEngine
{
	/// <summary>
	/// Represents a single session of an ISignal that belongs to a SignalMRFilter
	/// </summary>
	public class SignalMRFilterSession : ISession
	{
		#region Variables

		// multirate filter
		private MultiRateFIRFilter m_filter;
		
		// session from the original signal
		ISession m_originalSession;

		readonly object m_readSyncLock = new object();

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an instance of the <see cref="SignalMRFilterSession"/> class.
		/// </summary>
		public SignalMRFilterSession(ISession session, double newFreq)
		{
			m_originalSession = session;
			// Both rates are cast to int, so fractional rates are truncated. For example, 250.7 Hz
			// becomes 250.
			m_filter = new MultiRateFIRFilter((int)Math.Round(m_originalSession.SamplingRate,2), (int)Math.Round(newFreq,2));
		}

		#endregion


		#region ISession Members

		/// <summary>
		/// This is the output length in whole samples. For example, 1000 samples upsampled by 2 and
		/// downsampled by 5 give 400.
		/// </summary>
		public long NumberOfSamples
		{
			get { return m_originalSession.NumberOfSamples * m_filter.Upfactor / m_filter.DownFactor; }
		}

		public double[] ReadSamples(long index, long length, ReadOptions options)
		{
			lock (m_readSyncLock)
			{
				// A negative start trims the request. For example, index -10 with length 50 reads
				// samples 0 to 39.
				if (index < 0)
				{
					length += index;
					index = 0;
				}
				var outLen = 0;

				if (length <= 0)
					return new double[0];

				// The request is mapped back to source indices. For example, with up 2 and down 5,
				// output index 40 reads from source index 100.
				var nextindex = index * m_filter.DownFactor / m_filter.Upfactor;	// changed because you can't just up and down arbitrarily due to FIR length; relies on .Read to return data
				var nextlen = length * m_filter.DownFactor / m_filter.Upfactor;
				
				// A request shorter than one source step, such as 1 sample at up 1 and down 4,
				// returns empty.
				if(nextlen == 0) return new double[0];

				var raw = m_originalSession.ReadSamples(nextindex, nextlen, options);
				
				// The buffer is padded by one second of output samples because the filter can
				// return more than the requested length. outLen reports the actual count.
				var outsamples = new double[length + (int)SamplingRate];	// add a little more to compensate for move in .Read
				var rawData = new double[raw.Length * m_filter.Upfactor + (int)SamplingRate];

				m_filter.ProcessSamples(raw, raw.Length, outsamples, rawData, ref outLen);

				var output = new double[outLen];		// allow for partial samples in .Read function
				Buffer.BlockCopy(outsamples, 0, output, 0, outLen * sizeof(double));
				
				return output;
			}
		}

		public virtual bool IsOnline
		{
			get { return m_originalSession.IsOnline; }
		}

		public double SamplingRate
		{
			get { return m_originalSession.SamplingRate * m_filter.Upfactor / m_filter.DownFactor; }
		}

		public DateTime StartTime
		{
			get { return m_originalSession.StartTime; }
		}

		public DateTime StopTime
		{
			// NumberOfSamples / SamplingRate is a floating-point division because SamplingRate is
			// a double.
			get { return m_originalSession.StartTime.AddSeconds(NumberOfSamples / SamplingRate); }
		}

		public TimeSpan Duration
		{
			get 
			{
				TimeSpan t = this.StopTime - this.StartTime;
				// A negative span, for example with a rate of zero or less, is clamped to zero.
				if (t < TimeSpan.Zero)
					t = TimeSpan.Zero;
				return t;
			}
		}

		public TimeSpan TimeOffset
		{
			get { return m_originalSession.TimeOffset; }
			set { m_originalSession.TimeOffset = value; }
		}

		public long DateToIndex(DateTime time)
		{
			// The value is rounded to 7 decimals before the cast, so a product such as 99.99999999
			// becomes 100 rather than 99.
			return (long)Math.Round(((time - this.StartTime).TotalSeconds * this.SamplingRate), 7); // rounding to 7 for idx errors.
		}

		public DateTime IndexToDate(long index)
		{
			return StartTime.AddSeconds(index / SamplingRate);
		}

		#endregion
	}
}
