/*
 * Turns PPG sample blocks into fractional pulse positions. Process slides a 20-sample window and
 * records peaks and troughs after long enough rises or falls. LocateMarks then pairs a trough with
 * the next peak, measures the amplitude and interpolates where the rising edge crosses the mark
 * level. Earlier blocks, held in the raw buffer, let that edge start before the current block.
 */
using BraneRix.SignalProcessing;
using System;

namespace BraneRix.DetectorLibrary.SignalProcessors {
	/// <summary>
	///  Detects individual crimion pulses from continious PPG signal input.
	///  Returns fractional sample indecies where each rising edge crosses the mark level
	/// </summary>
	public class PlethLocator {
		/// <summary>
		/// A turn: Polarity 1 for a peak and -1 for a trough, the window value at the turn, its
		/// global index and a copy of the window.
		/// </summary>
		private sealed class PlethMark {
			public int Polarity;
			public double Level;
			public int Position;
			public double[] Samples;
			public PlethMark() {
			}
		}

		/// <summary>
		/// PlethFound fills Index with the peak's global position and Value with the amplitude.
		/// </summary>
		public class PlethLocatorEventArgs : EventArgs {
			private long _index;
			private double _value;
			public PlethLocatorEventArgs(long index, double value) {
				this.Index = index;
				this.Value = value;
			}
			public long Index {
				get {
					return this._index;
				}
				private set {
					this._index = value;
				}
			}
			public double Value {
				get {
					return this._value;
				}
				private set {
					this._value = value;
				}
			}
		}
		/// <summary>
		/// Fraction of the trough-to-peak span at which the crossing level sits.
		/// </summary>
		private readonly double _markRatio;
		/// <summary>
		/// A turn counts only after more than this many rising, or falling, steps.
		/// </summary>
		private readonly int _minimumUpCount;
		private readonly int _minimumDownCount;
		/// <summary>
		/// Crossings are kept only for amplitudes above this ratio times the recent mean.
		/// </summary>
		private readonly double _minimumAmplitudeRatio;
		/// <summary>
		/// Earlier blocks, read through negative offsets; its length also limits how old a kept
		/// mark may be.
		/// </summary>
		private readonly CircularBuffer<double> _rawSignalBuffer;
		private bool _precisionMode = true;
		private double _previousValue;
		private int _upCount;
		private int _downCount;
		private double _diff;
		private int _signalIndex;
		private System.Collections.Generic.List<PlethMark> _extrema = new System.Collections.Generic.List<PlethMark>();
		private CircularBuffer<double> _d3stored = new CircularBuffer<double>(20);
		private CircularBuffer<double> _amplitudeBuffer = new CircularBuffer<double>(10);
		public event EventHandler<PlethLocatorEventArgs> PlethFound;
		public PlethLocator(double markRatio, int startIndex, bool precision)
			: this(markRatio, startIndex, 5, 5, 0.3, 10000, precision) {
		}
		public PlethLocator(double markRatio, int startIndex, int minimumUpCount, int minimumDownCount, double minimumAmplitudeRatio, int maximumInputDataSize, bool precision) {
			this._precisionMode = precision;
			this._signalIndex = startIndex;
			this._markRatio = markRatio;
			this._minimumUpCount = minimumUpCount;
			this._minimumDownCount = minimumDownCount;
			this._minimumAmplitudeRatio = minimumAmplitudeRatio;
			this._rawSignalBuffer = new CircularBuffer<double>(maximumInputDataSize);
		}
		/// <summary>
		/// Returns global fractional crossing positions, or an empty array while fewer than three
		/// marks exist and the history is not full.
		/// </summary>
		public double[] Process(double[] data) {
			for (int i = 0; i < data.Length; i++) {
				if (this._d3stored.IsFull) {
					double slope = (double)this._d3stored[10] - (double)this._d3stored[9];
					// A peak is a long enough rising run whose slope turns non-rising at this
					// step.
					if (this._upCount > this._minimumUpCount && this._diff > 0.0 && slope <= 0.0) {
						// Position is sample i's global index less 11; with _signalIndex 1000 and
						// i 5 it is 994.
						PlethLocator.PlethMark mark = new PlethLocator.PlethMark {
							Polarity = 1,
							Samples = this._d3stored.ToLinearArray(),
							Level = this._d3stored[9],
							Position = this._signalIndex + i - 11
						};
						this._extrema.Add(mark);
						this._downCount = 0;
						this._upCount = 0;
					} else {
						if (this._downCount > this._minimumDownCount && this._diff <= 0.0 && slope > 0.0) {
							PlethLocator.PlethMark mark = new PlethLocator.PlethMark {
								Polarity = -1,
								Samples = this._d3stored.ToLinearArray(),
								Level = this._d3stored[9],
								Position = this._signalIndex + i - 11
							};
							this._extrema.Add(mark);
							this._downCount = 0;
							this._upCount = 0;
						}
					}
					if (slope > 0.0) {
						this._upCount++;
						this._downCount = 0;
					} else {
						if (slope < 0.0) {
							this._downCount++;
							this._upCount = 0;
						} else {
							// A flat step extends the falling run if one is active, otherwise the
							// rising run.
							if (this._downCount > 0) {
								this._downCount++;
							} else {
								this._upCount++;
							}
						}
					}
					this._diff = slope;
					this._previousValue = data[i];
				}
				this._d3stored.Add(data[i]);
			}
			double[] result;
			if (this._extrema.Count < 3 && !this._rawSignalBuffer.IsFull) {
				result = new double[0];
			} else {
				result = this.LocateMarks(data);
			}
			// These advance only after LocateMarks, which needs them to still describe the blocks
			// before this one.
			this._signalIndex += data.Length;
			this._rawSignalBuffer.AddRange(data);
			return result;
		}
		/// <summary>
		/// Keeps the latest peak and trough; a trough that follows a peak closes a pair, is
		/// measured, and then opens the next pair. Used and superseded marks are removed, and
		/// unpaired ones wait for the next call.
		/// </summary>
		private double[] LocateMarks(double[] data) {
			PlethMark peak = null;
			PlethMark trough = null;
			System.Collections.Generic.List<double> positions = new System.Collections.Generic.List<double>();
			System.Collections.Generic.List<PlethMark> obsolete = new System.Collections.Generic.List<PlethMark>();
			PlethMark lastMark = null;
			foreach (PlethMark current in this._extrema) {
				// Marks older than the stored history are dropped because their samples can no
				// longer be read back.
				if (current.Position < (long)(this._signalIndex - this._rawSignalBuffer.Length)) {
					obsolete.Add(current);
				} else {
					bool track = true;
					if (trough != null && peak != null) {
						if (lastMark.Polarity != current.Polarity) {
							if (current.Polarity == -1 && trough != null && peak != null) {
								double low;
								double high;
								if (this._precisionMode) {
									low = this.GetInterpolatedMin(trough);
									high = this.GetInterpolatedMax(peak);
								} else {
									low = Maths.Min(trough.Samples);
									high = Maths.Max(peak.Samples);
								}
								double amplitude = high - low;
								// E.g. low 0.2, high 1.0 and ratio 0.5 give a level of 0.6.
								double markLevel = low + (high - low) * this._markRatio;
								// Offsets are relative to this block; negative ones are read by
								// GetSample from the raw buffer.
								int startOffset = trough.Position + 1 - this._signalIndex;
								int stopOffset = peak.Position - this._signalIndex;
								// Needs two past amplitudes, so the first two pairs yield no
								// positions, though they still feed the mean.
								if (this._amplitudeBuffer.Length > 1 && Maths.Mean(this._amplitudeBuffer.ToBuffer()) * this._minimumAmplitudeRatio < amplitude) {
									for (int j = startOffset; j < stopOffset; j++) {
										double previous = this.GetSample(j - 1, data);
										double currentValue = this.GetSample(j, data);
										if (previous <= markLevel && currentValue >= markLevel) {
											// E.g. previous 0.4 at offset 1, current 0.8 at offset
											// 2, level 0.6: fraction 0.5, position _signalIndex +
											// 1.5.
											double fraction = (markLevel - previous) / (currentValue - previous);
											positions.Add((double)this._signalIndex + (double)j - 1.0 + fraction);
										}
									}
								}
								// Fires for every measured pair, even one that the amplitude test
								// rejected.
								if (this.PlethFound != null) {
									this.PlethFound(this, new PlethLocator.PlethLocatorEventArgs(peak.Position, amplitude));
								}
								this._amplitudeBuffer.Add(amplitude);
								obsolete.Add(peak);
								obsolete.Add(trough);
							} else {
								obsolete.Add(peak);
							}
						} else {
							// On the same polarity twice, keep the higher peak or the lower trough
							// and discard the other.
							if (current.Polarity == 1) {
								if (current.Level > peak.Level) {
									obsolete.Add(peak);
									peak = current;
									track = false;
								} else {
									obsolete.Add(current);
									track = false;
								}
							} else {
								if (current.Level < trough.Level) {
									obsolete.Add(trough);
									trough = current;
									track = false;
								} else {
									obsolete.Add(current);
									track = false;
								}
							}
						}
					}
					if (track) {
						if (current.Polarity == 1) {
							peak = current;
							lastMark = current;
						} else {
							trough = current;
							lastMark = current;
						}
					}
				}
			}
			foreach (PlethMark current2 in obsolete) {
				this._extrema.Remove(current2);
			}
			return positions.ToArray();
		}
		/// <summary>
		/// Negative indices count back from the raw buffer's end, so -1 is the previous block's
		/// last sample.
		/// </summary>
		private double GetSample(int index, double[] data) {
			double result;
			if (index < 0 && this._rawSignalBuffer.Length >= Math.Abs(index)) {
				result = this._rawSignalBuffer[this._rawSignalBuffer.Length + index];
			} else {
				result = data[index];
			}
			return result;
		}
		private double GetInterpolatedMax(PlethMark mark) {
			return Maths.Max(this.InterpolateSamples(mark, 1000));
		}
		private double GetInterpolatedMin(PlethMark mark) {
			return Maths.Min(this.InterpolateSamples(mark, 1000));
		}
		/// <summary>
		/// Fits a spline through the window on global positions around mark.Position and samples it
		/// at count evenly spaced points; 20 samples over 1000 points give a step of 0.02.
		/// </summary>
		private double[] InterpolateSamples(PlethMark mark, int count) {
			double[] positions = new double[mark.Samples.Length];
			for (int i = 0; i < positions.Length; i++) {
				positions[i] = (double)(mark.Position - positions.Length / 2 + i);
			}
			double[][] coeffs = BraneRix.SignalProcessing.Interpolation.CubicSpline.CreateCoefficients(positions, mark.Samples);
			double step = (double)positions.Length / (double)count;
			double[] values = new double[count];
			for (int i = 0; i < count; i++) {
				values[i] = BraneRix.SignalProcessing.Interpolation.InterpolationUtilities.SplineInterpolation(coeffs, positions[0] + (double)i * step);
			}
			return values;
		}
	}
}
