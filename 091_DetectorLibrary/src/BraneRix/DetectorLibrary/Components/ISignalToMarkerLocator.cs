using System; 
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;


namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Signalprocessor that will find certain samples in sample stream and return the 
    /// position of the sample.
    /// </summary>
    public interface ISignalToMarkerLocator
    {
        /// <summary>
        /// Is fired when an a desired sample is found/
        /// </summary>
        event EventHandler<EventArgs<IndexRange>> PeriodFound;
        
        /// <summary>
        /// Initialize the instance before the stream will be processed.
        /// </summary>
        /// <param name="startIndex">The index of the first sample in the stream.</param>
        void Initialize(long startIndex);
        
        /// <summary>
        /// Process a stream of data samples. All data samples must be processed.
        /// And none of them is allowed to take more than 'approximately' take 2 time real
        /// more time to calculate for real time processing. Note, processing two times  
        /// real time is only valid for a 55 Hz. If the signal is resampled to 50 Hz then 
        /// that will reduce the effective processing time with a factor two (And four for 
        /// 25 Hz).
        /// </summary>
        /// <param name="data">Buffer containing the sample stream.</param>
        void Process(double[] data);

        /// <summary>
        /// Notifies the end of the stream or signal segment.
        /// </summary>
        /// <param name="stopIndex">The index of the next sample that would come after the last sample processed.</param>
        void Finalize(long stopIndex);
    }
}
