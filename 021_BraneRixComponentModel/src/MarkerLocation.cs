using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel {
	/// <summary>
	/// Determines at which location to create a marker.
	/// </summary>
    public enum MarkerLocation {

        /// <summary>
        /// Locates the marker on top of the signals.
        /// </summary>
		GlobalMarker = 1,

        /// <summary>
        /// Locates the marker aligned with the entire signal area.
        /// </summary>
		AnySignal = 2,

		/// <summary>
		/// Locates the marker on a specific signal group.
		/// </summary>
        SpecificGroup = 3,

        /// <summary>
        /// Locates the marker on a specific type.
        /// </summary>
        SpecificType = 4
		}
	}
