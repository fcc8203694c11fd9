using System;
using Lorvitor.SystemUtilities.Extensions;

namespace BraneRix.SignalProcessing.Filter
{
	/// <summary>
	/// Implements an LMS adaptive filter
	/// </summary>
	public class LMSAdaptiveFilter : IAdaptiveFilter
	{
		#region Fields

		private readonly double m_ff;

		private double[] m_delayLine;

		private int m_delayLinePointer;

		private readonly int m_filterSize;

		private readonly double m_stepSize;

		private double[] m_taps;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new LMSAdaptiveFilter
		/// </summary>
		/// <param name="filterSize">Number of filter coefficients</param>
		/// <param name="stepSize">Step size coefficient</param>
		/// <param name="forgettingFactor">Forgetting factor (0 to 1)</param>
		public LMSAdaptiveFilter(int filterSize, double stepSize, double forgettingFactor)
		{
			// The forgetting factor is tested with Between using a false flag; filter size and
			// step size must be strictly positive.
			if (filterSize <= 0 || stepSize <= 0 || Lorvitor.SystemUtilities.Extensions.DoubleExtensions.Between(forgettingFactor, 0.0, 1.0, false) == false)
			{
				throw new ArgumentException();
			}

			m_filterSize = filterSize;
			m_stepSize = stepSize;
			m_ff = forgettingFactor;

			// Reset allocates taps and delay line, so both are zero-filled arrays of Size before
			// first use.
			Reset();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Resets the internal coefficients and delay line to zero.
		/// </summary>
		public void Reset()
		{
			SetTaps(new double[Size]);
			ResetDelayLine();
		}

		/// <include file='Interfaces.xml' path='IFilter/ResetDelayLine' />
		public void ResetDelayLine()
		{
			// The delay line is used circularly through m_delayLinePointer, which must restart at
			// 0 whenever the buffer is replaced.
			m_delayLine = new double[Size];
			m_delayLinePointer = 0;
		}

		/// <summary>
		/// Estimates the perturbance part of each perturbed sample from the last Size perturbance
		/// samples and gives back the error (perturbed minus estimate); each tap forgets by the
		/// forgetting factor and learns by step size times normalisation times error times input.
		/// </summary>
		public double[] Process(double[] perturbedSignal, double[] perturbanceSignal)
		{
			if (perturbedSignal == null || perturbanceSignal == null || perturbedSignal.Length != perturbanceSignal.Length)
			{
				throw new ArgumentException();
			}

			var output = new double[perturbedSignal.Length];
			for (int n = 0; n < perturbedSignal.Length; n++)
			{
				m_delayLine[m_delayLinePointer] = perturbanceSignal[n];

				double estimate = 0.0;
				for (int k = 0; k < Size; k++)
				{
					estimate += m_taps[k] * m_delayLine[(m_delayLinePointer - k + Size) % Size];
				}

				double error = perturbedSignal[n] - estimate;
				double gain = m_stepSize * GetNormalizationValue(error) * error;
				for (int k = 0; k < Size; k++)
				{
					m_taps[k] = m_ff * m_taps[k] + gain * m_delayLine[(m_delayLinePointer - k + Size) % Size];
				}

				m_delayLinePointer = (m_delayLinePointer + 1) % Size;
				output[n] = error;
			}

			return output;
		}

		/// <summary>
		/// Returns the normalization value.
		/// </summary>
		/// <param name="errorValue">Error value</param>
		/// <returns>Normalization value</returns>
		/// <remarks>
		/// Derived classes should override this to return the normalization value.
		/// </remarks>
		protected virtual double GetNormalizationValue(double errorValue)
		{
			// 1.0 leaves the step size unscaled, giving plain LMS.
			return 1.0;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the filter's length
		/// </summary>
		public int Size => m_filterSize;

		/// <summary>
		/// Step size
		/// </summary>
		public double StepSize => m_stepSize;

		/// <summary>
		/// Gets the filter's output data
		/// </summary>
		public double[] Taps => m_taps;

		/// <summary>
		/// Sets the filter taps to the specific numbers.
		/// </summary>
		/// <param name="taps">Filter taps to set</param>
		private void SetTaps(double[] taps)
		{
			// Stores the array itself, so Taps returns that same array and changes to it alter the
			// filter.
			m_taps = taps;
		}

		#endregion
	}
}
