using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for writing data to a recording
    /// </summary>
    public interface IRecordingWriter
    {
        /// <summary>
        /// Gets a value indicating if the recording is currently resuming
        /// </summary>
        bool ResumingRecording { get; }

        /// <summary>
        /// Adds a new channel to the recording
        /// </summary>
        /// <param name="channelInfo">The channelInfo.</param>
        /// <param name="isOnline">The new channel is in an online session</param>
        /// <param name="info">Optional sample and hold info</param>
        /// <returns>Id of the created channel</returns>
        int WriteChannelInfo(ChannelTemplate channelInfo, bool isOnline, SampleAndHoldInfo info = null);
        
        /// <summary>
        /// Writes raw data to the channel specified.
        /// </summary>
        void WriteChannelData(int channelId, sbyte[] data);
        
        /// <summary>
        /// Writes raw data to the channel specified.
        /// </summary>
        void WriteChannelData(int channelId, byte[] data);
        
        /// <summary>
        /// Writes raw data to the channel specified.
        /// </summary>
        void WriteChannelData(int channelId, short[] data);
        
        /// <summary>
        /// Writes raw data to the channel specified.
        /// </summary>
        void WriteChannelData(int channelId, ushort[] data);
        
        /// <summary>
        /// Writes raw data to the channel specified.
        /// </summary>
        void WriteChannelData(int channelId, int[] data);
        
        /// <summary>
        /// Writes raw data to the channel specified.
        /// </summary>
        void WriteChannelData(int channelId, uint[] data);
        
        /// <summary>
        /// Writes raw data to the channel specified.
        /// </summary>
        void WriteChannelData(int channelId, double[] data);
        
        /// <summary>
        /// Writes an event to the recording.
        /// </summary>
        /// <param name="marker">The marker.</param>
        void WriteEvent(Marker marker);

        /// <summary>
        /// Gets the channel's current UTC time.
        /// </summary>
        DateTime GetChannelCurrentTime(int channelId);

        /// <summary>
        /// Gets the samplingrate.
        /// </summary>
        double GetSamplingRate(int recordingChannelId);

        /// <summary>
        /// Gets the active sessions end time.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <returns>Time for last sample that was written.</returns>
        DateTime GetActiveSessionEndTime(int channelId);

        /// <summary>
        /// Gets the active sessions start time.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        DateTime GetActiveSessionStartTime(int channelId);

        /// <summary>
        /// Gets the signal for the channel specified.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        ISignal GetSignal(int channelId);

        /// <summary>
        /// Creates and appends a new session.
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="dateTime">The date time of the session if known, if not set to the default value.</param>
        /// <param name="resetClockCalculator">Resets the clock calculator when the time is unknown (applicable when creating a session
        /// after sticking too long with the session time)</param>
        void CreateNewSession(int channelId, DateTime dateTime, bool resetClockCalculator = false);

        /// <summary>
        /// Determines whether a new session is needed
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <returns>True if the channel has had more than 60 seconds without new data. False otherwise</returns>
        bool NeedsNewSession(int channelId);

        /// <summary>
        /// Determines whether a new session is needed
        /// </summary>
        /// <param name="channelId">The channel id.</param>
        /// <param name="dateTime">Timestamp of new session</param>
        /// <param name="tolerance">Time tolerance</param>
        /// <param name="isDeviceTime">True if dateTime specified is taken from the device (and hence might have a diffeerent clock)</param>
        /// <returns>True if the channel has had more than 60 seconds without new data. False otherwise</returns>
        bool NeedsNewSession(int channelId, DateTime dateTime, TimeSpan tolerance, bool isDeviceTime = false);

        /// <summary>
        /// Writes a new data point to the recording, creating a new session if needed. If the provided data is 
        /// more than 60 seconds newer then the previous data a new session will be created.
        /// </summary>
        void WriteSampleAndHoldData(int channelId, double data, DateTime dateTime);
        
        /// <summary>
        /// Writes a new data point to the recording, creating a new session if needed. If the provided data is 
        /// more than 60 seconds newer then the previous data a new session will be created.
        /// </summary>
        void WriteSampleAndHoldData(int channelId, short data, DateTime dateTime);

        /// <summary>
        /// Starts gathering samples for determining actual sampling rate. Is used when off time is used.
        /// </summary>
        void GatherSamplesForSamplingRate();

        /// <summary>
        /// Adds the timestamp.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="channelId">The channel id.</param>
        void AddTimestamp(DateTime timestamp, int channelId);

        /// <summary>
        /// Overload that also records the PC time and the device the clock comes from, so device
        /// and PC clocks can be matched.
        /// </summary>
        void AddTimestamp(DateTime timestamp, DateTime pcTime, int channelId, string clockSourceDeviceId);

        /// <summary>
        /// Adds one clock pairing of device time and PC time for the given clock source.
        /// </summary>
        void AddClockSample(DateTime timestamp, DateTime pcTime, string clockSourceDeviceId);

        /// <summary>
        /// Starts the clock calculation for a source again from resetTime.
        /// </summary>
        void ResetClockCalculator(string clockSourceDeviceId, DateTime resetTime);

        /// <summary>
        ///  Updates the sampling rate of all channels in this device.
        /// </summary>
        void UpdateSamplingrate();

        /// <summary>
        ///  Updates the sampling rate of all Sessions in recording.
        /// </summary>
        void UpdateSamplingRateForAllSessions();
        
        /// <summary>
        /// Gets the sample rate for the signal in the current recording channel.
        /// </summary>
        double GetChannelCurrentSamplingRate(int channelId);

        /// <summary>
        /// Gets the recording directory.
        /// </summary>
        string GetRecordingDirectory();

        /// <summary>
        /// Add information on a new device to the recording
        /// </summary>
        /// <param name="deviceInformation">Device information</param>
        void AddDevice(DeviceInformation deviceInformation);
    }
}
