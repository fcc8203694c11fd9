namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Scalable Session implemens method to access raw data without calibration
    /// </summary>
    public interface IScalableSession
    {
        /// <summary>
        /// Reads raw data.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="length">The length.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        double[] ReadSamplesUnscaled(long index, long length, ReadOptions options);
    }
}
