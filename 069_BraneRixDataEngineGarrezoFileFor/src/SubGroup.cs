using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// One group from a split recording: its code, its animal, and the signals that belong to it.
    /// </summary>
    public sealed class SubGroup
    {
        /// <summary>
        ///     Represents the set of subsignalinfo to split the file into separate signal files.
        /// </summary>
        private List<SubSignalInfo> subSignalInfoContainer;

        /// <summary>
        ///     Represents the group code for this subgroup.
        /// </summary>
        private string groupCode;

        /// <summary>
        ///     Represents the animal number for this subgroup.
        /// </summary>
        private string animalNumber;

        /// <summary>
        ///     Represents the animal name for this subgroup.
        /// </summary>
        private string animalName;

        /// <summary>
        ///     Represents additional virtual channels to create from this subgroup.
        /// </summary>
        private PropertyBag properties;

        /// <summary>
        ///     Initializes a new instance of the SubGroup class.
        /// </summary>
        public SubGroup(string group, string animalNumber)
        {
            // A null group throws here; a null animal number becomes an empty string.
            SetGroup(group.Trim());
            SetAnimalNumber(string.IsNullOrEmpty(animalNumber) ? string.Empty : animalNumber.Trim());
            subSignalInfoContainer = new List<SubSignalInfo>();
            SetProperties(new PropertyBag());
        }

        /// <summary>
        ///     Gets the requested group.
        /// </summary>
        public string Group
        {
            get { return groupCode; }
        }

        /// <summary>
        ///     Sets up the requested group.
        /// </summary>
        private void SetGroup(string group)
        {
            this.groupCode = group;
        }

        /// <summary>
        ///     Gets the requested animal number.
        /// </summary>
        public string AnimalNumber
        {
            get { return animalNumber; }
        }

        /// <summary>
        ///     Sets up the requested animal number.
        /// </summary>
        private void SetAnimalNumber(string animalNumber)
        {
            this.animalNumber = animalNumber;
        }

        /// <summary>
        ///     Gets the animal name.
        /// </summary>
        public string AnimalName
        {
            get { return animalName; }
            set { this.animalName = value; }
        }

        /// <summary>
        ///     Gets the additional properties.
        /// </summary>
        public PropertyBag Properties
        {
            get { return properties; }
        }

        /// <summary>
        ///     Sets up additional properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        private void SetProperties(PropertyBag properties)
        {
            this.properties = properties;
        }

        /// <summary>
        ///     Gets the array of SubSignalInfo.
        /// </summary>
        public SubSignalInfo[] SignalInfos
        {
            // Each read returns a new array copy, in the order items were added.
            get { return subSignalInfoContainer.ToArray(); }
        }

        /// <summary>
        ///     Adds a SubSignalInfo item.
        /// </summary>
        public void Add(SubSignalInfo info)
        {
            subSignalInfoContainer.Add(info);
        }
    }
}
