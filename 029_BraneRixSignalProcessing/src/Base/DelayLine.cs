/*
 * Delays samples by a fixed count using a ring buffer: each AddData call returns the value in the
 * current slot, overwrites it with the new sample and advances the slot, wrapping at the end. With
 * length 3 and initial value 0, feeding 1, 2, 3, 4 returns 0, 0, 0, 1.
 */
using System;

namespace BraneRix.SignalProcessing.Base
{
	public class DelayLine
	{
		private readonly DoubleVector _delayLine;
		private int _currentIndex;

		public DelayLine(int sampleSize, double initialValue)
		{
			if (sampleSize <= 0)
				throw new ArgumentException("Sample size is invalid, valid range > 0.");

			_currentIndex = 0;
			_delayLine = new DoubleVector(sampleSize, initialValue);
		}

		public DelayLine(DoubleVector initialValues)
		{
			if (initialValues.Length <= 0)
				throw new ArgumentException("Sample size is invalid, valid size > 0.");

			_delayLine = new DoubleVector((DoubleVector)initialValues.Clone());
			_currentIndex = 0;
		}

		/// <summary>
		/// Runs the same exchange as the single-sample overload for each input in order, collecting
		/// the delayed values.
		/// </summary>
		public DoubleVector AddData(DoubleVector data)
		{
			var vector = new double[data.Length];
			for (int i = 0; i < data.Length; i++)
			{
				vector[i] = _delayLine[_currentIndex];
				_delayLine[_currentIndex] = data[i];

				_currentIndex++;
				_currentIndex %= _delayLine.Length;
			}
			return (DoubleVector)vector;
		}

		public double AddData(double data)
		{
			double d = _delayLine[_currentIndex];
			_delayLine[_currentIndex] = data;
			_currentIndex++;
			_currentIndex %= _delayLine.Length;

			return d;
		}

		public DoubleVector Data
		{
			get
			{
				// Rebuilds the contents oldest first: the slots from the current index to the end,
				// then those before it.
				var vector = new DoubleVector(_delayLine.Length);
				int index;
				for (index = this._currentIndex; index < this._delayLine.Length; index++)
				{
					vector[index - this._currentIndex] = this._delayLine[index];
				}

				int xx = vector.Length - _currentIndex;
				for (int i = 0; i < _currentIndex; i++)
				{
					vector[xx + i] = this._delayLine[i];
				}
				return vector;
			}
		}

		public int Length
		{
			get { return _delayLine.Length; }
		}
	}
}
