/*
 * Finds bursts where the absolute sample value exceeds an adaptive threshold and returns the
 * spacing between consecutive burst centres, in samples. The threshold history and the last centre
 * carry over between calls, so blocks must arrive in stream order.
 */
using BraneRix.SignalProcessing;
using System;
using System.Collections.Generic;

namespace BraneRix.DetectorLibrary.SignalProcessors {
	public class RTopLocatorOriginal {
		private double _backgroundThreshold;
		private bool _isBlockStarted;
		private long _triggerIndex;
		private long _blockIndex;
		private CircularBuffer<double> _rmsBackgroundBuffer;

		/// <summary>
		/// NaN until the first burst ends; that burst only sets it.
		/// </summary>
		private double _prevRIndex = double.NaN;

		public RTopLocatorOriginal(double backgroundThreshold) {
			this._backgroundThreshold = backgroundThreshold;
			this._rmsBackgroundBuffer = new CircularBuffer<double>(10);
		}

		public double[] Process(double[] samples) {
			double minBackgroundRMS = Maths.RMS(samples);
			this._rmsBackgroundBuffer.Add(minBackgroundRMS);
			// E.g. recent block RMS values with a minimum of 0.2 and a factor of 3 give a
			// threshold of 0.6.
			minBackgroundRMS = Maths.Min(this._rmsBackgroundBuffer.ToBuffer()) *
				this._backgroundThreshold;
			List<double> rsTimes = new List<double>();
			foreach (double sample in samples) {
				if (!this._isBlockStarted && Math.Abs(sample) > minBackgroundRMS) {
					this._triggerIndex = this._blockIndex++;
					this._isBlockStarted = true;
				} else if (this._isBlockStarted && Math.Abs(sample) < minBackgroundRMS) {
					this._isBlockStarted = false;
					if (!double.IsNaN(this._prevRIndex)) {
						// Spacing is measured from this block's centre to the previous block's centre.
						rsTimes.Add((this._triggerIndex + this._blockIndex) / 2.0 - this._prevRIndex);
					}
					this._prevRIndex = (this._triggerIndex + this._blockIndex) / 2.0;
				}
				this._blockIndex++;
			}
			return rsTimes.ToArray();
		}
	}
}
