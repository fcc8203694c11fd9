using System;

namespace BraneRix.ComponentModel {

    /// <summary>
    /// Summary description for IMarkerTypeInfo.
    /// </summary>
    public interface IMarkerTypeInfo {

        /// <summary>
        /// Marker type this classification is based on.
        /// </summary>
        MarkerType Type {
            get;
            }

        /// <summary>
        /// Marker classification.
        /// </summary>
        string Classification {
            get;
            set;
            }

        /// <summary>
        /// Marker properties used to display markers.
        /// </summary>
        IMarkerProperties Properties {
            get;
            }

        /// <summary>
        /// Gets or sets the property that sets the creation location of this type of marker.
        /// </summary>
        MarkerLocation Location {
            get;
            set;
            }

        /// <summary>
        /// Gets or sets property that corresponds to marker locations.
        /// Depeding on the MarkLocation type specified, this may refer to the signal type or the signal scoring type.
        /// </summary>
        SignalType LocationType {
            get;
            set;
            }

        /// <summary>
        /// Signal group the marker is created on when Location is SpecificGroup.
        /// </summary>
        ISignalGroup LocationGroup {
            get;
            set;
            }

        /// <summary>
        /// Determines if this marker type can score on a specified type.
        /// </summary>
        /// <param name="type"></param>
        bool CanScoreOn( SignalType type );

        /// <summary>
        /// Hidden from property grids to avoid showing the owning class as an editable property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        IMarkerClass Class {
            get;
            }

        }
    }
