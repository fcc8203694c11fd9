using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Indicates a signal that can be written to
    /// </summary>
    public interface IWritableSignal
    {
        /// <summary>
        /// Initializes the signal and checks that it's ready to be used.
        /// </summary>
        /// <returns>true if initialized, false if it was already initialized</returns>
        bool Initialize(); 

        /// <summary>
        /// Sets the root path where all signal files exist. This is needed
        /// to create new sessions which can create new files at random.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets if the records exist for this signal.
        /// </summary>
        bool CanWrite { get; }

        /// <summary>
        /// Indicates if the signal is recordings and the data cannot be read.
        /// </summary>
        bool IsOnlineRecording { get; set; }

        /// <summary>
        /// Stateless property returning number of bytes per signal sample
        /// </summary>
        int BytesPerSample { get; }

        /// <summary>
        /// Stateless property giving info about the signal its self.
        /// 
        /// Is created initernally in the IWritableSignal.Initialize function.
        /// </summary>
        ChannelTemplate Channel { get; }

        /// <summary>
        /// Gets the currently active session.
        /// </summary>
        IWritableSession ActiveSession { get; }

        /// <summary>
        /// Creates a new session, if a session is already active it will be 
        /// closed.
        /// </summary>
        /// <param name="startTime">the start time of the session</param>
        /// <param name="samplingRate">the sampling rate used in this session
        /// (this must be the sampling rate defined for the signal)</param>
        void CreateSession(DateTime startTime, double samplingRate);

        /// <summary>
        /// Creates a new session, if a session is already active it will be 
        /// closed.
        /// </summary>
        /// <param name="startTime">the start time of the session</param>
        void CreateSession(DateTime startTime);

        /// <summary>
        /// Set the maximum preview duration in online recording mode.
        /// </summary>
        /// <remarks>
        /// In preview mode only the indicated amount of data is available from the signal. If the session is longer only the last
        /// available chunk of data is available to the user.
        /// </remarks>
        TimeSpan MaximumPreviewDuration { get; set; }

        /// <summary>
        /// Set to true to set the signal in preview mode.
        /// </summary>
        bool PreviewMode { get; set; }

        /// <summary>
        /// Updates the sampling rate before a session is created to the specified value.
        /// Nothing happens if trying to update to a variable sampling rate with this method.
        /// Not specifying sampling rate in create session will use default sampling rate defined for signal.
        /// </summary>
        void UpdateSamplingRate(double samplingRate);


        /// <summary>
        /// Returns true if what the specified start time and sample count means a new session should be created instead of writing
        /// to the current one.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        bool NeedsNewSession(DateTime startTime, int count);
    }
}
