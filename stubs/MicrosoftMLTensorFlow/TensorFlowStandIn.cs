// Stand-in for ML.NET's TensorFlow component (Microsoft.ML.TensorFlow): no TensorFlow runtime or SavedModel can be had
// here, so no graph is run. A model folder holds the plugin's stand-in model file: text whose line `outputs N` gives the
// length of the model's output vector (lines starting with # are comments). Scoring maps the (first) input column to an
// output column of N equal scores (1/N each), through ML.NET's own CustomMapping, so ML.NET's PredictionEngine and the
// callers' pre- and post-processing run for real.
using System;
using System.IO;
using System.Linq;
using Microsoft.ML.Data;
using Microsoft.ML.Transforms;

namespace Microsoft.ML
{
    public static class TensorflowCatalog
    {
        /// <summary>Loads the stand-in model of the folder (see the top of this file).</summary>
        public static TensorFlowModel LoadTensorFlowModel(this ModelOperationsCatalog catalog, string modelLocation)
        {
            foreach (var file in Directory.GetFiles(modelLocation))
            {
                var words = File.ReadAllLines(file).Where(line => !line.StartsWith("#"))
                    .SelectMany(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToArray();
                if (words.Length == 2 && words[0] == "outputs" && int.TryParse(words[1], out int outputs) && outputs > 0)
                    return new TensorFlowModel(new MLContext(), modelLocation, outputs);
            }
            throw new InvalidOperationException("No TensorFlow model in " + modelLocation);
        }
    }
}

namespace Microsoft.ML.Transforms
{
    public sealed class TensorFlowModel : IDisposable
    {
        private readonly MLContext _context;
        private readonly int _outputs;

        internal TensorFlowModel(MLContext context, string modelPath, int outputs)
        {
            _context = context;
            ModelPath = modelPath;
            _outputs = outputs;
        }

        public string ModelPath { get; }

        public TensorFlowEstimator ScoreTensorFlowModel(string[] outputColumnNames, string[] inputColumnNames, bool addBatchDimensionInput) =>
            new TensorFlowEstimator(_context, inputColumnNames.First(), outputColumnNames.Single(), _outputs);

        public void Dispose() { }
    }

    public sealed class TensorFlowEstimator : IEstimator<TensorFlowTransformer>
    {
        private readonly MLContext _context;
        private readonly string _input;
        private readonly string _output;
        private readonly int _outputs;

        internal TensorFlowEstimator(MLContext context, string input, string output, int outputs)
        {
            _context = context;
            _input = input;
            _output = output;
            _outputs = outputs;
        }

        public TensorFlowTransformer Fit(IDataView input)
        {
            var inputDefinition = SchemaDefinition.Create(typeof(TensorIn));
            var inputColumn = inputDefinition[nameof(TensorIn.Values)];
            inputColumn.ColumnName = _input;
            inputColumn.ColumnType = input.Schema[_input].Type;
            var outputDefinition = SchemaDefinition.Create(typeof(TensorOut));
            var outputColumn = outputDefinition[nameof(TensorOut.Values)];
            outputColumn.ColumnName = _output;
            outputColumn.ColumnType = new VectorDataViewType(NumberDataViewType.Single, _outputs);

            int outputs = _outputs;
            var mapping = _context.Transforms.CustomMapping<TensorIn, TensorOut>(
                (from, to) => to.Values = Enumerable.Repeat(1f / outputs, outputs).ToArray(), null, inputDefinition, outputDefinition);
            return new TensorFlowTransformer(mapping.Fit(input));
        }

        public SchemaShape GetOutputSchema(SchemaShape inputSchema) =>
            throw new NotSupportedException("Fit the stand-in estimator on data instead.");

        // The rows of the stand-in's mapping (public: ML.NET reads and writes them by reflection).
        public sealed class TensorIn
        {
            public float[] Values { get; set; }
        }

        public sealed class TensorOut
        {
            public float[] Values { get; set; }
        }
    }

    /// <summary>The scoring transformer: ML.NET's own mapping transformer underneath.</summary>
    public sealed class TensorFlowTransformer : ITransformer, IDisposable
    {
        private readonly ITransformer _mapping;

        internal TensorFlowTransformer(ITransformer mapping) { _mapping = mapping; }

        public bool IsRowToRowMapper => _mapping.IsRowToRowMapper;
        public DataViewSchema GetOutputSchema(DataViewSchema inputSchema) => _mapping.GetOutputSchema(inputSchema);
        public IRowToRowMapper GetRowToRowMapper(DataViewSchema inputSchema) => _mapping.GetRowToRowMapper(inputSchema);
        public IDataView Transform(IDataView input) => _mapping.Transform(input);
        void ICanSaveModel.Save(ModelSaveContext ctx) => _mapping.Save(ctx);
        public void Dispose() { }
    }
}
