using System.Linq;

namespace BraneRix.SignalProcessing.Filter
{
	/// <summary>
	/// Common contract for filters that keep a delay line between Process calls, so consecutive
	/// blocks are filtered as one stream.
	/// </summary>
	public interface IFilter
	{
		/// <summary>
		/// This method performs the filter operation.
		/// </summary>
		/// <param name="data">data to process</param>
		/// <returns>filtered data</returns>
		DoubleVector Process(DoubleVector data);

		/// <summary>
		/// This method performs the flush() operation
		/// </summary>
		/// <returns></returns>
		DoubleVector Flush();

		/// <summary>
		/// This method performs a reset operation.
		/// The delay line will be set to 0.
		/// </summary>
		void Reset();

		/// <summary>
		/// Returns the size of the filter.
		/// </summary>
		int Size
		{
			get;
		}

		/// <summary>
		/// Returns the numerator array (also known as the nominator)
		/// </summary>
		DoubleVector Numerator
		{
			get;
		}

		/// <summary>
		/// Returns the denominator of this filter
		/// </summary>
		DoubleVector Denominator
		{
			get;
		}

		/// <summary>
		/// Returns the tap values of this filter
		/// </summary>
		DoubleVector Taps
		{
			get;
		}

		/// <summary>
		/// Returns or sets a delayline
		/// </summary>
		/// <remarks>
		/// This will allow the user to specifically create and forward filter
		/// delayline states (also known as initial conditions) to different
		/// filters
		/// </remarks>
		DoubleVector DelayLine
		{
			get;
			set;
		}

		/// <summary>
		/// Sets the delayline to a constant value
		/// </summary>
		/// <param name="value">value to assign to the delayline</param>
		/// <remarks>
		/// For instance to generate a flat response just call filter.SetDelayLineConstant(0).
		/// The filter will output 0.
		/// </remarks>
		void SetDelayLineConstant(double value);

		/// <summary>
		/// Returns the delay caused by the filter in number of filtered 
		/// samples!
		/// </summary>
		/// <remarks>
		/// For minimum phase (IIR) filters this is 0. For all FIR filters
		/// this is SIZE-1. The delay must also take into account polyphase
		/// filters that have a delay given below.
		/// </remarks>
		int Delay
		{
			get;
		}
	}

	/// <summary>
	/// Filter that changes the sample rate by UpFactor / DownFactor, e.g. 3 / 2 gives 1.5 times the
	/// input rate.
	/// </summary>
	public interface IMultiRateFilter : IFilter
	{
		/// <summary>
		/// Gets the up rate (also known as L) of this filter
		/// </summary>
		/// <remarks>
		/// The up rate specifies the newly calculated samples per input sample.
		/// 
		/// Public interpolation factor is the numbers of input samples required to generate a output sample
		/// </remarks>
		/// <example>
		/// An UpFactor of 3 means that the filter creates two extra samples per incoming
		/// input sample. The sample rate will therefore be increased in by a factor three.
		/// </example>
		int UpFactor { get; }

		/// <summary>
		/// The Downsampling Factor
		/// </summary>
		/// <remarks>
		/// The down rate specifies after how many output samples one filtered
		/// output is returned.
		/// </remarks>
		/// <example>
		/// A DownFactor of 3 means that the output sample rate will be reduced by
		/// by a factor of three.
		/// </example>
		int DownFactor { get; }

		/// <summary>
		/// The phase to use when calculating new values
		/// </summary>
		/// <remarks>
		/// This is only relevant in the case of UpFactor > 1.
		/// 
		/// Normally all arithmetic operations performed on a polyphase
		/// filter, means that the numerator coefficients are polled according to a special manner. poly-phase output indicator (array index) of the numerator
		/// 
		/// The array elements number has to be equal the UpPhase value, when it is requested to write into output buffer array.
		/// </remarks>
		int UpPhase { get; }

		/// <summary>
		/// Return the input sample to poll
		/// </summary>
		/// <remarks>
		/// This is only relevant in the case of DownFactor > 1
		/// where not every calculation results in a output value.
		/// 
		/// Normally, all arithmetic operations performed on a polyphase decimator,
		/// means that the denominator coefficients are polled according to a special manner.
		/// 
		/// Decimator input sample indicator (array index) of the denominator (filter order specific parameter), 
		/// 
		/// When 0 then the output sample can be determined and the UpPhasesneeded to be called to obtain the values.
		/// Example for L5:M3: e.g. 0, 3, 1, 4, 2, 0.
		/// The value of zero on the 6th sample implies that one output sample would calculated from this point in time.
		/// 
		/// </remarks>
		int DownPhase { get; }
	}
}
