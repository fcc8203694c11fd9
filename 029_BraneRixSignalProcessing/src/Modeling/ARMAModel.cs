namespace BraneRix.SignalProcessing.Modeling
{
    /// <summary>
    /// Base class for estimators that fit a model to a sample series.
    /// </summary>
    public abstract class ARMAModel
    {
        /// <summary>
        /// Performs the estimation of the AR model coefficients on the supplied data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public abstract ARMAParameters Estimate(double[] data);
    }
}
