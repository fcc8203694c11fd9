/*
 * Turns sample blocks into first differences and carries the last sample across calls; the very
 * first output is 0, because the first sample serves as its own predecessor.
 */
namespace BraneRix.DetectorLibrary.Components
{
    public class DifferenceProcessor
    {
        private double previous = double.NaN;

        public double[] Process(double[] samples)
        {
            var ret = new double[samples.Length];
            if (double.IsNaN(previous) && samples.Length > 0)
                previous = samples[0];
            for (var i = 0; i < samples.Length; i++)
            {
                ret[i] = samples[i] - previous;
                previous = samples[i];
            }
            return ret;
        }
    }
}
