using System;
using System.Collections.Generic;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Filter;

namespace BraneRix.DataEngine
{

	/// <summary>
	/// Implements the ISession interface and propreits a virtual filter processing
	/// on the input source.
	/// </summary>
	public class SignalDisplayFilterSession : ISession
	{
		#region Private Fields
		private object _cacheLock = new object();
		private IFilter _hfFilter;
		private IFilter _lfFilter;
		private IFilter _notchFilter;
		private ISession _source;
		private long _cacheIndex = long.MinValue;
		private double _threshold = 0.5;
		private bool _isInverted;
		private int _FilterSize;
		private double[] _cacheBuffer;
		private bool _IsCahce;
		private double _minimumValue = 1e-15;
		private List<CacheEntry> _cacheList = new List<CacheEntry>();
		#endregion

		#region Public Constructors

		/// <summary>
		/// The threshold must be stored before GetFilterCacheSize runs, because that size is
		/// derived from it.
		/// </summary>
		public SignalDisplayFilterSession(ISession session, IFilter hfFilter, IFilter lfFilter, IFilter powerlineFilter, bool invert, double filterRatio, bool enableCache, double minimumValue)
		{
			_hfFilter = hfFilter;
			_lfFilter = lfFilter;
			_notchFilter = powerlineFilter;
			_isInverted = invert;
			_source = session;
			_threshold = filterRatio;
			_cacheBuffer = new double[GetFilterCacheSize()];
			_FilterSize = GetFilterCacheSize();
			_IsCahce = enableCache;
			_minimumValue = minimumValue;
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
		/// Cache hits need an exact match on both index and length. The list is emptied once it
		/// holds more than 50 entries. Results longer than 10000 samples, or shorter than
		/// requested, are never cached.
		/// </summary>
		public double[] ReadSamples(long index, long length, ReadOptions options)
		{
			if (_IsCahce)
			{
				lock (_cacheLock)
				{
					if (_cacheList.Count > 50)
					{
						_cacheList.Clear();
					}

					// search in cache.
					foreach (CacheEntry cache in _cacheList)
					{
						if (cache.startIndex == index && cache.sampleCount == length)
						{
							return cache.samples;
						}
					}
				}
			}

			double[] data = ReadSamplesImpl(index, length, options);

			// limit the cache array size to be smaller than 10,000
			// or else do not cache
			if (data.Length > 10000) return data;

			// cache the data for future reference.
			if (_IsCahce && data.Length == length)
			{
				lock (_cacheLock)
				{
					_cacheList.Add(new CacheEntry { samples = data, startIndex = index, sampleCount = length });
				}

			}


			return data;
		}

		/// <summary>
		/// IIR filters need history to settle. A non-contiguous read therefore reads _FilterSize
		/// extra samples before the index, resets the filters, runs them over the whole block and
		/// keeps only the tail.
		/// </summary>
		private double[] ReadSamplesImpl(long index, long length, ReadOptions options)
		{
			lock (_cacheLock)
			{

				// adjust the size of the array to the data;
				length = Math.Max(0, Math.Min(_source.NumberOfSamples - index, length));

				// check that the segment is within bounds
				if (index < 0)
				{
					length += index;
					index = 0;
				}

				// index are out of bounds
				if (length <= 0 || index >= this.NumberOfSamples)
				{
					return new double[0];
				}

				// check to see if we need the cache 
				bool isCacheNeeded = (_lfFilter != null || _notchFilter != null || _hfFilter != null) && _cacheIndex != index;

				double[] data;
				if (isCacheNeeded)
				{
					long index_offset = index - _FilterSize;
					if (index_offset < 0)
					{
						// Near the start there is not enough history. Samples 0 to index+length
						// are read, and the front is padded with copies of the first sample to
						// limit the start-up step.
						double[] tmpdata = _source.ReadSamples(0, length + index, ReadOptions.PreserveData);
						if (tmpdata.Length == 0) return new double[0];

						data = new double[_FilterSize + tmpdata.Length];

						for (int i = 0; i < _FilterSize; i++)
						{
							data[i] = tmpdata[0];

						}

						// Offsets for Buffer.BlockCopy are in bytes, and a double is 8 bytes.
						int by = _FilterSize * 8;

						System.Buffer.BlockCopy(tmpdata, 0, data, by, tmpdata.Length * 8);
					}
					else
					{
						data = _source.ReadSamples(index - _FilterSize, length + _FilterSize, ReadOptions.PreserveData);
					}


					if (_hfFilter != null) _hfFilter.Reset();
					if (_lfFilter != null) _lfFilter.Reset();
					if (_notchFilter != null) _notchFilter.Reset();
				}
				else
				{

					data = _source.ReadSamples(index, length, options);
				}


				if (data.Length > 0)
				{
					if (_hfFilter != null) data = _hfFilter.Process(data);
					if (_lfFilter != null) data = _lfFilter.Process(data);
					if (_notchFilter != null) data = _notchFilter.Process(data);
					// Zeroes every sample whose magnitude is below _minimumValue and applies
					// inversion. This runs after all the filters.
					ProcessFilter(data, this._isInverted, _minimumValue);

					if (isCacheNeeded)
					{
						length = Math.Min(data.Length, length);
						double[] output = new double[length];

						// Keeps the last 'length' samples, which drops the warm-up prefix.
						System.Buffer.BlockCopy(data, (data.Length - (int)length) * 8, output, 0, (int)length * 8);
						data = output;
					}

					// Records where this read ended, so the next contiguous read skips the
					// warm-up.
					_cacheIndex = Math.Max(0, index + data.Length);
				}

				return data;
			}


		}

		private unsafe void ProcessFilter(double[] data, bool aInvert, double threshold)
		{
			fixed (double* pData_ = data)
			{
				double* pData = pData_;
				double* pDataEnd = pData_ + data.Length;
				double f = aInvert ? -1.0 : 1.0;

				for (; pData != pDataEnd; pData++)
				{
					double raw_sample = *pData;

					if (Math.Abs(raw_sample) < threshold)
					{
						*pData = 0;
					}
					else
					{
						*pData = raw_sample * f;
					}
				}
			}
		}

		/// <summary>
		/// Returns the larger of 20 seconds of samples and 6 × 2 / threshold. At 256 Hz with a 0.1
		/// Hz low cut, the ratio is 0.00078, which gives 15360 against 5120, so 15360 is used.
		/// </summary>
		private int GetFilterCacheSize()
		{

			double Wlff_sample = 2.0 / _threshold;
			long filter1overshoot = (long)(20.0 * _source.SamplingRate);

			int size = (int)Math.Max(filter1overshoot, (6.0 * Wlff_sample));

			return size;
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

		#region Nested Definition

		private sealed class CacheEntry
		{
			public double[] samples;
			public long startIndex;
			public long sampleCount;
		}
		#endregion
	}
}
