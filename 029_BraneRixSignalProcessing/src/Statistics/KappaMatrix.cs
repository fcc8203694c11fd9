/*
 * Counts how two scorers label the same items and computes Cohen's kappa from the table. Callers
 * fill cells with SetClassification or AddClassification, and labels outside the table are
 * silently ignored. Kappa turns counts into proportions, builds expected proportions from the row
 * and column totals, and compares observed with expected agreement on the diagonal.
 */
namespace BraneRix.SignalProcessing.Statistics
{
    public class KappaMatrix
    {
        private Matrix _matrix;

        public KappaMatrix(int classes)
        {
            _matrix = new Matrix(classes, 0d);
            Reset();
        }

        public void Reset()
        {
            _matrix = new Matrix(_matrix.Columns, 0d);
        }

        public void SetClassification(int scorer1Classification, int scorer2Classification, int count)
        {
            if (scorer1Classification < 0 || scorer1Classification >= _matrix.Columns
                || scorer2Classification < 0 || scorer2Classification >= _matrix.Rows) return;

            // Overwrites the cell's count rather than adding to it; the row is scorer 1's label
            // and the column is scorer 2's.
            _matrix[scorer1Classification, scorer2Classification] = count;
        }

        public void AddClassification(int scorer1Classification, int scorer2Classification)
        {
            if (scorer1Classification < 0 || scorer1Classification >= _matrix.Columns
                || scorer2Classification < 0 || scorer2Classification >= _matrix.Rows) return;

            _matrix[scorer1Classification, scorer2Classification] += 1;
        }

        public double Kappa()
        {
            // An all-zero table makes every proportion 0 / 0, so Kappa returns NaN.
            double totalsum = Maths.Sum(_matrix);
            Matrix pij = new Matrix(_matrix.Columns);
            for (int r = 0; r < pij.Rows; r++)
            {
                for (int c = 0; c < pij.Columns; c++)
                {
                    pij[r, c] = _matrix[r, c] / totalsum;
                }
            }

            Matrix pie = new Matrix(_matrix.Columns);
            for (int r = 0; r < pij.Rows; r++)
            {
                for (int c = 0; c < pij.Columns; c++)
                {
                    // Row total r times column total c; only the diagonal cells are used below.
                    pie[r, c] = Maths.Sum(pij.GetRow(r)) * Maths.Sum(pij.GetColumn(c));
                }
            }

            double sumpii = 0;
            double sumpie = 0;
            for (int r = 0; r < _matrix.Rows; r++)
            {
                sumpii += pij[r, r];
                sumpie += pie[r, r];
            }

            // Example: counts [[40,10],[5,45]] give observed 0.85; row totals 0.5, 0.5 and column
            // totals 0.45, 0.55 give expected 0.5; so kappa is (0.85 - 0.5) / 0.5 = 0.7.
            return (sumpii - sumpie) / (1.0 - sumpie);
        }
    }
}
