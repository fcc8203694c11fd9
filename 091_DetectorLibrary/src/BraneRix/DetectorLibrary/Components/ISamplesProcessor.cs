namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Interface for signal processing.
    /// This interface of each signal processing class provides support for 
    /// simple signal manipulators, like filters and for complex signal manipulation
    /// that will find markers in a signal stream.
    /// </summary>
    public interface ISamplesProcessor
    {
        /// <summary>
        /// Processes a stream of data samples. All data samples must be processed.
        /// And none of them is allowed to take more than 'approximately' take 2 time real
        /// more time to calculate for real time processing. Note, processing two times  
        /// real time is only valid for a 55 Hz. If the signal is resampled to 50 Hz 
        /// that will reduce the effective processing time with a factor two 
        /// (and four for 25 Hz).
        /// </summary>
        /// <param name="samples">Buffer containing input samples</param>
        void Process(double[] samples);


        /// <summary>
        /// Notifies the end of the stream or signal segment.
        /// If the signal processor requires flushing the buffers then they can be flushed now.
        /// </summary>
        /// <param name="stopIndex">The index of the next sample that would come after the last sample processed</param>
        void Finalize(int stopIndex);
    }
}
