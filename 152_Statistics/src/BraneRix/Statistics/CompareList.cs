/*
 * Keeps a square table of integer counts with one row and one column per label, plus a result type
 * that pairs the table with kappa and agreement values. The table starts zeroed. Callers fill it
 * through Values, which returns the same array rather than a copy, and Flatten reads it back as
 * label pairs.
 */
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.Statistics
{
    public class ComparisonMatrix
    {
        private readonly int[,] matrix;
        private readonly Lorvitor.ComponentModel.Expression[] labels;

        internal ComparisonMatrix(Lorvitor.ComponentModel.Expression[] labels)
        {
            this.labels = labels;

            matrix = new int[labels.Length, labels.Length];
        }

        public int[,] Values => matrix;

        /// <summary>
        /// The loop walks rows and then columns, so labels a and b give (a,a), (a,b), (b,a), (b,b),
        /// each with its count.
        /// </summary>
        public KappaComparisonCount[] Flatten()
        {
            var flat = new List<KappaComparisonCount>();

            for (int i = 0; i < matrix.GetLength(0); ++i)
            {
                for (int j = 0; j < matrix.GetLength(1); ++j)
                {
                    flat.Add(new KappaComparisonCount(labels[i], labels[j], matrix[i, j]));
                }
            }

            return flat.ToArray();
        }
    }

    public class ComparisonResults
    {
        private readonly double kappa;
        private readonly double agreement;
        private readonly ComparisonMatrix matrix;

        public ComparisonResults(double kappa, double agreement, ComparisonMatrix matrix)
        {
            this.kappa = kappa;
            this.agreement = agreement;
            this.matrix = matrix;
        }

        public double Kappa => kappa;

        public double Agreement => agreement;

        public ComparisonMatrix Matrix => matrix;
    }

}
