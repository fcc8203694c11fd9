using System;
using System.Linq;
using System.Text.RegularExpressions;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// A structure that supports the location of different types of signals.
    /// </summary>
    public class SignalLocation : IFilterDef
    {
        string typeName;
        string groupName;
        public enum LocationType
        {
            Empty,
            Type,
            Group
        }
        public static class Schema
        {
            public const string SignalType = "SignalType";
            public const string SignalGroup = "SignalGroup";
        }


        public SignalLocation()
        {
            
        }

        /// <summary>
        /// Gets or sets the typename.
        /// </summary>
        /// <value>The typename.</value>
        public string TypeName
        {
            get
            {
                return typeName;
            }
            set
            {
                typeName = value;
            }
        }



        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public string GroupName
        {
            get
            {
                return groupName;
            }
            set
            {
                groupName = value;
            }
        }

        /// <summary>
        /// Gets the kind of location this instance describes.
        /// </summary>
        public LocationType Type
        {
            get
            {
                // A type name wins when both names are set; the group is used only when no type
                // name is given.
                if (!string.IsNullOrEmpty(TypeName))
                    return LocationType.Type;
                else if (!string.IsNullOrEmpty(GroupName))
                    return LocationType.Group;
                else
                    return LocationType.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance describes a group.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance describes a group; otherwise, <c>false</c>.
        /// </value>
        public bool DescribesGroup
        {
            get
            {
                return !string.IsNullOrEmpty(GroupName);
            }
        }

        /// <summary>
        /// Create a location from just a type name.
        /// </summary>
        /// <param name="type">The type.</param>
        public static SignalLocation FromType(string type)
        {
            return new SignalLocation() { TypeName = type };
        }

        /// <summary>
        /// Create a location from just a group name.
        /// </summary>
        /// <param name="group">The name of the group.</param>
        public static SignalLocation FromGroup(string group)
        {
            return new SignalLocation() { GroupName = group };
        }

        /// <summary>
        /// Creates a SignalLocation from the string form of a filter definition.
        /// </summary>
        /// <param name="definition">The definition.</param>
        public static SignalLocation FromFilterDefinition(string definition)
        {
            string pattern = String.Format(ab.gx(465150727),
                ab.gx(465157126),
                ab.gx(465157143)
                );
            // A definition that does not match, or names neither a type nor a group, gives null
            // rather than an empty location.
            Match m = Regex.Match(definition, pattern);
            if (!m.Success)
                return null;
            string name = m.Groups[ab.gx(465150833)].Value;
            if (name == ab.gx(465157126))
                return SignalLocation.FromType(m.Groups[ab.gx(465150788)].Value);
            if (name == ab.gx(465157143))
                return SignalLocation.FromGroup(m.Groups[ab.gx(465150788)].Value);
            return null;
        }

        /// <summary>
        /// Returns the filter definition string of this location.
        /// </summary>
        public string AsFilterDefinition()
        {
            // Convert to the filtering syntax.
            if (!string.IsNullOrEmpty(this.TypeName))
                return string.Format(ab.gx(465156636),
                            ab.gx(465157126),
                            TypeName);
            else if (!string.IsNullOrEmpty(GroupName))
                return string.Format(ab.gx(465156636),
                            ab.gx(465157143),
                            GroupName);
            else
                return string.Empty;

        }


    }
}
