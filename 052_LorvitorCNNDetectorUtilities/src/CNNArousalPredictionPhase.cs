/*
 * Turns per-second arousal scores from a CNN into arousal markers, one epoch at a time. Initialize
 * checks each required signal's sampling rate, copies the model files, and builds the data buffer,
 * the model and an epoch reader over Period or the whole recording. It also picks the channel that
 * markers are attached to. Each Process call advances the buffer by one epoch, predicts, and hands
 * the scores to CreateEvents. CreateEvents keeps its open-run start and peak in fields between
 * calls, so an arousal can span epoch boundaries. Once the reader is exhausted the remaining
 * look-ahead epochs are predicted, and Finalizing deletes the copied files and releases the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.CNNDetectorUtilities
{
    public class CNNArousalPredictionPhase : SignalAnalysisPhase
    {
        private double _progress;
        private SynchronousStreamReader _reader;
        private readonly CNNArousalDetectorSettings _settings;
        private const double MaximumSamplingRateDifference = 0.01;
        private DateTime _startTime;
        /// <summary>
        /// Epoch that the next prediction belongs to; multiplied by the epoch length, it turns a
        /// second within one prediction into seconds since _startTime.
        /// </summary>
        private int _epochIndex;
        private CNNModelDataBuffer _modelDataBuffer;
        private CNNTensorFlowModel _model;
        private bool _predictionDone;
        private string _modelLocation;
        private SignalType _scoringLocation;
        private double _progressIncrement = 1;
        /// <summary>
        /// Peak prediction within the open event; reset to float.MinValue after each ended run
        /// so the next event starts its own maximum.
        /// </summary>
        private float _maxPredication = float.MinValue;
        /// <summary>
        /// Second, counted from _startTime, at which the current above-threshold run began; -1
        /// means no run is open.
        /// </summary>
        private int _currentStartEventSecond = -1;

        public CNNArousalPredictionPhase(CNNArousalDetectorSettings settings)
        {
            _settings = settings ?? throw new ArgumentException("Input for SAS Preprocess stage can not be null");
        }

        public override bool Initialize()
        {
            if (!CheckSignalsValid())
            {
                return false;
            }
            
            _epochIndex = 0;
            _predictionDone = false;
            _modelDataBuffer = new CNNModelDataBuffer(_settings);
            _modelLocation = TensorFlowModelUtilities.CopyModelFiles(_settings.ModelFiles, _settings.GetResourceStreamDelegate);
            _model = new CNNTensorFlowModel(_modelLocation, _settings.NumberOfChannels, _settings.SamplesInLine);
            
            _reader = Period != null ? 
                SynchronousStreamReader.CreateFromStreams(Streams, _settings.EpochDuration, Period.From, Period.To) : 
                SynchronousStreamReader.CreateFromStreams(Streams, _settings.EpochDuration, DateTime.MinValue, DateTime.MaxValue);
            _startTime = _reader.StartTime;
            // Each prediction adds this share of progress; with 120 epochs each adds about 0.0083.
            _progressIncrement = 1.0 / _reader.NumberOfEpochs;

            // Without a configured location, the first present channel from a fixed order is used:
            // AF3Only, AF4Only, AF7Only, E1Only when AF3Only is required, otherwise C3Only,
            // C4Only, O1, O2.
            if (_settings.ScoringLocation != null)
            {
                _scoringLocation = _settings.ScoringLocation;
            }
            else
            {
                if (_settings.RequiredSignals.Contains("AF3Only"))
                {
                    if (Streams.Contains("AF3Only"))
                    {
                        _scoringLocation = Streams["AF3Only"].Source.Info.Type;
                    }
                    else if (Streams.Contains("AF4Only"))
                    {
                        _scoringLocation = Streams["AF4Only"].Source.Info.Type;
                    }
                    else if (Streams.Contains("AF7Only"))
                    {
                        _scoringLocation = Streams["AF7Only"].Source.Info.Type;
                    }
                    else if (Streams.Contains("E1Only"))
                    {
                        _scoringLocation = Streams["E1Only"].Source.Info.Type;
                    }
                }
                else if (Streams.Contains("C3Only"))
                {
                    _scoringLocation = Streams["C3Only"].Source.Info.Type;
                }
                else if (Streams.Contains("C4Only"))
                {
                    _scoringLocation = Streams["C4Only"].Source.Info.Type;
                }
                else if (Streams.Contains("O1"))
                {
                    _scoringLocation = Streams["O1"].Source.Info.Type;
                }
                else if (Streams.Contains("O2"))
                {
                    _scoringLocation = Streams["O2"].Source.Info.Type;
                }
            }

            // Initialization fails when no location is configured and none of the listed channels
            // is present.
            return _scoringLocation != null;
        }

        public override bool Process()
        {
            // The first call fills the whole input window, repeating the first epoch up to the
            // predicted slot; later calls shift in one new epoch. An epoch that fails validation
            // gets no prediction, but _epochIndex still advances so later markers keep their
            // timing.
            var epochValidForAnalysis = _modelDataBuffer.UpdateBuffers(_reader, _settings.NumberOfEpochsForModelInput, _settings.IndexOfPredictedEpoch);
            if (epochValidForAnalysis)
            {
                AddPrediction(_model.Predict(_modelDataBuffer));
            }
            _epochIndex++;
            
            if (_reader.IsAtEnd)
            {
                // Window slots after the predicted one were read but never predicted; e.g. a
                // 5-epoch window predicting slot 2 leaves 5 − 2 − 1 = 2, each shifted forward
                // before predicting.
                var numberOfExtraEpoch = _settings.NumberOfEpochsForModelInput - _settings.IndexOfPredictedEpoch - 1;
                for (var i = 0; i < numberOfExtraEpoch; i++)
                {
                    _modelDataBuffer.UpdateDataBufferAtEnd();
                    AddPrediction(_model.Predict(_modelDataBuffer));
                    _epochIndex++;
                }
            }

            return !_reader.IsAtEnd;
        }
        
        /// <summary>
        /// Scans one score per second of the epoch (30 for a 30 s epoch), so prediction must hold
        /// at least that many values. A run opens at its first above-threshold second and closes at
        /// the next second at or below the threshold. E.g. at _epochIndex 2, a run starting at
        /// second 5 gets start 65. If it ends at second 9 of the same epoch the duration is 4 s and
        /// the run is kept; ending at second 7 gives 2 s, and the run is dropped. A run still open
        /// after the last call yields no marker here.
        /// </summary>
        public List<Marker> CreateEvents(float[] prediction)
        {
            var events = new List<Marker>();
            for (var second = 0; second < _settings.EpochDuration.TotalSeconds; second++)
            {
                if (prediction[second] > _settings.ArousalPredictionThreshold)
                {
                    if (_currentStartEventSecond == -1)
                    {
                        _currentStartEventSecond = (int)(_epochIndex * _settings.EpochDuration.TotalSeconds) + second;
                    }

                    _maxPredication = prediction[second] > _maxPredication ? prediction[second] : _maxPredication;
                }
                else
                {
                    if (_currentStartEventSecond != -1)
                    {
                        var eventDurationInSeconds = (int)(_epochIndex * _settings.EpochDuration.TotalSeconds) + second - _currentStartEventSecond;
                        // A run shorter than the minimum is dropped.
                        if (eventDurationInSeconds >= _settings.MinimumArousalLengthInSeconds)
                        {
                            var ev = new Marker(
                                new Period(_startTime.AddSeconds(_currentStartEventSecond), TimeSpan.FromSeconds(eventDurationInSeconds)),
                                FullTypes.Arousal.Default,
                                _scoringLocation, null );
                            // Stores the run's peak score rounded to two decimals, e.g. 0.876
                            // becomes "0.88".
                            ev.Properties.Add("Quality", Math.Round(_maxPredication, 2).ToString("F2"));
                            events.Add(ev);
                        }
                        _currentStartEventSecond = -1;
                        _maxPredication = float.MinValue;
                    }
                }
            }

            return events;
        }

        private void AddPrediction(CNNTensorFlowModel.OutputScores prediction)
        {
            // Markers are scored before progress advances; epochs that fail validation never reach
            // here, so they add no progress.
            CreateEvents(prediction.StatefulPartitionedCall).ForEach(m => ScoreMarker(m));
            _progress += _progressIncrement;
        }
        
        private bool CheckSignalsValid()
        {
            var allSignalsOk = true;
            foreach (var requiredSignal in _settings.RequiredSignals)
            {
                if (!TensorFlowModelUtilities.CheckSignalValid(requiredSignal, Streams, _settings.EEGSamplingRate,
                        MaximumSamplingRateDifference, LogWarning))
                {
                    allSignalsOk = false;
                }
            }

            return allSignalsOk;
        }

        public override void Finalizing()
        {
            TensorFlowModelUtilities.CleanupModel(_modelLocation);
            _model.CleanUp();
        }

        public override bool IsDone => _predictionDone || _reader.IsAtEnd;

        public override double Progress => _progress;

        public override PhaseDuration Duration => PhaseDuration.Long;

        public override Expression ScoredMarkers => FullTypes.Arousal.Default;
    }
}
