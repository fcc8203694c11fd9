namespace Lorvitor.RecordingServerCore;

/// <summary>
/// Enum to indicate the current status of the file stream reader.
/// </summary>
public enum StreamReaderStatus
{
    /// <summary>
    /// The stream has not been initiated since the connection was activated.
    /// </summary>
    NotStarted,

    /// <summary>
    /// The stream is been started correctly and is colleting data as expected.
    /// </summary>
    Monitoring,

    /// <summary>
    /// There is an issue with the stream and we are reconnecting.
    /// </summary>
    ReStarting,

    /// <summary>
    /// Due to repeated errors we are no longer trying to connect.
    /// </summary>
    Stopped,
}
