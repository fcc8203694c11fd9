using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a physical device
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// Name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Category (ie amplifiers, video, etc)
        /// </summary>
        DeviceCategory Category { get; }

        /// <summary>
        /// Version
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Device type
        /// </summary>
        string TypeID { get; }

        /// <summary>
        /// Serial number
        /// </summary>
        string Serial { get; }

        /// <summary>
        /// Provider
        /// </summary>
        string Provider { get; }

        /// <summary>
        /// Device's information
        /// </summary>
        IDeviceInfo DeviceInfo { get; }

        /// <summary>
        /// Properties of the device
        /// </summary>
        PropertyBag Properties { get; }

        /// <summary>
        /// Bookmark to the recording template that this device uses or can be used with
        /// </summary>
        RecordingTemplate RecordingTemplate { get; set; }

        /// <summary>
        /// When true, the application doesn't use its own templates with the device, but relies 
        /// on the templates stored in device
        /// </summary>
        bool SupportsOnDeviceRecordingTemplate { get; }

        /// <summary>
        /// This flag tells if the recording template for the device can be replaced by an invalidated one.
        /// </summary>
        bool DynamicTemplate { get; }

        /// <summary>
        /// Identifier for this device within the recording system
        /// </summary>
        int ID { get; }

        /// <summary>
        /// Holds additional files for the Recording
        /// The purpose is to enable the G3 audio device to be dynamically updated
        /// </summary>
        Dictionary<string, object> AdditionalFiles { get; }

        /// <summary>
        /// Loads the device with given properties
        /// NOTE: device plugins will not be updated with these properties
        /// </summary>
        void LoadProperties(PropertyBag properties);
    }
}
