using System;
using BraneRix.SignalProcessing.Windowing;
using System.Linq;
using Lorvitor.CommonStrings;

namespace BraneRix.SignalProcessing.Statistics
{
	/// <summary>
	/// 
	/// This class calculates the common statistics for a given input stream.
	/// The number of input samples required to calculate stats is defined
	/// in the constructor. Data is feed to the calculator via the Process
	/// function call.
	/// 
	/// </summary>
	public class CircularStatisticsCalculator
	{
		/// <summary>
		/// Holds the buffer size for this instance
		/// </summary>
		readonly int bufferSize;

		/// <summary>
		/// holds the default value for this instance 
		/// </summary>
		readonly double defaultValue;

		/// <summary>
		/// Holds the circular buffer for this instance
		/// </summary>
		CircularArray<double> data;

		/// <summary>
		/// Creates a new instance of the statistics calculator
		/// </summary>
		/// <param name="bufferSize">buffer size</param>
		/// <remarks>
		/// the default value will be mapped to 0.0f
		/// </remarks>
		/// <exception cref="ArgumentException">Range invalid (0,+)</exception>
		public CircularStatisticsCalculator(int bufferSize)
			: this(bufferSize, 0.0f)
		{

		}

		/// <summary>
		/// Creates a new instance of the statistics calculator
		/// </summary>
		/// <param name="bufferSize">buffer size</param>
		/// <param name="defaultValue">default value</param>
		/// <exception cref="ArgumentException">Range invalid (0,+)</exception>
		public CircularStatisticsCalculator(int bufferSize, double defaultValue)
		{
			// A size of zero or less is rejected here, so every later statistic works on at least
			// one slot.
			if (bufferSize <= 0)
				throw new ArgumentException(Resources.Strings.CircularStatInputBufferSizeExceptions, nameof(bufferSize));
			this.bufferSize = bufferSize;
			this.defaultValue = defaultValue;
			// Reset builds the buffer, so the instance is usable as soon as the constructor
			// returns.
			Reset();
		}

		/// <summary>
		/// Returns the buffer size for this instance
		/// </summary>
		public int BufferSize
		{
			get
			{
				return bufferSize;
			}
		}

		/// <summary>
		/// Performs a reset operation
		/// </summary>
		/// <remarks>
		/// Upon reset the internal data buffer will be flushed.
		/// </remarks>
		public void Reset()
		{
			// A fresh buffer replaces the old one; every slot starts at the default value, not
			// empty, so statistics taken before it fills include those defaults.
			data = new CircularArray<double>(bufferSize, defaultValue);
		}

		/// <summary>
		/// process a sample value 
		/// </summary>
		/// <param name="data">sample value</param>
		public void Process(double data)
		{
			this.data.AddData(data);
		}

		/// <summary>
		/// process a vector of sample values
		/// </summary>
		/// <param name="data">vector of sample values</param>
		public void Process(DoubleVector data)
		{
			// The vector is cast to a plain array before being added to the circular buffer.
			this.data.AddData((double[])data);
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the minimum value.
		/// </summary>
		public double Min
		{
			get
			{
				return SignalProcessingIpp.Statistics.Min(data.SourceArray);
			}
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the maximum value.
		/// </summary>
		public double Max
		{
			get
			{
				return SignalProcessingIpp.Statistics.Max(data.SourceArray);
			}
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the mean value.
		/// </summary>
		public double Mean
		{
			get
			{
				return SignalProcessingIpp.Statistics.Mean(data.SourceArray);
			}
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the standard deviation value.
		/// </summary>
		public double SD
		{
			get
			{
				return SignalProcessingIpp.Statistics.StandardDeviation(data.SourceArray);
			}
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the variance value.
		/// </summary>
		public double Variance
		{
			get
			{
				// Variance is derived from the standard deviation, e.g. an SD of 3 gives 9.
				return Math.Pow(SD, 2);
			}
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the sum of input samples.
		/// </summary>
		public double Sum
		{
			get
			{
				return SignalProcessingIpp.Statistics.Sum(data.SourceArray);
			}
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the mean value.
		/// </summary>
		public double GetCentileMean(double lowCentile, double highCentile)
		{
			return PolyInternalGetCentileStat(lowCentile, highCentile, (vector) => SignalProcessingIpp.Statistics.Mean(vector));
		}

		/// <summary>
		/// Return Nan when it performed unable to receive the minimum value.
		/// </summary>
		public double GetCentileMin(double lowCentile, double highCentile)
		{
			return PolyInternalGetCentileStat(lowCentile, highCentile, (vector) => SignalProcessingIpp.Statistics.Min(vector));
		}


		/// <summary>
		/// Return Nan when it performed unable to receive the maximum value.
		/// </summary>
		public double GetCentileMax(double lowCentile, double highCentile)
		{
			return PolyInternalGetCentileStat(lowCentile, highCentile, (vector) => SignalProcessingIpp.Statistics.Max(vector));
		}

		private double PolyInternalGetCentileStat(double lowCentile, double highCentile, Func<DoubleVector, double> polyDelegate)
		{
			// Bounds are fractions in [0, 1] and low must be strictly below high; anything else
			// gives NaN rather than an exception.
			if (lowCentile < 0 || lowCentile > 1 || highCentile < 0 || highCentile > 1 || lowCentile >= highCentile)
				return double.NaN;
			double[] cacheBuffer = data.SourceArray;
			// The array is sorted in place before slicing, so the slice holds the
			// lowest-to-highest ranks between the two fractions.
			Array.Sort(cacheBuffer);
			DoubleVector cacheBufferVector = new DoubleVector(cacheBuffer);
			// Both bounds are truncated toward zero; with 10 samples, 0.25 and 0.75 give indices 2
			// and 7.
			DoubleVector subVector = cacheBufferVector.SubVector((int)(lowCentile * cacheBufferVector.Length), (int)(highCentile * cacheBufferVector.Length));
			return polyDelegate(subVector);
		}
	}
}
