using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a root device
    /// </summary>
    public interface IRootDevice
    {
        /// <summary>
        /// Gets all the devices in the tree, including sub devices.
        /// </summary>
        /// <returns>List of online devices</returns>
        List<IOnlineDevice> GetAllOnlineDevices();

        /// <summary>
        /// Gets all devices matching the type
        /// </summary>
        List<T> GetAllDevices<T>();

        /// <summary>
        /// Gets the impedance check device for this device.
        /// </summary>
        /// <returns></returns>
        IImpedanceCheckDevice GetImpedanceCheckDevice();

        /// <summary>
        /// Initializes the specified devices for use.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="recordingTemplates">The recording template.</param>
        /// <param name="recordingId">The recording id</param>
        void Initialize(IRecordingWriter writer, List<RecordingTemplate> recordingTemplates, string recordingId);

        /// <summary>
        /// Starts reading the devices asynchronously.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="recordingTemplates">The recording template.</param>
        /// <param name="recordingId">The recording id.</param>
        void StartAsync(IRecordingWriter writer, List<RecordingTemplate> recordingTemplates, string recordingId);

        /// <summary>
        /// Stops all instances of devices asynchronously.
        /// </summary>
        void StopAsync();
    }
}
