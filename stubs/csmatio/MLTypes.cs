// Stand-in for csmatio's array types (the library is not served here): the members SleepScoringABModel calls.
// Values are kept column-major, as MATLAB stores them.
using System.Collections.Generic;

namespace csmatio.types
{
    public abstract class MLArray
    {
        protected MLArray(string name, int[] dims)
        {
            Name = name;
            M = dims.Length > 0 ? dims[0] : 0;
            // N is read from dims[1] alone, so dimensions past the second are dropped and GetArray
            // gives only the first page; in csmatio, N is the product of all dimensions after the
            // first.
            N = dims.Length > 1 ? dims[1] : (dims.Length > 0 ? 1 : 0);
        }

        public string Name { get; }
        public int M { get; }
        public int N { get; }
        public bool IsEmpty => M * N == 0;
    }

    public class MLDouble : MLArray
    {
        private readonly double[] _values;
        public MLDouble(string name, int[] dims, double[] values) : base(name, dims) { _values = values; }

        /// <summary>The values as rows of columns.</summary>
        public double[][] GetArray()
        {
            var rows = new double[M][];
            for (int m = 0; m < M; m++)
            {
                rows[m] = new double[N];
                for (int n = 0; n < N; n++)
                    rows[m][n] = _values[m + n * M];
            }
            return rows;
        }
    }

    public class MLChar : MLArray
    {
        private readonly char[] _chars;
        public MLChar(string name, int[] dims, char[] chars) : base(name, dims) { _chars = chars; }

        /// <summary>Row <paramref name="m"/> as a string.</summary>
        public string GetString(int m)
        {
            var row = new char[N];
            for (int n = 0; n < N; n++)
                row[n] = _chars[m + n * M];
            return new string(row);
        }
    }

    public class MLCell : MLArray
    {
        private readonly MLArray[] _cells;
        public MLCell(string name, int[] dims, MLArray[] cells) : base(name, dims) { _cells = cells; }
        public MLArray this[int index] => _cells[index];
    }

    public class MLStructure : MLArray
    {
        private readonly Dictionary<string, MLArray>[] _elements;
        public MLStructure(string name, int[] dims, Dictionary<string, MLArray>[] elements) : base(name, dims) { _elements = elements; }
        public MLArray this[string field, int index] => _elements[index][field];
        public MLArray this[string field] => this[field, 0];
    }
}
