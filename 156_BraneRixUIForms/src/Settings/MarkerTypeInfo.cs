/*
 * Keeps an editable copy of one marker type: its classification, location, location signal type
 * and group, and properties. It is built either empty for a new type or from an existing
 * IMarkerTypeInfo. Edits stay local until UpdateClass writes them back to an IMarkerClass, which
 * adds, renames, updates or removes the stored type.
 */
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Settings {
    public class MarkerTypeInfo {
        /// <summary>
        /// Null until the type exists in the class; set by the second constructor or by AddType
        /// inside UpdateClass.
        /// </summary>
        private IMarkerTypeInfo baseType;
        private bool deleted;
        /// <summary>
        /// Classification last written to baseType; UpdateClass compares it with
        /// currentClassification to decide whether a rename is needed.
        /// </summary>
        private string baseClassification;
        private string currentClassification;
        private MarkerProperties properties;
        private MarkerClassInfo classInfo;
        private MarkerLocation location;
        private SignalType locType;
        private ISignalGroup locGroup;

        public MarkerTypeInfo(MarkerClassInfo classInfo) {
            this.classInfo = classInfo;
            baseClassification = string.Empty;
            currentClassification = string.Empty;
            location = MarkerLocation.None;
            locType = null;
            locGroup = null;
            // Properties start as a MarkerProperties built from the class's properties, so a new
            // type begins with the class settings.
            properties = new MarkerProperties(classInfo.Properties);
        }

        public MarkerTypeInfo(MarkerClassInfo classInfo, IMarkerTypeInfo type) {
            this.classInfo = classInfo;
            this.baseType = type;
            this.baseClassification = type.Classification;
            this.currentClassification = type.Classification;
            this.location = type.Location;
            this.locType = type.LocationType;
            this.locGroup = type.LocationGroup;

            this.properties = new MarkerProperties(classInfo.Properties);
            // The existing type's own properties are then applied onto that copy.
            type.Properties.ApplyProperties(this.properties);
        }

        public bool Deleted {
            get { return deleted; }
            set { deleted = value; }
        }

        public MarkerClassInfo Class {
            get { return classInfo; }
        }

        public string Classification {
            get { return currentClassification; }
            set { currentClassification = value; }
        }

        public MarkerProperties Properties {
            get { return properties; }
        }

        /// <summary>
        /// With class name "Beat" and classification "N" this gives "Beat:N"; a null or empty
        /// classification gives just "Beat"; with no class, the classification alone is returned.
        /// </summary>
        public string FullType {
            get {
                if (classInfo != null) {
                    if (currentClassification == null ||
                       currentClassification.Length == 0) {
                        return classInfo.Name;
                    }
                    return classInfo.Name + ":" + currentClassification;
                }
                return currentClassification;
            }
        }

        public MarkerLocation Location {
            get { return location; }
            set { location = value; }
        }

        public SignalType LocationType {
            get { return locType; }
            set { locType = value; }
        }

        public ISignalGroup LocationGroup {
            get { return locGroup; }
            set { locGroup = value; }
        }

        /// <summary>
        /// A deleted entry that never got a baseType needs no work. Otherwise the type is added if
        /// new or renamed only when the classification changed. baseClassification is then synced
        /// so a second call does not rename again. Location, group, signal type and properties are
        /// copied on every call.
        /// </summary>
        internal void UpdateClass(IMarkerClass cls) {
            if (deleted) {
                if (baseType != null) {
                    cls.RemoveType(baseType);
                }
            } else {
                if (baseType == null) {
                    baseType = cls.AddType(currentClassification);
                } else if (baseClassification != currentClassification) {
                    baseType.Classification = currentClassification;
                }
                baseClassification = currentClassification;

                baseType.Location = location;
                baseType.LocationGroup = locGroup;
                baseType.LocationType = locType;
                properties.ApplyProperties(baseType.Properties);
            }
        }
    }
}
