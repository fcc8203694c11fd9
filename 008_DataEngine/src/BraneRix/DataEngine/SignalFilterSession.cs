using System;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DataEngine
{
	/// <summary>
	/// Implements the ISession interface and propreits a virtual filter processing
	/// on the input source.
	/// </summary>
	public class SignalFilterSession : ISession
	{
		#region Private Fields
		object _cacheLock = new object();
		IFilter _filter;
		ISession _source;
		long _cacheIndex = long.MinValue;

		#endregion

		#region Public Constructors

		public SignalFilterSession(ISession session, IFilter filter)
		{
			_filter = filter;
			_source = session;
		}

		#endregion

		#region ISession Members

		public long NumberOfSamples
		{
			get
			{
				return _source.NumberOfSamples;
			}
		}

		/// <summary>
		/// The source is read ahead by the filter's Delay, so the output lines up in time with the
		/// input. A negative index shortens the requested length.
		/// </summary>
		public double[] ReadSamples(long index, long length, ReadOptions options)
		{
			lock (_cacheLock)
			{
				if (index < 0)
				{
					length += index;
					index = 0;
				}

				if (length <= 0) return new double[0];

				double[] data = _source.ReadSamples(index + _filter.Delay, length, options);
				// On a non-contiguous read, the delay line is reloaded from the samples before the
				// index. A short read near either end leaves the previous delay line in place.
				if (_cacheIndex != index)
				{
					double[] delay_data = _source.ReadSamples(Math.Max(index - _filter.Delay, 0), _filter.Size, options);

					// we need to reset and reload the delay line
					if (delay_data.Length == _filter.Size) _filter.DelayLine = delay_data;
				}

				double[] output = _filter.Process(data);
				// Records where this read ended, so a contiguous follow-up keeps the current
				// filter state.
				_cacheIndex = Math.Max(0, index + output.Length);
				return output;
			}


		}

		/// <summary>
		/// Gets a boolean value indicating if data source is activate (ie. data is currently being recorded into the data source)
		/// </summary>
		public virtual bool IsOnline
		{
			get { return _source.IsOnline; }
		}

		/// <summary>
		/// Gets a value indicating how fast the underlying data is sampled
		/// </summary>
		public double SamplingRate
		{
			get { return _source.SamplingRate; }
		}

		/// <summary>
		/// Gets a value indicating when the data source was firest started
		/// </summary>
		public DateTime StartTime
		{
			get { return _source.StartTime; }
		}

		/// <summary>
		/// Gets a value indicating when the data source was stopped
		/// </summary>
		public DateTime StopTime
		{
			get { return _source.StopTime; }
		}

		/// <summary>
		/// Gets the duration of the data source.
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				TimeSpan duration = StopTime - StartTime;
				if (duration < TimeSpan.Zero) duration = TimeSpan.Zero;
				return duration;
			}
		}

		/// <summary>
		/// Gets the time offset relatees to the begin of the data soruce.
		/// </summary>
		public TimeSpan TimeOffset
		{
			get { return _source.TimeOffset; }
			set { _source.TimeOffset = value; }
		}

		/// <summary>
		/// Indicates the corresponding index to a DateTime value 
		/// which is based on the time offset property.
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
		public long DateToIndex(DateTime time)
		{
			return _source.DateToIndex(time);
		}

		/// <summary>
		/// Indicates the corresponding DateTime to the index passed in.
		/// This is based on the time offset value.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public DateTime IndexToDate(long index)
		{
			return _source.IndexToDate(index);
		}

		#endregion
	}
}
