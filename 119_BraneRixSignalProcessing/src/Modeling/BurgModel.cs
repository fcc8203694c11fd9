using System;


namespace BraneRix.SignalProcessing.Modeling
{
   /// <summary>
   /// Calculate the auto-regressive (AR) model parameters using Burg's Method.
   /// Ref. P. Stoica and R. Moses, "Spectral Analysis of Signals," Prentice-Hall, 
   /// 2005.  On p. 173, see equations (4.8.19), (4.8.28) and (4.8.29).
   /// </summary>
   public class BurgModel : ARMAModel
   {
      public BurgModel()
      {
      }

      /// <summary>
      /// Model order. The setter ignores any value of 3 or less, so the order is always at least 4.
      /// </summary>
      private int _numberOfPoles = 10;
      /// <summary>
      /// Set and get the number of poles used when estimating the model.
      /// </summary>
      public int NumberOfPoles
      {
         get { return _numberOfPoles; }
         set
         {
            if (value > 3)
            {
               _numberOfPoles = value;
            }
         }
      }

      /// <summary>
      /// Calculate the parameters needed to estimate the data.
      /// </summary>
      /// <param name="data">
      /// The data to estimate.
      /// </param>
      /// <returns>The AR parameters, or null if the data is too short.</returns>
      public override ARMAParameters Estimate(double[] data)
      {

         // The data must hold more than twice the order; for the default order of 10 that means at
         // least 21 samples. Shorter or null input returns null.
         if (data != null && data.Length > 2 * _numberOfPoles)
         {
            int i;
            double[,] A;
            int ii;
            int jj;
            double[] C;
            double[] E;
            double[] Uij;
            int N;
            double s, varA = 0;
            double temp1, temp2, temp3;
            int n;

            // Scratch buffers for the forward and backward prediction errors of the next order.
            var num1OrderParameters = new double[data.Length];
            var numOrderParameters = new double[data.Length];
            E = new double[data.Length];
            C = new double[data.Length];

            A = new double[_numberOfPoles, _numberOfPoles];
            varA = 0;
            Uij = new double[_numberOfPoles];

            N = data.Length;
            // Zero-order error power. This is RMS squared divided by N, which serves as the
            // starting variance.
            double gamma0 = Math.Pow(Maths.RMS((DoubleVector)data), 2) / (double)N;
            //zero order

            Array.Copy(data, 1, E, 1, (N - 1));
            Array.Copy(data, 0, C, 0, (N - 1));
            // One pass per model order. Each pass computes the reflection coefficient from the
            // current forward error E and backward error C.
            for (i = 0; i < _numberOfPoles; i++)
            {
               s = 0.0;
               temp2 = 0.0;
               for (jj = i + 1; jj < N; jj++)
               {

                  temp1 = C[(jj - 1)];
                  temp1 = E[jj] * temp1;
                  s += temp1;
                  temp2 += E[jj] * E[jj];
                  temp2 += C[(jj - 1)] * C[(jj - 1)];
               }

               // Reflection coefficient, -2*sum(E*C)/sum(E^2+C^2). The division gives NaN or
               // infinity if both errors are all zero, for example on constant zero input.
               A[i, i] = ((-2.0) * s) / (temp2);
               temp3 = A[i, i] * A[i, i];
               // The error variance shrinks by (1-k^2) at each order. The first order starts from
               // gamma0, and later orders chain from Uij[i-1].
               Uij[i] = ((1.0) - temp3) * gamma0;
               if (i != 0)
               {
                  Uij[i] = ((1.0) - (A[i, i] * A[i, i])) * Uij[i - 1];
               }
               if (_numberOfPoles != 1)
               {
                  if (i != 0)
                  {
                     // Levinson-style update of the lower-order coefficients from column i-1 into
                     // column i.
                     for (ii = 0; ii <= (i - 1); ii++)
                     {
                        A[ii, i] = A[i, i] * A[i - ii - 1, i - 1];
                        A[ii, i] = A[ii, i] + A[ii, (i - 1)];
                     }
                  }

                  // Both buffers are computed from the old E and C before either is copied back.
                  // Writing in place would feed updated values into the same pass.
                  for (jj = i + 2; jj < N; jj++)
                  {
                     num1OrderParameters[jj] = E[jj] + A[i, i] * C[(jj - 1)];
                     temp1 = A[i, i];
                     temp1 *= E[jj - 1];
                     numOrderParameters[(jj - 1)] = C[(jj - 2)] + temp1;
                  }
                  Array.Copy(num1OrderParameters, i + 2, E, i + 2, (N - i - 2));
                  Array.Copy(numOrderParameters, (i + 1), C, (i + 1), (N - i - 2));
               }
            }
            // The final prediction error variance at order _numberOfPoles.
            varA = Uij[(_numberOfPoles - 1)];

            // The denominator polynomial with a leading 1, so it has _numberOfPoles+1 coefficients.
            var denominator = new double[_numberOfPoles + 1];
            denominator[0] = 1.0;
            for (n = 0; n < _numberOfPoles; n++)
            {
               denominator[(n + 1)] = A[n, (_numberOfPoles - 1)];
            }

            // An all-pole model: the numerator is {1} and the scale is the variance times N.
            return new ARMAParameters(new double[] { 1.0 }, denominator, varA * data.Length);
         }
         return null;
      }
   }
}
