using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// This class is just a place to hold some static utilities for our filtering passes.
    /// </summary>
    public static class SignalConditioning
    {
        /// <summary>
        /// Processes the "Not A Number" (NaN) data in an array, filling them with a fill value if available.
        /// </summary>
        /// <returns>
        /// False if there are too many bad samples to be satisfied with application of a filling function.  
        /// True if they were successfully filled, or if no filling function was specified.</returns>        
        public static bool ProcessNaN(ref double[] data, double ratio, double fillValue)
        {
            
            List<int> nanSamples = new List<int>();
            
            // jj is the index of t inside data, so nanSamples holds the positions that are to be
            // filled.
            int jj = 0;
            foreach (double t in data)
            {
                if (Double.IsNaN(t))
                {
                    nanSamples.Add(jj);
                }
                jj++;
            }

            // The limit is truncated: with ratio 0.1 and 25 samples, 2 NaNs pass and 3 fail. A
            // ratio of zero rejects any NaN, and an empty array always passes.
            if (nanSamples.Count > (int)(ratio * data.Length))
                return false;

            // A NaN fillValue means no filling is wanted, so the NaNs stay in place and the result
            // is still true.
            if (nanSamples.Count > 0 && !Double.IsNaN(fillValue))
            {
                foreach (int i in nanSamples)
                {
                    data[i] = fillValue;
                }
                return true;
            }
            else
            {
              return true;
 
            }
        }



    }
}
