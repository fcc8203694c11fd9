using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.CNNDetectorUtilities;
using Lorvitor.ComponentModel;

namespace Lorvitor.BodySleepDetectorV1_2
{
	public class BodySleepPredictionPhase : SignalAnalysisPhase
	{
		private double _progress;
		private double _epochProgress = 1;
		private SynchronousStreamReader _reader;
		private readonly BodySleepDetectorSettings _settings;
		private int _currentCount;

		// Fields used for storing prediction scores
		private DateTime _timeOfFirstEpoch;
		private HashSet<int> _invalidEpochs;
		private ModelDataBuffer _buffer;

		private BodySleepTensorFlowModel _model;
		private bool _allStreamsAreEmpty;
		private List<float[]> _allPredictions;

		public BodySleepPredictionPhase(BodySleepDetectorSettings settings)
		{
			// A null settings object is rejected at construction, so later code can use _settings
			// without checking it.
			_settings = settings ?? throw new ArgumentException(nameof(settings));
		}

		public override bool Initialize()
		{
			if (!VerifyThatSignalsMatchReferenceSamplingRate())
			{
				// No warnings needed, since the signals that do not match are automatically removed by the system
				return false;
			}

			_invalidEpochs = new HashSet<int>();
			_currentCount = 0;
			_allStreamsAreEmpty = false;

			_buffer = new ModelDataBuffer(_settings);
			_model = new BodySleepTensorFlowModel();

			_reader = Period != null
				? SynchronousStreamReader.CreateFromStreams(Streams, _settings.EpochDuration, Period.From, Period.To)
				: SynchronousStreamReader.CreateFromStreams(Streams, _settings.EpochDuration, DateTime.MinValue, DateTime.MaxValue);

			_timeOfFirstEpoch = _reader.StartTime;
			// Each Process call moves progress forward by one epoch, so progress reaches 1 after
			// NumberOfEpochs calls.
			_epochProgress = 1.0 / _reader.NumberOfEpochs;

			_allPredictions = new List<float[]>();
			return true;
		}

		public override bool Process()
		{
			try
			{
				// The first successful call fills the whole five-epoch window, and each later call
				// shifts the window by one epoch.
				if (_buffer.UpdateBuffers(_reader))
				{
					// There is valid input for the model, perform prediction
					Marker sleepMarker = TensorFlowModelUtilities.CreateSleepStageEvent(_model.Predict(_buffer).StatefulPartitionedCall, _currentCount, _allPredictions, _invalidEpochs, _timeOfFirstEpoch, _settings.EpochDuration, _settings.SleepEvents);
					if (sleepMarker != null)
					{
						ScoreMarker(sleepMarker);
					}
				}
				else
				{
					// Invalid input for the model, store the epoch as invalid for smoothing
					TensorFlowModelUtilities.HandleErrorInSignal(_settings.NumberOfEpochsForModelInput, _settings.SleepEvents.Length, _currentCount, _allPredictions, _invalidEpochs);
				}

				_progress += _epochProgress;
				_currentCount++;

				if (_reader.IsAtEnd)
				{
					// With 5 input epochs and the predicted epoch at index 2, the last 2 epochs
					// come after the final middle epoch, so they are scored by shifting the window
					// 2 more times.
					var numEpochsLeft = _settings.NumberOfEpochsForModelInput - _settings.IndexOfPredictedEpoch - 1; // First remove the index for the remaining epochs
					for (var i = 0; i < numEpochsLeft; i++)
					{
						// When at the end of the signal, evaluate the last segments based on the data at the end of the recording.
						_buffer.UpdateDataBufferAtEnd();
						Marker sleepMarker = TensorFlowModelUtilities.CreateSleepStageEvent(_model.Predict(_buffer).StatefulPartitionedCall, _currentCount, _allPredictions, _invalidEpochs, _timeOfFirstEpoch, _settings.EpochDuration, _settings.SleepEvents);
						if (sleepMarker != null)
						{
							ScoreMarker(sleepMarker);
						}
						_currentCount++;
					}
				}
				// Returns false once the reader is exhausted, after the tail epochs above have
				// been scored.
				return !_reader.IsAtEnd;
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				throw;
			}
		}

		/// <summary>
		/// Verifies that the required signals are valid. <br/>
		/// A signal is considered valid if all but at most 1% of the samples are valid.
		/// </summary>
		/// <returns></returns>
		private bool VerifyThatSignalsMatchReferenceSamplingRate()
		{
			var allValid = true;

			foreach (var requiredInputSignal in _settings.RequiredActivitySignals)
			{
				// Each signal may have at most 1% invalid samples; all signals are checked so
				// every failure gets logged, rather than stopping at the first.
				if (!TensorFlowModelUtilities.CheckSignalValid(requiredInputSignal, Streams, _settings.ActivitySamplingRate, 0.01, LogWarning))
				{
					allValid = false;
				}
			}

			foreach (var requiredInputSignal in _settings.RequiredRIPSignals)
			{
				if (!TensorFlowModelUtilities.CheckSignalValid(requiredInputSignal, Streams, _settings.RIPSamplingRate, 0.01, LogWarning))
				{
					allValid = false;
				}
			}

			return allValid;
		}
		public override void Finalizing()
		{
			if (_settings.RunSmoothing)
			{
				// Smoothing runs over the whole recording through the model's transition matrix,
				// and only after every epoch has a stored prediction.
				TensorFlowModelUtilities.Smooth(_allPredictions, _invalidEpochs, _timeOfFirstEpoch, _settings.SleepEvents, _settings.EpochDuration, _model.TransitionMatrix).ForEach(ScoreMarker);
			}

			// Model resources are released before the copied model files are deleted.
			_model.CleanUp();
			TensorFlowModelUtilities.CleanupModel(_model.ModelLocation);
		}

		public override bool IsDone => _allStreamsAreEmpty || _reader.IsAtEnd;

		public override double Progress => _progress;

		public override PhaseDuration Duration => PhaseDuration.Continuous;

		public override Expression ScoredMarkers => _settings.SleepEvents.Aggregate<Expression>((a, b) => a | b);

		private void ScoreMarker(Marker marker)
		{
			base.ScoreMarker(marker);
		}
	}
}
