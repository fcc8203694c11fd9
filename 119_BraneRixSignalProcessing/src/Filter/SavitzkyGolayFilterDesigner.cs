/*
 * Builds a Savitzky-Golay smoothing filter: the positions of an odd window are centred on zero, a
 * matrix of their powers up to degree k is formed, and row 0 of a product built from that matrix
 * becomes the FIR coefficients.
 */
namespace BraneRix.SignalProcessing.Filter {
    public class SavitzkyGolayFilterDesigner {
        public SavitzkyGolayFilterDesigner() {
        }

        public static FIRFilter CreateSavitzkyGolayFilter(int m, int k) {
            if (m % 2 == 0) {
                throw new System.ArgumentException("The window size has to be odd");
            }

            if (k >= m) {
                throw new System.ArgumentException("The degree of the polynome has to be smaller than the windows size");
            }

            double[] ts = new double[m];
            Matrix A = new Matrix(m, k + 1);
            for (int i = 0; i < m; i++) {
                // Because m is odd, 2*i+1-m is even, so the integer division is exact; for m = 5
                // the offsets are -2, -1, 0, 1, 2.
                ts[i] = (2 * i + 1 - m) / 2; // ts = -4:1:4 or -3:1:3
            }

            for (int i = 0; i < m; i++) {
                for (int j = 0; j < k + 1; j++) {
                    A[i, j] = System.Math.Pow(ts[i], j);
                }
            }

            FIRFilter filter = new FIRFilter((Matrix.Inverse(!A * A) * !A).GetRow(0));
            return filter;
        }
    }
}
