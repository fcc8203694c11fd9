/*
 * Returns first differences across calls: _previous carries the last sample over, so the very
 * first output is 0 and later blocks continue from the previous block. For example, 3, 5, 4 gives
 * 0, 2, -1.
 */
namespace BraneRix.DetectorLibrary.Components
{
    public class DifferenceProcessor
    {
        private double _previous = double.NaN;

        public double[] Process(double[] samples)
        {
            var result = new double[samples.Length];
            if (double.IsNaN(_previous) && samples.Length != 0)
            {
                _previous = samples[0];
            }

            for (var i = 0; i < samples.Length; i++)
            {
                result[i] = samples[i] - _previous;
                _previous = samples[i];
            }

            return result;
        }
    }
}
