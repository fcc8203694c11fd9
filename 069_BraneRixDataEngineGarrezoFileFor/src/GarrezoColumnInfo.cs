/*
 * Describes one data column by its column number, group text, channel number, type, label and
 * parameter. Every value is fixed by the constructor except the channel number.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public sealed class GarrezoColumnInfo
    {
        private int columnNumber;
        private int channelNumber;
        private string groups;
        private string type;
        private string label;
        private string parameter;

        public GarrezoColumnInfo(int columnNumber, string group, int channelNumber, string type, string label, string parameter)
        {
            this.columnNumber = columnNumber;
            groups = group;
            this.channelNumber = channelNumber;
            this.type = type;
            this.label = label;
            this.parameter = parameter;
        }

        public int ColumnNumber { get { return columnNumber; } }
        public string Groups { get { return groups; } }
        /// <summary>
        /// ChannelNumber is the only member with a setter, so a column can be moved to another
        /// channel after construction while every other field keeps its constructor value.
        /// </summary>
        public int ChannelNumber { get { return channelNumber; } set { channelNumber = value; } }
        public string Type { get { return type; } }
        public string Label { get { return label; } }
        public string Parameter { get { return parameter; } }
    }
}
