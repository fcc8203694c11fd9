/*
 * A dense matrix of doubles kept in one two-dimensional array, with element access, row and column
 * copies, conversions to and from DoubleVector, an elementwise remainder, the transpose, the
 * product, an inverse and a pseudo-inverse. PseudoInverse is built from the other three: it
 * transposes, multiplies and inverts the smaller square product. The implicit conversion to
 * double[,] hands out the storage itself, so writing through that array changes the matrix.
 */
using System;

namespace BraneRix.SignalProcessing
{
    /// <summary>
    /// A dense matrix of doubles, rows by columns, as Maths, the regressions and the Savitzky-Golay
    /// designer use it: ! is the transpose, * the matrix product.
    /// </summary>
    public class Matrix
    {
        /// <summary>
        /// Indexed [row, column]; its first dimension gives Rows and its second gives Columns.
        /// </summary>
        private readonly double[,] m_data;

        public Matrix(int rows, int columns) : this(rows, columns, 0.0)
        {
        }

        public Matrix(int rows, int columns, double value)
        {
            // Zero rows or zero columns are accepted and give a matrix for which IsEmpty is true.
            m_data = new double[rows, columns];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < columns; j++)
                    m_data[i, j] = value;
        }

        /// <summary>A square matrix of size by size zeros.</summary>
        public Matrix(int size) : this(size, size, 0.0)
        {
        }

        /// <summary>A square matrix of size by size, every element the given value.</summary>
        public Matrix(int size, double value) : this(size, size, value)
        {
        }

        public int Rows => m_data.GetLength(0);

        public bool IsEmpty => Rows == 0 || Columns == 0;

        public int Columns => m_data.GetLength(1);

        public double this[int row, int column]
        {
            get => m_data[row, column];
            set => m_data[row, column] = value;
        }

        public static bool CompareDimensions(Matrix matrix1, Matrix matrix2)
        {
            return matrix1.Rows == matrix2.Rows && matrix1.Columns == matrix2.Columns;
        }

        /// <summary>The elements row by row.</summary>
        public double[] ToArray()
        {
            // Row-major order: element (i, j) goes to index i * Columns + j, so in a 2 by 3 matrix
            // element (1, 2) lands at index 5.
            var result = new double[Rows * Columns];
            for (int i = 0; i < Rows; i++)
                for (int j = 0; j < Columns; j++)
                    result[i * Columns + j] = m_data[i, j];
            return result;
        }

        public double[] GetRow(int row)
        {
            var result = new double[Columns];
            for (int j = 0; j < Columns; j++)
                result[j] = m_data[row, j];
            return result;
        }

        public double[] GetColumn(int column)
        {
            var result = new double[Rows];
            for (int i = 0; i < Rows; i++)
                result[i] = m_data[i, column];
            return result;
        }

        /// <summary>The elements as a two-dimensional array (the matrix's own storage).</summary>
        public static implicit operator double[,](Matrix matrix) => matrix.m_data;

        /// <summary>A vector as a matrix of one row.</summary>
        public static implicit operator Matrix(DoubleVector vector)
        {
            // A vector of length n becomes a 1 by n matrix, and converting that back to
            // DoubleVector gives the same order.
            var result = new Matrix(1, vector.Length);
            for (int j = 0; j < vector.Length; j++)
                result[0, j] = vector[j];
            return result;
        }

        /// <summary>The elements row by row as a vector.</summary>
        public static implicit operator DoubleVector(Matrix matrix) => new DoubleVector(matrix.ToArray());

        /// <summary>Remainder of each element divided by the value.</summary>
        public static Matrix operator %(Matrix matrix, double value)
        {
            // Uses C#'s double remainder, which keeps the sign of the element: -7 % 3 is -1, and a
            // value of 0 gives NaN.
            var result = new Matrix(matrix.Rows, matrix.Columns);
            for (int i = 0; i < matrix.Rows; i++)
                for (int j = 0; j < matrix.Columns; j++)
                    result[i, j] = matrix[i, j] % value;
            return result;
        }

        /// <summary>Transpose.</summary>
        public static Matrix operator !(Matrix matrix)
        {
            var result = new Matrix(matrix.Columns, matrix.Rows);
            for (int i = 0; i < matrix.Rows; i++)
                for (int j = 0; j < matrix.Columns; j++)
                    result[j, i] = matrix[i, j];
            return result;
        }

        public static Matrix operator *(Matrix left, Matrix right)
        {
            // An m by n matrix times an n by p one gives m by p, and each element is a sum of n
            // products.
            if (left.Columns != right.Rows)
                throw new ArgumentException("The number of columns of the left matrix must equal the rows of the right one");

            var result = new Matrix(left.Rows, right.Columns);
            for (int i = 0; i < left.Rows; i++)
                for (int j = 0; j < right.Columns; j++)
                {
                    double sum = 0.0;
                    for (int k = 0; k < left.Columns; k++)
                        sum += left[i, k] * right[k, j];
                    result[i, j] = sum;
                }
            return result;
        }

        /// <summary>Inverse of a square matrix by Gauss-Jordan elimination with partial pivoting.</summary>
        public static Matrix Inverse(Matrix matrix)
        {
            int n = matrix.Rows;
            if (n != matrix.Columns)
                throw new ArgumentException("Only a square matrix has an inverse");

            var a = new double[n, 2 * n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                    a[i, j] = matrix[i, j];
                a[i, n + i] = 1.0;
            }

            for (int col = 0; col < n; col++)
            {
                // Takes the row at or below the diagonal with the largest absolute value in this
                // column. Only an exact zero pivot counts as singular.
                int pivot = col;
                for (int r = col + 1; r < n; r++)
                    if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col]))
                        pivot = r;
                if (a[pivot, col] == 0.0)
                    throw new InvalidOperationException("The matrix is singular");

                if (pivot != col)
                    for (int j = 0; j < 2 * n; j++)
                    {
                        double t = a[col, j];
                        a[col, j] = a[pivot, j];
                        a[pivot, j] = t;
                    }

                // Scales the pivot row so that the pivot becomes 1 before it is used to clear the
                // column.
                double p = a[col, col];
                for (int j = 0; j < 2 * n; j++)
                    a[col, j] /= p;

                // Clears the column in every other row, above as well as below, so that no back
                // substitution is needed afterwards.
                for (int r = 0; r < n; r++)
                {
                    if (r == col || a[r, col] == 0.0)
                        continue;
                    double f = a[r, col];
                    for (int j = 0; j < 2 * n; j++)
                        a[r, j] -= f * a[col, j];
                }
            }

            // The right half of the augmented matrix now holds the inverse.
            var result = new Matrix(n, n);
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    result[i, j] = a[i, n + j];
            return result;
        }

        /// <summary>Moore-Penrose pseudo-inverse of a matrix of full rank.</summary>
        public static Matrix PseudoInverse(Matrix matrix)
        {
            var t = !matrix;
            // For a wide matrix this is the right inverse Aᵀ(AAᵀ)⁻¹, and for a tall one the left
            // inverse (AᵀA)⁻¹Aᵀ. Either way the matrix that gets inverted is min(rows, columns)
            // square: for a 3 by 2 matrix, t * matrix is 2 by 2. Without full rank, Inverse may
            // throw on a zero pivot.
            return matrix.Rows <= matrix.Columns
                ? t * Inverse(matrix * t)
                : Inverse(t * matrix) * t;
        }
    }
}
