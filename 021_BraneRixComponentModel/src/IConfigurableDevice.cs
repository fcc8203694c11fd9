#region


#endregion

namespace BraneRix.ComponentModel {
    /// <summary>
    ///	Defines interface for configurable devices.
    /// </summary>
    public interface IConfigurableDevice {

        /// <summary>
        /// Opens configuration for the device within the given workspace.
        /// </summary>
        void Configure( IWorkspace workspace );
        }

    }
