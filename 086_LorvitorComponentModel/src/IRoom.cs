using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Represents a room containing devices
    /// </summary>
    public interface IRoom
    {
        /// <summary>
        /// Gets or sets the room id.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the room name.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the devices in the room.
        /// </summary>
        List<IRoomDevice> Devices { get; set; }

        /// <summary>
        /// Gets or sets the devices without a parent device.
        /// </summary>
        List<IRoomDevice> OrphanDevices { get; set; }
    }
}
