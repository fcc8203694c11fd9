using System;
using BraneRix.SignalProcessing.IPP;

namespace BraneRix.SignalProcessing.Statistics
{
	/// <summary>
	/// CircularStatisticsCalculator is a facility for gathering statistics from a circular buffer.
	/// </summary>
	public class CircularStatisticsCalculator
	{
		private delegate double VectorFunction(DoubleVector samples);

		private double _defaultValue;
		private CircularArray<double> _array;
		int _bufferSize = -1;

		/// <summary>
		/// Constructs a CircularStatisticsCalculator
		/// </summary>
		/// <param name="bufferSize">size of the circular buffer</param>
		public CircularStatisticsCalculator(int bufferSize) : this(bufferSize, 0.0)
		{
		}

		/// <summary>
		/// Constructs a CircularStatisticsCalculator
		/// </summary>
		/// <param name="bufferSize">size of the circular buffer</param>
		/// <param name="defaultValue">value to initialize buffer with</param>
		public CircularStatisticsCalculator(int bufferSize, double defaultValue)
		{
			if (bufferSize <= 0)
			{
				// A positive size is required; the buffer is filled with the default value from
				// the start.
				throw new ArgumentException(Resources.Strings.CircularStatInputBufferSizeExceptions, "bufferSize");
			}

			_bufferSize = bufferSize;
			_defaultValue = defaultValue;
			Reset();
		}

		/// <summary>
		/// Gets the size of the circular buffer.
		/// </summary>
		public int BufferSize
		{
			get { return _bufferSize; }
		}

		/// <summary>
		/// Resets the calculator, filling the buffer with the default value.
		/// </summary>
		public void Reset()
		{
			// Replaces the whole buffer, so every statistic falls back to the default value until
			// new data arrives.
			_array = new CircularArray<double>(_bufferSize, _defaultValue);
		}

		/// <summary>
		/// Processes the next datum in the circular array.
		/// </summary>
		/// <param name="data">The next datum.</param>
		public void Process(double data)
		{
			_array.AddData(data);
		}

		/// <summary>
		/// Processes a single DoubleVector and adds its elements to the circular array.
		/// </summary>
		/// <param name="data">the data to be added to the circular array</param>
		public void Process(DoubleVector data)
		{
			_array.AddData(data);
		}

		/// <summary>
		/// Gets the minimum value in the circular array. 
		/// </summary>
		public double Min
		{
			get { return IPP.Statistics.Min(_array.SourceArray); }
		}

		/// <summary>
		/// Gets the maximum value in the circular array. 
		/// </summary>
		public double Max
		{
			get { return IPP.Statistics.Max(_array.SourceArray); }
		}

		/// <summary>
		/// Gets the mean of the circular array.
		/// </summary>
		public double Mean
		{
			get { return IPP.Statistics.Mean(_array.SourceArray); }
		}

		/// <summary>
		/// Gets the standard deviation of the circular array.
		/// </summary>
		public double SD
		{
			get { return IPP.Statistics.StandardDeviation(_array.SourceArray); }
		}

		/// <summary>
		/// Gets the variance of the circular array.
		/// </summary>
		public double Variance
		{
			// This is the square of the IPP standard deviation, so it uses the same normalization.
			get { return Math.Pow(SD, 2); }
		}

		/// <summary>
		/// Gets the sum of all the values in the circular array.
		/// </summary>
		public double Sum
		{
			get { return IPP.Statistics.Sum(_array.SourceArray); }
		}

		/// <summary>
		/// Calculates the standard deviation within 2 centiles on the circular array.
		/// </summary>
		/// <param name="lowCentile">the low centile value</param>
		/// <param name="highCentile">the high centile value</param>
		public double GetCentileSD(double lowCentile, double highCentile)
		{
			return ApplyCentileFunction(lowCentile, highCentile, (vector) => { return Maths.SD(vector); });
		}

		/// <summary>
		/// Calculates the mean within 2 centiles on the circular array.
		/// </summary>
		/// <param name="lowCentile">the low centile value</param>
		/// <param name="highCentile">the high centile value</param>
		public double GetCentileMean(double lowCentile, double highCentile)
		{
			return ApplyCentileFunction(lowCentile, highCentile, (vector) => { return Maths.Mean(vector); });
		}

		private double ApplyCentileFunction(double lowCentile, double highCentile, VectorFunction centileFunction)
		{
			// Centiles must be fractions in 0-1 with low below high; otherwise NaN is returned
			// without throwing.
			if (lowCentile < 0.0 || lowCentile > 1.0 || highCentile < 0.0 || highCentile > 1.0 || lowCentile >= highCentile)
			{
				return Double.NaN;
			}

			double[] temp = _array.SourceArray;
			// This sorts SourceArray in place, which may reorder the buffer's own storage.
			Array.Sort(temp);
			DoubleVector ints = new DoubleVector(temp);
			// For 10 values and 0.1-0.9 the range is indices 1 to 9, and SubVector decides whether
			// the end is included.
			int lo = (int)(lowCentile * ints.Length);
			int hi = (int)(highCentile * ints.Length);

			return centileFunction(ints.SubVector(lo, hi));
		}
	}
}
