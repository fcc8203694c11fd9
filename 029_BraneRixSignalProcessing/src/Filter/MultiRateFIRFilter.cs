using System;

using BraneRix.SignalProcessing.IPP;
using BraneRix.SignalProcessing;
using System.Diagnostics;

namespace BraneRix.SignalProcessing.Filter {
	/// <summary>
	/// Resamples by upsampling, FIR low-pass filtering, and then downsampling by the reduced rate
	/// ratio.
	/// </summary>
	public class MultiRateFIRFilter : IDisposable {
		private int _upFactor;
		private int _downFactor;
		private IPP.FIRFilter.IppsFIRState_64f _state;
		private double[] _delayLine;
		private int _upPhase;
		private int _downPhase;
		private Base.SampleDropper _sampleDropper;
		

		public MultiRateFIRFilter(int originalSamplingRate, int newSamplingRate) {
			// Dividing both rates by their common divider gives the factors, e.g. 1000 to 800
			// gives up 4 and down 5.
			int gcm = Designer.Utilities.GetLowestCommonDivider(originalSamplingRate, newSamplingRate);
			_upFactor = newSamplingRate / gcm;
			_downFactor = originalSamplingRate / gcm;

			Filter.Designer.FIRWindowFilterDesigner fd = new Filter.Designer.FIRWindowFilterDesigner(originalSamplingRate * _upFactor);
			// Cutoff below half the lower of the two rates leaves a transition margin against aliasing.
			fd.CutoffFrequency = Math.Min(originalSamplingRate, newSamplingRate) / 2.2;
			fd.Degree = Math.Max(10, 2 * originalSamplingRate / 2);
			fd.Create();
			_delayLine = new double[originalSamplingRate];
			// Drops half the filter length at the stream start.
			_sampleDropper = new BraneRix.SignalProcessing.Base.SampleDropper(fd.FilterSpecs.Numerator.Length / 2);
			DoubleVector numerator = fd.FilterSpecs.Numerator;
			_state = IPP.FIRFilter.Init(numerator, _delayLine);
		}

		/// <summary>
		/// Processes the resampling from sampling rate 1 to sampling rate 2.
		/// </summary>
		/// <param name="samples">The raw samples in sampling rate-1.</param>
		/// <param name="numSamples">The number of samples in the raw data stream.</param>
		/// <param name="output">The destination buffer for the resampled data</param>		
		/// <param name="intermediateBuffer">The buffer to hold intermediated value between upsampling and downsampling. This buffer must be big enough to hold (sampling rate 1 * filter degree) elements of double values.</param>
		/// <param name="numOutputSamples">Contains the actual number of samples written to the output buffer after 
		/// processing has completed.</param>
		public void ProcessSamples(double[] samples, int numSamples, double[] output, double[] intermediateBuffer, ref int numOutputSamples) {
			// Returns early on an empty samples array without touching numOutputSamples.
			if(samples.Length == 0) {
				return;
			}
			int interSamples = 0;
			Sampling.UpSample(samples, numSamples, intermediateBuffer, ref interSamples, _upFactor, ref _upPhase);
			IPP.FIRFilter.Filter(ref intermediateBuffer, interSamples, _state);
			double[] interDrop = _sampleDropper.Process(intermediateBuffer, interSamples);
			// Reference equality shows that nothing was dropped, so the whole intermediate buffer
			// is downsampled.
			if(interDrop == intermediateBuffer) {
				Sampling.DownSample(intermediateBuffer, interSamples, output, ref numOutputSamples, _downFactor, ref _downPhase);
			} else if(interDrop.Length > 0) {
				Sampling.DownSample(interDrop, interDrop.Length, output, ref numOutputSamples, _downFactor, ref _downPhase);
			}
		}

		/// <summary>
		/// Resets the filter.
		/// </summary>
		public void Reset() {
			// Clears only the dropper; the phase counters and the FIR delay line keep their state.
			if(_sampleDropper != null) {
				_sampleDropper.Reset();
			}
		}

		/// <summary>
		/// Gets the upsampling rate.
		/// </summary>
		public int Upfactor {
			get { return _upFactor; }
		}

		/// <summary>
		/// Gets the downsampling rate.
		/// </summary>
		public int DownFactor {
			get { return _downFactor; }
		}

		/// <summary>
		/// Releases all associated resources.
		/// </summary>
		public void Dispose() {
			if(_state != null && _state.Valid) {
				IPP.FIRFilter.Free(_state);
			}
		}
	}
}
