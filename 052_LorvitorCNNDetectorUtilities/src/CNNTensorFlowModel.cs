/*
 * Wraps a TensorFlow model loaded through ML.NET. The first Predict call builds the scoring
 * pipeline and a prediction engine, and later calls reuse them to score one flattened window.
 * Input and output are matched to the model's tensors by property name.
 */
using System.Collections.Generic;
using Microsoft.ML;
using Microsoft.ML.Data;
using Microsoft.ML.Transforms;

namespace Lorvitor.CNNDetectorUtilities
{
    public class CNNTensorFlowModel
    {
        private readonly int _numberOfChannels;
        private readonly int _samplesInLine;
        private readonly MLContext _mlContext;
        private TensorFlowTransformer _sasTransformer;
        private TensorFlowEstimator _sasEstimator;
        private TensorFlowModel _sasModel;
        private readonly string _modelLocation;
        private PredictionEngine<TensorData, OutputScores> _predictionEngine;

        public CNNTensorFlowModel(string modelLocation, int numberOfChannels, int samplesInLine)
        {
            _numberOfChannels = numberOfChannels;
            _samplesInLine = samplesInLine;
            _mlContext = new MLContext();
            _modelLocation = modelLocation;
        }

        public OutputScores Predict(CNNModelDataBuffer buffer)
        {
            var batch = buffer.GetCurrentBatch(_samplesInLine);
            var tensorData = new TensorData { serving_default_input_1 = batch };
            // Built lazily on the first call and fitted on a one-row data view holding that call's
            // batch; the input column is declared as a channels × samplesInLine float tensor, e.g.
            // 3 × 30000.
            if (_sasTransformer == null)
            {
                var schemaDefinition = SchemaDefinition.Create(typeof(TensorData), SchemaDefinition.Direction.Both);
                schemaDefinition["serving_default_input_1"].ColumnType =
                    new VectorDataViewType(NumberDataViewType.Single, _numberOfChannels, _samplesInLine);
                var idv = _mlContext.Data.LoadFromEnumerable(new List<TensorData>() { tensorData }, schemaDefinition);
                
                _sasModel = _mlContext.Model.LoadTensorFlowModel(_modelLocation);
                // Maps input tensor serving_default_input_1 to output StatefulPartitionedCall,
                // with no extra batch dimension added to the input.
                _sasEstimator = _sasModel.ScoreTensorFlowModel(new[] { "StatefulPartitionedCall"}, new[] { "serving_default_input_1" }, false);
                _sasTransformer = _sasEstimator.Fit(idv);
                
                _predictionEngine = _mlContext.Model.CreatePredictionEngine<TensorData, OutputScores>(_sasTransformer, true, schemaDefinition);
            }

            return _predictionEngine.Predict(tensorData);
        }

        /// <summary>
        /// Relies on Predict having run at least once, since the engine, model and transformer are
        /// only created there.
        /// </summary>
        public void CleanUp()
        {
            _sasEstimator = null;
            _predictionEngine.Dispose();
            _sasModel.Dispose();
            _sasTransformer.Dispose();
        }

        public class TensorData
        {
            public float[] serving_default_input_1 { get; set; }
        }

        public class OutputScores
        {
            public float[] StatefulPartitionedCall { get; set; }
        }
    }
}
