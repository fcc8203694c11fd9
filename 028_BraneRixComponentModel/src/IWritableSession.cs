using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The active session of a writable signal. Each Write returns whether the data was accepted,
    /// and Close fixes the stop time and the totals of the signal.
    /// </summary>
    public interface IWritableSession
    {
         /// <summary>
         /// Write one sample for each format.
         /// Samples beyond the number of formats are discarded with a debug warning.
         /// TimeTag.New is used for the time tag.
         /// </summary>
         /// <param name="samples">Samples must be a double array the same size as Formats.</param>
         bool Write(byte[] samples);

         /// <summary>
         /// Write one sample for each signal.
         /// Samples beyond the number of signals are discarded with a debug warning.
         /// </summary>
         /// <param name="samples">Samples must be a double array the same size as Formats.</param>
         /// <param name="timeStamp">The time of the samples.</param>
         bool Write(byte[] samples, DateTime timeStamp);

         /// <summary>
         /// Writes N bytes from the first item in array to frame buffer. Maximum byte limit: Int32.MaxValue. 
         /// TimeTag.New is used for the time tag.
         /// </summary>
         /// <param name="samples">The source byte array.</param>
         /// <param name="size">Size in bytes of the source array.</param>
         bool Write(byte[] samples, int size);

         /// <summary>
         /// Writes N bytes to frame buffer from the first item in array to frame buffer. The number of bytes to write are
         /// calculated from <paramref name="offset"></paramref> and <paramref name="size"></paramref>.
         /// Maximum byte limit: Int32.MaxValue.
         /// </summary>
         /// <param name="samples">The source byte array.</param>
         /// <param name="offset">Offset in to the source array where to start.</param>
         /// <param name="size">Size in bytes of the source array.</param>
         /// <returns></returns>
         bool Write(byte[] samples, int offset, int size);

         /// <summary>
         /// Write one sample for each format. 
         /// Samples beyond the number of formats are discarded with a debug warning.
         /// </summary>
         /// <param name="samples">Samples must be a byte array the same size as Formats.</param>
         /// <returns></returns>
         bool Write(double[] samples);

        /// <summary>
        /// Closes the current session.
        /// 
        /// Sets : 
        /// * StopTime of the session
        /// and also
        /// 
        /// * Signal.TotalSampleCount
        /// * Signal.Signaling
        /// </summary>
        void Close();

        /// <summary>
        /// Gets a value telling if the session is ready to write samples.
        /// </summary>
        bool CanWrite { get; }

        /// <summary>
        /// Overrides the CreateSession start time.
        /// </summary>
        void SetStartTime(DateTime startTime);

        /// <summary>
        /// Updates the current session header.
        /// </summary>
        void UpdateSessionHeader();
    }
}
