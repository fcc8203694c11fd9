/*
 * Runs a TensorFlow saved model through ML.NET to score one five-epoch window of RIP and
 * acceleration data. The constructor only loads the transition matrix. The first Predict copies
 * the model files out, fits the pipeline and builds the prediction engine, and later calls reuse
 * them. CleanUp disposes objects that only that first Predict creates, so Predict must run before
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.ML;
using Microsoft.ML.Data;
using Microsoft.ML.Transforms;
using Lorvitor.CNNDetectorUtilities;
using static Lorvitor.CNNDetectorUtilities.TensorFlowModelUtilities;

namespace Lorvitor.BodySleepDetectorV1_2
{
	public class BodySleepTensorFlowModel
	{
		public class TensorData
		{
			/// <summary>
			/// Each input is a flat array laid out channel by channel, with 2 × 3750 = 7500 RIP
			/// values, in the same order ModelDataBuffer copies them.
			/// </summary>
			[VectorType(RIPChannels, RIPTimeSteps)]
			public float[] serving_default_input_1 { get; set; }

			[VectorType(ActivityChannels, ActivityTimeSteps)]
			public float[] serving_default_input_2 { get; set; }
		}

		public class OutputScores
		{
			public float[] StatefulPartitionedCall { get; set; }
		}

		public const int RIPChannels = 2;
		public const int ActivityChannels = 3;
		public const int RIPTimeSteps = 3750;
		public const int ActivityTimeSteps = 3000;
		public double[][] TransitionMatrix;

		private readonly MLContext _mLContext;

		private TensorFlowTransformer _tensorFlowModel;
		private TensorFlowModel _loadedModel;
		private PredictionEngine<TensorData, OutputScores> _predictionEngine;
		private readonly Func<string, Stream> _streamFactory;

		private string _tempModelPath = "model";
		public string ModelLocation;

		public BodySleepTensorFlowModel()
		{
			_streamFactory = stream => Streams.ReadStreamFromFile(stream);
			TransitionMatrix = LoadTransitionMatrix(_tempModelPath, _streamFactory);
			_mLContext = new MLContext();
		}

		private TensorFlowEstimator InitializeModel()
		{
			// CopyModelFiles takes (file in the copy, piece to read); the list names the piece first.
			ModelLocation = CopyModelFiles(_modelFilePathPairs.Select(p => (p.localLocation, p.modelPiece)).ToList(), _streamFactory);

			// The model directory is the copy root joined with the folder of the first local file,
			// TempModel/trained_model_1-2, which holds saved_model.pb and variables.
			_loadedModel = new MLContext().Model.LoadTensorFlowModel(Path.Combine(ModelLocation, Path.GetDirectoryName(_modelFilePathPairs[0].localLocation)));

			// Both inputs feed the single StatefulPartitionedCall output, and false adds no batch
			// dimension to the inputs.
			return _loadedModel.ScoreTensorFlowModel(new[] { "StatefulPartitionedCall" }, new[] { "serving_default_input_1", "serving_default_input_2" }, false);
		}

		public OutputScores Predict(ModelDataBuffer buffer)
		{
			var rip = buffer.GetCurrentRipBatch();
			var activity = buffer.GetCurrentActivityBatch();

			var tensorData = new TensorData { serving_default_input_1 = rip, serving_default_input_2 = activity };
			var loadedData = _mLContext.Data.LoadFromEnumerable(new[] { tensorData });

			// Fit needs a data view to learn the schema, so this first call's one-row view builds
			// the pipeline, and later calls go straight to the engine.
			if (_tensorFlowModel == null)
			{
				var pipeline = InitializeModel();
				_tensorFlowModel = pipeline.Fit(loadedData);

				// The engine may return the same output object each time, so a caller has to read the
				// scores before the next call. (ML.NET's second parameter is ignoreMissingColumns.)
				_predictionEngine = _mLContext.Model.CreatePredictionEngine<TensorData, OutputScores>(_tensorFlowModel, true);
			}

			return _predictionEngine.Predict(tensorData);
		}

		/// <summary>
		/// Each pair holds an embedded piece and its relative copy path, and the first entry must
		/// stay first because its folder locates the saved model.
		/// </summary>
		private readonly List<(string modelPiece, string localLocation)> _modelFilePathPairs = new List<(string, string)>
		{
			("Models/BodySleepDetector/trained_sleep_models/saved_model_1-2/saved_model.pb", "TempModel/trained_model_1-2/saved_model.pb"),
			("Models/BodySleepDetector/trained_sleep_models/saved_model_1-2/variables/variables.data-00000-of-00001", "TempModel/trained_model_1-2/variables/variables.data-00000-of-00001"),
			("Models/BodySleepDetector/trained_sleep_models/saved_model_1-2/variables/variables.index", "TempModel/trained_model_1-2/variables/variables.index")
		};

		public void CleanUp()
		{
			_predictionEngine.Dispose();
			_loadedModel.Dispose();
			_tensorFlowModel.Dispose();
		}
	}
}
