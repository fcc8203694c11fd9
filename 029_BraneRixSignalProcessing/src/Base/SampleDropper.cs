/*
 * Discards the first DropCount samples of a stream, spread over as many Process calls as needed,
 * and afterwards passes input through as the same array. With a drop count of 5, a 3-sample call
 * returns an empty array, a following 4-sample call returns its last 2 samples, and later calls
 * return their input. Reset makes it drop again.
 */
using System;

namespace BraneRix.SignalProcessing.Base
{
	public class SampleDropper
	{
		int _samplesDropped;
		private readonly int _dropCount;

		public SampleDropper(int dropCount)
		{
			if(dropCount < 0)
				throw new ArgumentException("Drop count cannot be less than zero");
			_dropCount = dropCount;
			_samplesDropped = 0;
		}

		public int DropCount
		{
			get { return _dropCount; }
		}

		public int SamplesDropped
		{
			get { return _samplesDropped; }
		}

		public double[] Process(double[] samples, int sampleCount){
			if (_samplesDropped < _dropCount)
			{
				int _toDrop = _dropCount - _samplesDropped;
				double[] _returnVal;
				// Fewer samples than still owed: all are consumed and nothing is returned.
				if (sampleCount < _toDrop) {
					_samplesDropped += sampleCount;
					_returnVal = new double[0];
				}
				else {
					_returnVal = new double[sampleCount - _toDrop];
					for (int index = _toDrop; index < sampleCount; index++) {
						_returnVal[index - _toDrop] = samples[index];
					}
					_samplesDropped += _toDrop;
				}
				return _returnVal;
			}
			return samples;
		}

		public double[] Process(double[] samples){
			return Process(samples, samples.Length);
		}

		public short[] Process(short[] samples){
			return Process(samples, samples.Length);
		}

		public short[] Process(short[] samples, int length){
			if (_samplesDropped < _dropCount) {
				var _toDrop = _dropCount - _samplesDropped;
				short[] _returnVal;
				if (length < _toDrop) {
					_samplesDropped += length;
					_returnVal = new short[0];
				}
				else {
					_returnVal = new short[length - _toDrop];
					// BlockCopy counts bytes, so offset and length are doubled for the 2-byte
					// short.
					Buffer.BlockCopy(samples, _toDrop * 2, _returnVal, 0, _returnVal.Length * 2);
					_samplesDropped += _toDrop;
				}
				return _returnVal;
			}
			return samples;
		}

		public void Reset()
		{
			_samplesDropped = 0;
		}
	}
}
