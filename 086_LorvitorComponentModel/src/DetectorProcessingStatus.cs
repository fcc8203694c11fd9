namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Enumeration to identify the different processing statusses a <see cref="IDetectorPlugin"/> implementation can have
    /// </summary>
    public enum DetectorProcessingStatus
    {
        /// <summary>
        /// Declaration order sets the values: Running is 0, Finished 1 and Failed 2.
        /// </summary>
        Running,
        Finished,
        Failed,
        InProgress = Running, Failure = Failed
    }
}
