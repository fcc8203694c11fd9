#region Namespaces

using System;
using System.Windows.Forms;


#endregion

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Interface providing methods for locating, reading and supplying device resources
    /// </summary>
    public interface IDeviceServiceRecord
    {
        /// <summary>
        /// A single service action logged for a device, identified by its serial.
        /// </summary>
        string Serial { get; }
        string Name { get; }
        PropertyBag Properties { get; }
        DateTime Date { get; }
        string Action { get; }
    }
}
