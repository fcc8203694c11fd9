using System;
using SignalProcessingIpp;

namespace BraneRix.SignalProcessing.Filter
{
	/// <summary>
	/// IIR filter whose running state lives in an IPP state object; m_b, m_a and m_z keep the
	/// construction values so Reset can rebuild that state.
	/// </summary>
	public class IIRFilter : IFilter
	{
		#region Fields

		/// <summary>
		/// Numerator coefficients
		/// </summary>
		private DoubleVector m_b;

		/// <summary>
		/// Denominator coefficients
		/// </summary>
		private DoubleVector m_a;

		/// <summary>
		/// Delay line
		/// </summary>
		private DoubleVector m_z;

		/// <summary>
		/// IIR state
		/// </summary>
		private SignalProcessingIpp.IIRFilter.IppsIIRState_64f m_iirState;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new IIR filter.
		/// </summary>
		/// <param name="numerator">Numerator</param>
		/// <param name="denominator">Denominator</param>
		public IIRFilter(DoubleVector numerator, DoubleVector denominator)
		{
			// A filter of order N has N+1 coefficients per side and N delay elements, e.g. 3
			// coefficients give a 2-element delay line.
			var z = new DoubleVector(numerator.Length - 1, 0.0);     // reset delay line
			Construct(numerator, denominator, z);
		}

		private void Construct(DoubleVector a, DoubleVector c, DoubleVector z)
		{
			// Equal lengths already make the sum even, so this check only fails when the lengths
			// differ.
			if ((a.Length + c.Length) % 2 != 0)
			{
				throw new ArgumentException("The sum of the length of the coefficient arrays must be even.");
			}

			if (a.Length != c.Length)
			{
				throw new ArgumentException("The length of the coefficient arrays must be the same.");
			}

			if (a.Length != z.Length + 1)
			{
				throw new ArgumentException("The length of the delay line must be the length of the coefficient arrays - 1.");
			}

			// Clones keep later changes to the caller's vectors from affecting Reset and the
			// exposed coefficients.
			m_b = (DoubleVector) a.Clone();
			m_a = (DoubleVector) c.Clone();
			m_z = (DoubleVector) z.Clone();
			m_iirState = SignalProcessingIpp.IIRFilter.Init((double[]) InterleaveArray(a, c), (double[]) z);
		}

		/// <summary>
		/// The IPP state must be released here because the class offers no other disposal path.
		/// </summary>
		~IIRFilter()
		{
			m_iirState?.Dispose();
			m_iirState = null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Taps are laid out as all numerator values followed by all denominator values, not
		/// alternated: b=[1,2], a=[3,4] gives [1,2,3,4].
		/// </summary>
		private DoubleVector InterleaveArray(DoubleVector a, DoubleVector c)
		{
			var taps = new DoubleVector(2 * a.Length);
			for (var i = 0; i < a.Length; i++)
			{
				taps[i] = a[i];
				taps[i + a.Length] = c[i];
			}

			return taps;
		}

		/// <include file='Interfaces.xml' path='IFilter/Process' />
		public DoubleVector Process(DoubleVector data)
		{
			return (DoubleVector) SignalProcessingIpp.IIRFilter.Filter((double[]) data, m_iirState);
		}

		/// <include file='Interfaces.xml' path='IFilter/Flush' />
		public DoubleVector Flush()
		{
			// Feeding Size zeros drains the samples still held in the delay line; Reset then
			// restores the stored initial delay line.
			var output = (DoubleVector) SignalProcessingIpp.IIRFilter.Filter((double[]) new DoubleVector(m_b.Length - 1, 0.0), m_iirState);
			Reset();
			return output;
		}

		/// <include file='Interfaces.xml' path='IFilter/Reset' />
		public void Reset()
		{
			// Reset rebuilds the state from m_z, so it returns to the last delay line that was
			// set, not necessarily zeros.
			m_iirState.Dispose();
			m_iirState = SignalProcessingIpp.IIRFilter.Init((double[]) InterleaveArray(m_b, m_a), (double[]) m_z);
		}

		#endregion

		#region Properties

		/// <inheritdoc cref="IFilter" />
		public int Size => m_b.Length - 1;

		/// <summary>
		/// Numerator coefficients
		/// </summary>
		public DoubleVector Numerator => m_b;

		/// <summary>
		/// Denominator coefficients
		/// </summary>
		public DoubleVector Denominator => m_a;

		/// <summary>
		/// Filter taps
		/// </summary>
		public DoubleVector Taps => InterleaveArray(m_b, m_a);

		/// <summary>
		/// Delay line
		/// </summary>
		public DoubleVector DelayLine
		{
			get
			{
				// Read from the IPP state, so this reflects the current running delay line rather
				// than m_z.
				var z = new double[m_b.Length - 1];
				SignalProcessingIpp.IIRFilter.GetDelayLine(ref z, m_iirState);
				return (DoubleVector) z;
			}
			set
			{
				if (m_z.Length != value.Length)
				{
					throw new ArgumentException("Value must be the same length as the delay line.");
				}

				// Stored in m_z as well so a later Reset or Flush starts from this value.
				m_z = (DoubleVector) value.Clone();
				SignalProcessingIpp.IIRFilter.SetDelayLine((double[]) m_z, m_iirState);
			}
		}

		/// <summary>
		/// Sets the filter delay line to a constant.
		/// </summary>
		/// <param name="value">The constant at which to set the delay line</param>
		public void SetDelayLineConstant(double value)
		{
			// Updates m_z in place so Reset also returns to this constant.
			for (var i = 0; i < m_z.Length; i++)
			{
				m_z[i] = value;
			}

			SignalProcessingIpp.IIRFilter.SetDelayLine((double[]) m_z, m_iirState);
		}

		/// <inheritdoc cref="IFilter" />
		public int Delay => 0;

		#endregion
	}
}
