using System;
using BraneRix.Collections;
using BraneRix.SignalProcessing;

namespace BraneRix.SignalProcessing.Modeling
{
    /// <summary>
    /// Burg's forward/backward AR estimator. Its output is the polynomial [1, a1..ap] as the
    /// denominator, [1] as the numerator, and the final prediction error scaled by the data length.
    /// </summary>
    public class BurgModel : ARMAModel
    {
        private int _numberOfPoles = 10;

        /// <summary>
        /// Sets the model order according to a formula selected by the user.
        /// Notable options might be data length, data length/2, Data length*2/3 or a user specified value.
        /// Maximum number of poles is 2*data - 3 for forward/backward
        /// </summary>
        public int NumberOfPoles
        {
            get { return this._numberOfPoles; }
            set
            {
                // Values of 3 or less are silently ignored, so the order stays at its previous
                // value (10 by default).
                if (value > 3)
                {
                    this._numberOfPoles = value;
                }
            }
        }

        /// <summary>
        /// This returns the AR model parameters based on a forward/backward recursion
        /// also known as Burg's method.
        /// Model coefficients (predictor polynomials) are returned.
        /// Scaling factor (RMS of input in this case) is also returned.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override ARMAParameters Estimate(double[] data)
        {
            // The data needs more than twice the pole count. For example, 10 poles need at least
            // 21 samples; shorter or null input returns null.
            if (data != null && data.Length > 2 * this._numberOfPoles)
            {
                 // Copy buffer contents
                double[] f = new double[data.Length];
                double[] b = new double[data.Length];
                
                double[] tmp1 = new double[data.Length];
                double[] tmp2 = new double[data.Length];

                 // Column m holds the order-(m+1) predictor coefficients. Only the last column is
                 // read at the end.
                 double[,] a = new double[this._numberOfPoles, this._numberOfPoles]; // coefficients for solution (predictor coefficients?)
                 
                 double[] mse = new double[this._numberOfPoles]; // MSE in solution;

                double var; 
                int inputLength = data.Length;

                // Compute the f, b, and a vectors for the second order model (AR=2)
                var = System.Math.Pow(Maths.RMS((DoubleVector)data),2) / inputLength;

                // Initial computation
                // f(k)= b(k-1) = x(k)
                System.Array.Copy(data, 1, tmp1, 1, inputLength - 1);
                System.Array.Copy(data, 0, tmp2, 0, inputLength - 1);

                // Now use iteration for high model order (AR > 2);
                for (int m = 0; m < this._numberOfPoles; m++)
                {
                    double num = 0;
                    double denum = 0;

                    // Compute a(m,m)
                    for (int k = m + 1; k < inputLength; k++)
                    {
                        double tmp; 
                        // A
                        tmp = tmp2[k - 1];
                        tmp = tmp1[k] * tmp;
                        num = num + tmp;
                        // B
                        denum = denum + tmp1[k] * tmp1[k];
                        denum = denum + tmp2[k - 1] * tmp2[k - 1];
                    }

                    // This is the reflection coefficient. Its magnitude stays at or below 1 by
                    // construction, so each MSE step never grows. A zero denominator, as with
                    // all-zero data, yields NaN.
                    a[m, m] = (-2 * num) / denum;

                    // MSE
                    if (m == 0)
                    {
                        double tmp;
                        tmp = (a[m, m]) * (a[m, m]);

                        mse[m] = (1 - tmp) * var;
                    }
                    else
                    {
                        double tmp;
                        tmp = a[m, m] * a[m, m];

                        mse[m] = (1 - tmp) * mse[m - 1];
                    }

                    if (this._numberOfPoles != 1)
                    {
                        // pjk, k=1,...,m-1

                        // Forward coefficiencts of rest of matrix 
                        if (m != 0)
                        {
                            for (int k = 0; k <= m - 1; k++)
                            {
                                // Levinson-style update: the new coefficient k combines the
                                // previous order's coefficient with the reflection times the
                                // mirrored previous coefficient.
                                a[k, m] = a[m, m] * a[m - k - 1, m - 1];
                                a[k, m] = a[k, m] + a[k, m - 1];
                            }
                        }

                        // Update the b and f vectors
                        for (int k = m + 2; k < inputLength; k++)
                        {
                            double tmp;
                            f[k] = tmp1[k] + (a[m, m] * tmp2[k - 1]);

                            tmp = a[m, m];
                            tmp = tmp * tmp1[k - 1];
                            b[k - 1] = tmp2[k - 2] + tmp;
                        }

                        System.Array.Copy(f, m + 2, tmp1, m + 2, inputLength - m - 2);
                        System.Array.Copy(b, m + 1, tmp2, m + 1, inputLength - m - 2);

                    }
                }

                // This is the prediction error power of the full-order model.
                double variance = mse[this._numberOfPoles - 1];

                double[] alpha = new double[_numberOfPoles + 1];
                alpha[0] = 1;

                for (int k = 0; k < this._numberOfPoles; k++)
                {
                    alpha[k + 1] = a[k, _numberOfPoles-1];
                }
                // Construct the model parameters using full order model and return them
                return new ARMAParameters(new double[]{1}, alpha, variance * data.Length);
            }
            return null;
        }
    }

}
