/*
 * Holds the shared CNN settings, the sliding multi-epoch input window and the sleep staging
 * detector built on them. CNNDetectorSettings fixes 30-second epochs at 200 Hz and derives the
 * channel count and window length from the required signals. CNNModelDataBuffer keeps one float
 * array per signal covering the whole window. UpdateBuffers fills that window on first use, then
 * shifts one epoch in per call, and GetCurrentBatch flattens it channel after channel for the
 * model. CNNSleepStageModelPredictionPhase reads one epoch per Process call and turns each
 * prediction into a sleep stage marker or records a failed epoch. It can smooth the collected
 * predictions in Finalizing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lorvitor.ComponentModel;

namespace Lorvitor.CNNDetectorUtilities
{
    public class CNNDetectorSettings : AppDetectorSettings
    {
        private const int _epochSeconds = 30;
        public readonly int EEGSamplingRate = 200;
        /// <summary>
        /// Matches EEGSamplingRate times the 30 s epoch (200 × 30 = 6000) but is not derived from
        /// it, so both must change together.
        /// </summary>
        public readonly int SamplesPerEpoch = 6000;
        /// <summary>
        /// Passed to the helpers that build and smooth sleep stage markers; its Length also goes to
        /// the error handling, and ScoredMarkers combines all five.
        /// </summary>
        public readonly MarkerType[] SleepEvents = { FullTypes.Sleep.Wake, FullTypes.Sleep.REM, FullTypes.Sleep.N1, FullTypes.Sleep.N2, FullTypes.Sleep.N3 };

        public readonly List<string> RequiredSignals;
        public readonly int NumberOfEpochsForModelInput;
        public readonly int IndexOfPredictedEpoch;
        public readonly int SamplesInLine;
        public readonly int NumberOfChannels;
        public readonly bool RunSmoothing;
        public readonly List<(string ModelName, string ModelPath)> ModelFiles;
        public readonly string TransitionMatrixPath;
        public readonly Func<string, System.IO.Stream> GetResourceStreamDelegate;

        /// <summary>
        /// Derives NumberOfChannels from the signal count and SamplesInLine as window epochs ×
        /// 6000; e.g. 3 signals and a 5-epoch window give 3 channels of 30000 samples each. Each
        /// required signal is registered as an input source here, so CreateInputSources stays
        /// empty.
        /// </summary>
        public CNNDetectorSettings(List<string> requiredSignals, string defaultScoringLocationGroup,
            List<(string ModelName, string ModelPath)> modelFilesTmp, string transitionMatrixPath,
            bool runSmoothing, int numberOfEpochsForInput, int indexOfPredictedEpoch,
            Func<string, System.IO.Stream> getResourceStream)
        {
            RequiredSignals = requiredSignals;
            EpochDuration = TimeSpan.FromSeconds(_epochSeconds);
            NumberOfChannels = requiredSignals.Count;
            NumberOfEpochsForModelInput = numberOfEpochsForInput;
            SamplesInLine = NumberOfEpochsForModelInput * SamplesPerEpoch;
            ScoringLocationGroup = defaultScoringLocationGroup;
            IndexOfPredictedEpoch = indexOfPredictedEpoch;
            RunSmoothing = runSmoothing;
            TransitionMatrixPath = transitionMatrixPath;
            RequiredSignals.ForEach(s => AddInputSource(KnownInputs.Describe(s, true)));
            ModelFiles = modelFilesTmp;
            GetResourceStreamDelegate = getResourceStream;
        }

        /// <summary>
        /// Leaves every readonly field that has no inline initializer at its default, such as a
        /// null RequiredSignals.
        /// </summary>
        public CNNDetectorSettings() { }

        protected override void CreateInputSources() { }

        protected override void ApplyDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription){}

        protected override void GetDetectorSpecificSettings(DetectorSettingsDescription detectorSettingsDescription){}

        protected override void CreateMarkerDescriptions() { }
    }

    public class CNNModelDataBuffer
    {
        /// <summary>
        /// Null until the first allocation; UpdateBuffers uses that to choose between filling and
        /// shifting.
        /// </summary>
        public Dictionary<string, float[]> DataBuffer { get; private set; }
        /// <summary>
        /// Allocated once and overwritten on every GetCurrentBatch call, so an array returned
        /// earlier changes with the next batch.
        /// </summary>
        private float[] _floatBuffer;
        private readonly CNNDetectorSettings _settings;

        public CNNModelDataBuffer(CNNDetectorSettings settings)
        {
            _settings = settings;
        }
        
        /// <summary>
        /// Copies the first epoch read into every slot from 0 through indexOfPredictedEpoch, so the
        /// predicted slot holds real data preceded by copies of it. It then reads the remaining
        /// slots one epoch each. E.g. with 5 epochs and index 2, the first read fills slots 0–2 and
        /// two more reads fill 3 and 4, three reads in all.
        /// </summary>
        public bool InitializeDataBuffer(SynchronousStreamReader reader, int numberOfEpochsInInput, int indexOfPredictedEpoch)
        {
            var epoch = 0;
            
            var samples = reader.ReadSamples();
            if (!ValidateSignals(samples))
            {
                return false;
            }
            
            // If a later read fails validation, DataBuffer stays allocated though partly filled,
            // so the next UpdateBuffers call shifts instead of filling again. A failure on the
            // first read leaves it null, and filling is retried.
            DataBuffer = new Dictionary<string, float[]>();
            foreach (var requiredSignal in _settings.RequiredSignals)
            {
                DataBuffer.Add(requiredSignal, new float[_settings.SamplesPerEpoch * numberOfEpochsInInput]);
            }
                
            while (epoch <= indexOfPredictedEpoch)
            {
                var offset = _settings.SamplesPerEpoch * epoch++;
                foreach (var requiredSignal in _settings.RequiredSignals)
                {
                    TensorFlowModelUtilities.CopyDataToModelInput(DataBuffer, samples[requiredSignal], requiredSignal, _settings.SamplesPerEpoch, offset);
                }
            }

            while (epoch < numberOfEpochsInInput)
            {
                samples = reader.ReadSamples();
                if (!ValidateSignals(samples))
                {
                    return false;
                }

                var offset = _settings.SamplesPerEpoch * epoch++;
                foreach (var requiredSignal in _settings.RequiredSignals)
                {
                    TensorFlowModelUtilities.CopyDataToModelInput(DataBuffer, samples[requiredSignal], requiredSignal, _settings.SamplesPerEpoch,
                        offset);
                }
            }

            return true;
        }

        /// <summary>
        /// Requires exactly one sample array per required signal, each at least SamplesPerEpoch − 1
        /// long (5999 of 6000); an extra or missing channel fails the epoch.
        /// </summary>
        private bool ValidateSignals(IReadOnlyDictionary<string, double[]> samples)
        {
            if (_settings.NumberOfChannels != samples.Count)
            {
                return false;
            }
            
            foreach (var requiredSignal in _settings.RequiredSignals)
            {
                if (!samples.ContainsKey(requiredSignal) ||
                    samples[requiredSignal].Length < _settings.SamplesPerEpoch - 1)
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Drops the oldest epoch by shifting each array one epoch toward index 0, then writes the
        /// new epoch into the last slot at offset (numberOfEpochsInInput − 1) × 6000. When
        /// validation fails nothing is shifted, so the window keeps its previous contents.
        /// </summary>
        public bool UpdateDataBuffer(SynchronousStreamReader reader, int numberOfEpochsInInput)
        {
            var samples = reader.ReadSamples();
            if (!ValidateSignals(samples))
            {
                return false;
            }
            
            foreach (var requiredSignal in _settings.RequiredSignals)
            {
                TensorFlowModelUtilities.MoveDataOneEpochBack(DataBuffer, requiredSignal, _settings.SamplesPerEpoch);
                TensorFlowModelUtilities.CopyDataToModelInput(DataBuffer, samples[requiredSignal], requiredSignal, _settings.SamplesPerEpoch,
                    _settings.SamplesPerEpoch * (numberOfEpochsInInput - 1));
            }

            return true;
        }

        /// <summary>
        /// Shifts each array one epoch left without reading; the last slot keeps its old data, so
        /// slots [a,b,c,d,e] become [b,c,d,e,e].
        /// </summary>
        public void UpdateDataBufferAtEnd()
        {
            foreach (var requiredSignal in _settings.RequiredSignals)
            {
                DataBuffer[requiredSignal].Skip(_settings.SamplesPerEpoch).ToArray().CopyTo(DataBuffer[requiredSignal], 0);
            }
        }

        /// <summary>
        /// Lays the signals out back to back in RequiredSignals order, with signal k starting at k
        /// × samplesInLine. E.g. two signals with a 30000-sample window fill 0–29999 and
        /// 30000–59999. This fits when each DataBuffer array is samplesInLine long, as it is when
        /// the window length equals NumberOfEpochsForModelInput.
        /// </summary>
        public float[] GetCurrentBatch(int samplesInLine)
        {
            if (_floatBuffer == null)
            {
                _floatBuffer = new float[samplesInLine * _settings.NumberOfChannels];
            }

            var batchNumber = 0;
            foreach (var requiredSignal in _settings.RequiredSignals)
            {
                DataBuffer[requiredSignal].CopyTo(_floatBuffer, batchNumber);
                batchNumber += samplesInLine;
            }

            return _floatBuffer;
        }
        

        /// <summary>
        /// Only the first call, the one that fills the window, uses indexOfPredictedEpoch.
        /// </summary>
        public bool UpdateBuffers(SynchronousStreamReader reader, int numberOfEpochsInInput, int indexOfPredictedEpoch)
        {
            return DataBuffer != null ? UpdateDataBuffer(reader, numberOfEpochsInInput) : InitializeDataBuffer(reader, numberOfEpochsInInput, indexOfPredictedEpoch);
        }
    }
    
    /// <summary>
    /// Registers one sleep staging phase built from its settings; disposal only flips a flag.
    /// </summary>
    public class CNNSleepStageDetector : DetectorBase<CNNDetectorSettings>, IDisposable
    {
        private bool _disposed;

        protected override void Initialize()
        {
            AddPhase(new CNNSleepStageModelPredictionPhase(Settings));
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }
    }
    
    public class CNNSleepStageModelPredictionPhase : SignalAnalysisPhase
    {
        private double _progress;
        private SynchronousStreamReader _reader;
        private readonly CNNDetectorSettings _settings;
        private const double MaximumSamplingRateDifference = 0.01;
        private int _epochIndex;
        private DateTime _startTime;
        /// <summary>
        /// Together with _predictions, collects per-epoch results across Process calls; both are
        /// handed to Smooth in Finalizing.
        /// </summary>
        private HashSet<int> _failedEpochs;
        private CNNModelDataBuffer _modelDataBuffer;
        private CNNTensorFlowModel _model;
        private bool _predictionDone;
        private List<float[]> _predictions;
        private string _modelLocation;
        private double[][] _transitionMatrix;
        private double _progressIncrement = 1;

        public CNNSleepStageModelPredictionPhase(CNNDetectorSettings settings)
        {
            _settings = settings ?? throw new ArgumentException("Input for CNN based model can not be null");
        }
        
        public override bool Initialize()
        {
            if (!CheckSignalsValid())
            {
                return false;
            }
            
            _failedEpochs = new HashSet<int>();
            _epochIndex = 0;
            _predictionDone = false;
            _modelDataBuffer = new CNNModelDataBuffer(_settings);
            _modelLocation = TensorFlowModelUtilities.CopyModelFiles(_settings.ModelFiles, _settings.GetResourceStreamDelegate);
            _model = new CNNTensorFlowModel(_modelLocation, _settings.NumberOfChannels, _settings.SamplesInLine);
            _transitionMatrix = TensorFlowModelUtilities.LoadTransitionMatrix(_settings.TransitionMatrixPath, _settings.GetResourceStreamDelegate);
            _reader = Period != null ? 
                SynchronousStreamReader.CreateFromStreams(Streams, _settings.EpochDuration, Period.From, Period.To) : 
                SynchronousStreamReader.CreateFromStreams(Streams, _settings.EpochDuration, DateTime.MinValue, DateTime.MaxValue);
            _startTime = _reader.StartTime;
            _progressIncrement = 1.0 / _reader.NumberOfEpochs;
            _predictions = new List<float[]>();
            
            return true;
        }

        public override bool Process()
        {
            // An epoch that fails validation gets no prediction; HandleErrorInSignal receives its
            // index and the shared lists instead, and _epochIndex still advances so later epochs
            // keep their time slots.
            var epochValidForAnalysis = _modelDataBuffer.UpdateBuffers(_reader, _settings.NumberOfEpochsForModelInput, _settings.IndexOfPredictedEpoch);
            if (epochValidForAnalysis)
            {
                var sleepStageMarker = TensorFlowModelUtilities.CreateSleepStageEvent(_model.Predict(_modelDataBuffer).StatefulPartitionedCall,
                    _epochIndex, _predictions, _failedEpochs, _startTime, _settings.EpochDuration, _settings.SleepEvents);
                if (sleepStageMarker != null)
                {
                    ScoreMarker(sleepStageMarker);
                }
            }
            else
            {
                TensorFlowModelUtilities.HandleErrorInSignal(_settings.NumberOfEpochsForModelInput, _settings.SleepEvents.Length,
                    _epochIndex, _predictions, _failedEpochs);
            }
            
            // Progress grows once per Process call, whether or not the epoch was valid, and not
            // for the extra epochs predicted at the end.
            _progress += _progressIncrement;
            _epochIndex++;
            
            if (_reader.IsAtEnd)
            {
                // Predicts the slots after the predicted index that were read but not yet
                // predicted, shifting the repeated last epoch in each time; a 5-epoch window
                // predicting slot 2 gives 5 − 2 − 1 = 2 extra predictions.
                var numberOfExtraEpoch = _settings.NumberOfEpochsForModelInput - _settings.IndexOfPredictedEpoch - 1;
                for (var i = 0; i < numberOfExtraEpoch; i++)
                {
                    _modelDataBuffer.UpdateDataBufferAtEnd();
                    var lastSleepStageMarker = TensorFlowModelUtilities.CreateSleepStageEvent(_model.Predict(_modelDataBuffer).StatefulPartitionedCall,
                        _epochIndex, _predictions, _failedEpochs, _startTime, _settings.EpochDuration, _settings.SleepEvents);
                    if (lastSleepStageMarker != null)
                    {
                        ScoreMarker(lastSleepStageMarker);
                    }
                    _epochIndex++;
                }
            }

            return !_reader.IsAtEnd;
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
            // With smoothing on, each marker Smooth returns from the collected predictions and
            // failed epochs is scored, on top of those already scored per epoch.
            if (_settings.RunSmoothing)
            {
                TensorFlowModelUtilities.Smooth(_predictions, _failedEpochs, _startTime, _settings.SleepEvents, _settings.EpochDuration, _transitionMatrix)
                    .ForEach(sse => ScoreMarker(sse));
            }

            _model.CleanUp();
            TensorFlowModelUtilities.CleanupModel(_modelLocation);
        }

        public override bool IsDone => _predictionDone || _reader.IsAtEnd;

        public override double Progress => _progress;

        public override PhaseDuration Duration => PhaseDuration.Long;

        /// <summary>
        /// Declares all five sleep stage types by OR-ing them into one expression.
        /// </summary>
        public override Expression ScoredMarkers => _settings.SleepEvents.Aggregate<Expression>((x, y) => x | y);
    }
}
