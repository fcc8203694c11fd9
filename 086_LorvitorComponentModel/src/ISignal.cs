using System;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a signal interface.
    /// </summary>
    public interface ISignal
    {
        /// <summary>
        /// Event that is raised when the signal goes online or offline.
        /// </summary>
        event EventHandler OnlineStatusChanged;

        /// <summary>
        /// Event that is raised when the signal goes LOCKED out mode.
        /// </summary>
        event EventHandler SignalLockedChanged;

        /// <summary>
        /// Channel template that describes this signal.
        /// </summary>
        IChannelTemplate Info { get; }

        /// <summary>
        /// Number of samples.
        /// </summary>
        long NumberOfSamples { get; }

        /// <summary>
        /// Event that is raised when a new session is created in the signal.
        /// </summary>
        /// <remarks>Subscribe to this event to be notified when sessions are created.</remarks>
        event SessionEventHandler SessionCreated;

        /// <summary>
        /// Event that is raised when a session is removed from the signal.
        /// </summary>
        /// <remarks>Subscribe to this event to be notified when sessions are removed.</remarks>
        event SessionEventHandler SessionRemoved;

        /// <summary>
        /// Event that is raised when a channel sampling rate has been modified.
        /// </summary>
        event SamplingRateChangeHandler SamplingRateChanged;

        /// <summary>
        /// High level accessor to sessions.
        /// </summary>
        ISessions Sessions {
            // All sessions of the signal. A signal can have gaps between sessions.
            get;
        }

        /// <summary>
        /// Gets the date the first sample was recorded.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the data the last sample was recorded.
        /// </summary>
        DateTime StopTime { get; }

        /// <summary>
        /// Gets or sets the offset time (in seconds) for which this signal displays.
        /// </summary>
        TimeSpan TimeOffset { get; set; }

        /// <summary>
        /// Indicates LOCKED out situation for a channel i.e. no communication.
        /// </summary>
        bool Locked { get; set; }

        /// <summary>
        /// Indicates if the signal has OnlineSessions where all new data should
        /// be appended. 
        /// </summary>
        bool IsOnline { get; set; }

        /// <summary>
        /// Indicates if the signal contins invalid samples (C3/0 etc).
        /// </summary>
        bool HasInvalidSamples { get; }

        /// <summary>
        /// Gets the "Version" of the signal, must be updated when the signal is re-calibrated.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Declared so implementations provide their own text form.
        /// </summary>
        string ToString();
    }

    /// <summary>
    /// Applies or removes a calibration: function, unit and physical range.
    /// </summary>
    public interface ISignalCalibrationProvider
    {
        /// <summary>
        /// Returns whether the calibration was applied.
        /// </summary>
        bool SetCalibration(string function, string newUnit, double newPhysicalMaximum, double newPhysicalMinimum);
        void RemoveCalibration();
    }

    /// <summary>
    /// Represents an object that provides signals
    /// </summary>
    public interface ISignalsProvider
    {
        /// <summary>
        /// Hands a signal set to the provider; returns whether it was accepted.
        /// </summary>
        bool SetSignals(ISignals signals);
    }
}
