using System;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.SignalProcessing.Filter.Designer
{
	/// <summary>
	/// 
	/// The filter specification interface must be implemented by all filter
	/// specifications as used by the filter design tool
	/// 
	/// </summary>
	public interface IFilterSpecs
	{
		double SamplingFrequency
		{
			get;
		}

		/// <summary>
		/// The high and low cutoffs apply to band-pass and band-stop types; CutoffFrequency applies
		/// to low-pass and high-pass.
		/// </summary>
		double HighCutoffFrequency
		{
			get;
		}

		double LowCutoffFrequency
		{
			get;
		}

		double CutoffFrequency
		{
			get;
		}

		double PassbandRipples
		{
			get;
		}

		double StopBandAttenuation
		{
			get;
		}

		double TransitionBandwidth
		{
			get;
		}

		FilterCutoffType CutoffType
		{
			get;
		}

		FilterType Type
		{
			get;
		}

		WindowType Window
		{
			get;
		}

		int Order
		{
			get;
		}

		double[] Numerator
		{
			get;
		}

		/// <summary>
		/// Denumerator holds the feedback coefficients.
		/// </summary>
		double[] Denumerator
		{
			get;
		}
	}

	/// <summary>
	/// The type of filter to design
	/// </summary>
	public enum FilterType
	{
		FIR,
		IIR
	}

	/// <summary>
	/// the filter cutoff type
	/// </summary>
	public enum FilterCutoffType
	{
		LowPass,
		HighPass,
		BandPass,
		BandStop
	}
}
