using System.Collections.Generic;
using System.Linq;
using Lorvitor.CNNDetectorUtilities;
using Lorvitor.ComponentModel;

namespace Lorvitor.BodySleepDetectorV1_2
{
	public class ModelDataBuffer
	{
		private Dictionary<string, float[]> _dataBuffer;
		private float[] _ripBatch;
		private float[] _activityBatch;

		private readonly BodySleepDetectorSettings _settings;

		public ModelDataBuffer(BodySleepDetectorSettings settings)
		{
			_settings = settings;
		}

		public void Reset()
		{
			_dataBuffer = null;
			// Each batch holds every channel end to end: 2 times 3750 floats for RIP and 3 times
			// 3000 for activity.
			_ripBatch = new float[_settings.RIPSamplesPerEpoch * _settings.NumberOfEpochsForModelInput * _settings.RequiredRIPSignals.Count];
			_activityBatch = new float[_settings.ActivitySamplesPerEpoch * _settings.NumberOfEpochsForModelInput * _settings.RequiredActivitySignals.Count];
		}

		/// <summary>
		/// Initializes the buffer with the data from the reader. Used for the first epoch. <br/>
		/// The resolution from the reader should be set to: (1/RipSamplingRate * epochDuration.Seconds). <br/>
		/// This is to make sure we are reading one epoch of data at the time. <br/>
		/// The current step is the time there is data in the middle of the sequence.
		/// </summary>
		/// <param name="reader"> A reader object set to the correct time and sampling rate. </param>
		/// <returns> A boolean, true if the buffer was initialized correctly, else false. </returns>
		public bool InitializeDataBuffer(SynchronousStreamReader reader)
		{
			// Each signal gets a zero-filled window of five epochs.
			_dataBuffer = new Dictionary<string, float[]>();

			foreach (var s in _settings.RequiredRIPSignals)
			{
				_dataBuffer.Add(s, new float[_settings.RIPSamplesPerEpoch * _settings.NumberOfEpochsForModelInput]);
			}

			foreach (var s in _settings.RequiredActivitySignals)
			{
				_dataBuffer.Add(s, new float[_settings.ActivitySamplesPerEpoch * _settings.NumberOfEpochsForModelInput]);
			}

			// Loop to read data for the epoch before the current epoch
			var step = 0;
			var samples = reader.ReadSamples();

			if (!VerifyReaderValidity(samples))
				return false;

			// A single read fills indices 0 through 2 with the same epoch, so the first predicted
			// middle epoch is padded from the first epoch of data.
			while (step <= _settings.IndexOfPredictedEpoch)
			{
				var ripStep = (_settings.RIPSamplesPerEpoch) * step;
				var activityStep = _settings.ActivitySamplesPerEpoch * step++;

				foreach (var s in _settings.RequiredRIPSignals)
				{
					TensorFlowModelUtilities.CopyDataToModelInput(_dataBuffer, samples[s], s, _settings.RIPSamplesPerEpoch, ripStep);
				}
				foreach (var s in _settings.RequiredActivitySignals)
				{
					TensorFlowModelUtilities.CopyDataToModelInput(_dataBuffer, samples[s], s, _settings.ActivitySamplesPerEpoch, activityStep);
				}
			}

			// Get the rest of the input epochs
			while (step < _settings.NumberOfEpochsForModelInput)
			{
				samples = reader.ReadSamples();

				if (!VerifyReaderValidity(samples))
					return false;

				var ripStep = _settings.RIPSamplesPerEpoch * step;
				var activityStep = _settings.ActivitySamplesPerEpoch * step++;

				foreach (var s in _settings.RequiredRIPSignals)
				{
					TensorFlowModelUtilities.CopyDataToModelInput(_dataBuffer, samples[s], s, _settings.RIPSamplesPerEpoch, ripStep);
				}
				foreach (var s in _settings.RequiredActivitySignals)
				{
					TensorFlowModelUtilities.CopyDataToModelInput(_dataBuffer, samples[s], s, _settings.ActivitySamplesPerEpoch, activityStep);
				}
			}

			return true;
		}

		private bool VerifyReaderValidity(Dictionary<string, double[]> samples)
		{
			// The reader could read partially valid epochs at the the of a stream. These should be ignored. Likewise, the reader could give 0 samples for the signal which would raise out of range exceptions
			if (_settings.NumberOfChannels != samples.Count)
			{
				return false;
			}

			// With 750 samples per epoch, a read of 749 still passes and 748 fails.
			if (_settings.RequiredRIPSignals.Any(ripSignal => !samples.ContainsKey(ripSignal) || samples[ripSignal].Length < _settings.RIPSamplesPerEpoch - 1)) // One sample of room for error
			{
				return false;
			}

			if (_settings.RequiredActivitySignals.Any(activitySignal => !samples.ContainsKey(activitySignal) || samples[activitySignal].Length < _settings.ActivitySamplesPerEpoch - 1))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Updates the current buffer with the new epoch and moves the buffer one epoch back. <br/>
		/// 	This will remove the first epoch from the data buffer. <br/>
		/// 	The resolution from the reader should be set to: (1/RipSamplingRate * epochDuration.Seconds). <br/>
		/// The current step is the time there is data in the middle of the sequence.
		/// </summary>
		/// <param name="reader"> A reader object set to the correct time and sampling rate. </param>
		/// <returns> A boolean, true if the buffer was updated correctly, else false. </returns>
		public bool UpdateDataBuffer(SynchronousStreamReader reader)
		{
			var samples = reader.ReadSamples();

			if (!VerifyReaderValidity(samples))
				return false;

			foreach (var s in _settings.RequiredRIPSignals)
			{
				TensorFlowModelUtilities.MoveDataOneEpochBack(_dataBuffer, s, _settings.RIPSamplesPerEpoch);
				// The new epoch goes into the last slot: RIP starts at offset 750 times 4, which
				// is 3000.
				TensorFlowModelUtilities.CopyDataToModelInput(_dataBuffer, samples[s], s, _settings.RIPSamplesPerEpoch, _settings.RIPSamplesPerEpoch * (_settings.NumberOfEpochsForModelInput - 1));
			}

			foreach (var s in _settings.RequiredActivitySignals)
			{
				TensorFlowModelUtilities.MoveDataOneEpochBack(_dataBuffer, s, _settings.ActivitySamplesPerEpoch);
				TensorFlowModelUtilities.CopyDataToModelInput(_dataBuffer, samples[s], s, _settings.ActivitySamplesPerEpoch, _settings.ActivitySamplesPerEpoch * (_settings.NumberOfEpochsForModelInput - 1));
			}

			return true;
		}

		/// <summary>
		/// Update the current data buffer at the end of the recorded data. <br/>
		/// </summary>
		public void UpdateDataBufferAtEnd()
		{
			foreach (var s in _settings.RequiredRIPSignals)
			{
				// Shifts the window one epoch to the left; the last slot keeps its old data, so
				// the final epoch is repeated as padding.
				_dataBuffer[s].Skip(_settings.RIPSamplesPerEpoch).ToArray().CopyTo(_dataBuffer[s], 0);
			}
			foreach (var s in _settings.RequiredActivitySignals)
			{
				_dataBuffer[s].Skip(_settings.ActivitySamplesPerEpoch).ToArray().CopyTo(_dataBuffer[s], 0);
			}
		}

		public float[] GetCurrentRipBatch()
		{
			if (_ripBatch == null)
			{
				_ripBatch = new float[_settings.RIPSamplesPerEpoch * _settings.NumberOfEpochsForModelInput * _settings.RequiredRIPSignals.Count];
			}

			var start = 0;
			foreach (var s in _settings.RequiredRIPSignals)
			{
				_dataBuffer[s].CopyTo(_ripBatch, start);
				// Each channel takes 3750 floats, so the second RIP channel starts at offset 3750.
				start += _settings.SamplesInRIPLine;
			}

			return _ripBatch;
		}

		public float[] GetCurrentActivityBatch()
		{
			if (_activityBatch == null)
			{
				_activityBatch = new float[_settings.ActivitySamplesPerEpoch * _settings.NumberOfEpochsForModelInput * _settings.RequiredActivitySignals.Count];
			}

			var start = 0;
			foreach (var s in _settings.RequiredActivitySignals)
			{
				_dataBuffer[s].CopyTo(_activityBatch, start);
				start += _settings.SamplesInActivityLine;
			}

			return _activityBatch;
		}

		public bool UpdateBuffers(SynchronousStreamReader reader)
		{
			// A null buffer means no window has been filled yet.
			if (_dataBuffer != null)
				return UpdateDataBuffer(reader);
			return InitializeDataBuffer(reader);
		}
	}
}
