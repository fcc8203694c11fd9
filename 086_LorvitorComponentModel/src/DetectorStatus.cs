namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Provides an indication of each <see cref="IDetectorPlugin"/>s current status
    /// </summary>
    public enum DetectorStatus
    {
        /// <summary>
        /// The detector is new and hasn't been initialized
        /// </summary>
        New = 0,

        /// <summary>
        /// The detector has been initialized and is waiting to be started
        /// </summary>
        Idle = 1,

        /// <summary>
        /// The detector is running
        /// </summary>
        Running = 2,

        /// <summary>
        /// The detector has successfully finished
        /// </summary>
        Finished = 3,

        /// <summary>
        /// The detector has failed
        /// </summary>
        Failed = 4,

        /// <summary>
        /// The detector is initzializing, preparing inputs, etc
        /// </summary>
        Initializing = 5,

        Ready = New, Initialized = Idle, Failure = Failed
    }
}
