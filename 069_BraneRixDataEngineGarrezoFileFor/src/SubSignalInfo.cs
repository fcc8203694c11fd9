using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    /// <summary>
    /// Represents an encapsulation of a sub-signal.
    /// </summary>
    public class SubSignalInfo
    {
        /// <summary>
        /// Represents the label to display when the signals are splitted, due to the different nature of the signals.
        /// </summary>
        private string label;

        /// <summary>
        /// Represents the channel number a signal originates.
        /// </summary>
        private int channelNumber;

        /// <summary>
        /// Represents the group for the signal.
        /// </summary>
        private string group;

        /// <summary>
        /// Represents the units to use if the signals are splitted.
        /// </summary>
        private string unit;

        /// <summary>
        /// Initializes a new instance of the SubSignalInfo class.
        /// </summary>
        /// <param name="channelNumber">The channel number a physiological data originates from.</param>
        /// <param name="label">The label to display.</param>
        /// <param name="group">The group of the signal.</param>
        /// <param name="unit">The unit of the signal.</param>
        public SubSignalInfo(int channelNumber, string label, string group, string unit)
        {
            this.channelNumber = channelNumber;
            // A null label, group or unit throws here, because all three are trimmed.
            this.label = label.Trim();
            this.group = group.Trim();
            this.unit = unit.Trim();
        }

        /// <summary>
        /// Gets the channel number for the sub signal.
        /// </summary>
        public int ChannelNumber
        {
            get
            {
                return channelNumber;
            }
        }

        /// <summary>
        /// Gets the label to display when the signal is presented.
        /// </summary>
        public string Label
        {
            get { return label; }
        }

        /// <summary>
        /// Gets the group where this signal.
        /// </summary>
        public string Group
        {
            get { return group; }
        }

        /// <summary>
        /// Gets the unit to use when displaying the signal.
        /// </summary>
        public string Unit
        {
            get { return unit; }
        }
    }
}
