/*
 * Describes one input signal that a component expects. It covers the signal's identity (Name,
 * Label, Description), how it is matched (Type, Group, manual selection, sampling-rate filter),
 * whether it is required or used, and the Signal assigned to it. Copy takes settings from another
 * description and includes the identity fields only when asked. The IPersistsXML members write and
 * read the settings as child elements whose names come from the Schema constants, and Signal is
 * not persisted.
 */
using System;
using System.Xml;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
    public class InputSourceDescription : IPersistsXML
    {
        public InputSourceDescription()
            : this(string.Empty, null, null)
        {
        }

        public InputSourceDescription(string name, string label, string description)
        {
            // The defaults are: used and required, no type or group, NaN sampling rates (which
            // Save leaves out), a MaxEpochDuration of 30 and InvalidData constraints.
            UseInput = true;

            RequiredInput = true;
            Group = string.Empty;
            Type = string.Empty;
            Name = name;
            Label = label;
            Description = description;
            ManualInputSelection = false;
            EnableSamplingRateFilter = false;
            LowSamplingRate = double.NaN;
            HighSamplingRate = double.NaN;
            MaxEpochDuration = 30.0d;
            Constraints = SessionConstraints.InvalidData;
        }

        public InputSourceDescription(string name, string label, string description, string type, string group, bool requiredInput)
            : this(name, label, description)
        {
            Type = type;
            Group = group;
            RequiredInput = requiredInput;
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();

            builder.Append(Label);
            builder.Append(" (");
            builder.Append(Name);
            builder.Append("), ");

            // The output has two lines: the label, name and required status, then the selection
            // mode and the matching criterion.
            if (RequiredInput)
            {
                builder.Append("this is a required input signal");
            }
            else
            {
                builder.Append("this is not a required input signal");
            }

            builder.AppendLine();

            if (ManualInputSelection)
            {
                builder.Append("Manual input selection, ");
            }
            else
            {
                builder.Append("Automatic input selection, ");
            }

            // Type takes precedence over Group when both are set; with neither, any signal is
            // described.
            if (!string.IsNullOrEmpty(Type))
            {
                builder.Append(string.Format("of signal type {0}", Type));
            }
            else if (!string.IsNullOrEmpty(Group))
            {
                builder.Append(string.Format("of signal group {0}", Group));
            }
            else
            {
                builder.Append("of any signal");
            }

            return builder.ToString();
        }

        public string Name { get; protected set; }

        public string Label { get; set; }

        public string Type { get; set; }

        public string Group { get; set; }

        public bool ManualInputSelection { get; set; }

        public bool EnableSamplingRateFilter { get; set; }

        public double LowSamplingRate { get; set; }

        public double HighSamplingRate { get; set; }

        public double MaxEpochDuration { get; set; }

        public SessionConstraints Constraints { get; set; }

        public bool RequiredInput { get; set; }

        public bool UseInput { get; set; }

        public ISignal Signal { get; set; }

        public string Description { get; set; }

        public void Copy(InputSourceDescription other, bool overwriteStaticInfo)
        {
            // Name, Label, Description, RequiredInput, Constraints and MaxEpochDuration are copied
            // only when overwriteStaticInfo is true. Every other setting, including the Signal
            // reference, is always copied.
            if (overwriteStaticInfo)
            {
                this.Name = other.Name;
                this.Label = other.Label;
                this.Description = other.Description;
                this.RequiredInput = other.RequiredInput;
                this.Constraints = other.Constraints;
                MaxEpochDuration = other.MaxEpochDuration;
            }

            this.Type = other.Type;
            this.Group = other.Group;
            this.ManualInputSelection = other.ManualInputSelection;
            this.EnableSamplingRateFilter = other.EnableSamplingRateFilter;
            this.LowSamplingRate = other.LowSamplingRate;
            this.HighSamplingRate = other.HighSamplingRate;
            this.UseInput = other.UseInput;
            this.Signal = other.Signal;
        }

        void IPersistsXML.Save(XmlWriter writer)
        {
            // Label and MaxEpochDuration are not written here and not read in Load, so after
            // loading they keep the values they already had.
            writer.WriteElementString(Schema.Name, Name);
            writer.WriteElementString(Schema.SignalType, Type);
            writer.WriteElementString(Schema.SignalGroup, Group);
            writer.WriteElementString(Schema.Description, Description);
            writer.WriteElementString(Schema.ManualInputSelection, ManualInputSelection.ToString());
            writer.WriteElementString(Schema.EnableSamplingRateFilter, EnableSamplingRateFilter.ToString());

            // A NaN rate writes no element, so on load the property keeps its current value.
            if (!double.IsNaN(LowSamplingRate))
                writer.WriteElementString(Schema.LowSamplingRate, DoubleUtils.DoubleValueToString(LowSamplingRate));

            if (!double.IsNaN(HighSamplingRate))
                writer.WriteElementString(Schema.HighSamplingRate, DoubleUtils.DoubleValueToString(HighSamplingRate));

            // Constraints is stored as the enum's integer value, and Load casts it back.
            writer.WriteElementString(Schema.SessionConstraints, ((int)Constraints).ToString());
            writer.WriteElementString(Schema.RequiredInput, RequiredInput.ToString());
            writer.WriteElementString(Schema.UseInput, UseInput.ToString());
        }

        void IPersistsXML.Load(XmlNode node)
        {
            // The Name element is required: if it is missing, node[...] is null and this line
            // throws. Each other element is optional, and a missing one leaves the current value
            // unchanged.
            Name = node[Schema.Name].InnerText;

            if (node[Schema.SignalType] != null)
            {
                Type = node[Schema.SignalType].InnerText;
            }

            if (node[Schema.SignalGroup] != null)
            {
                Group = node[Schema.SignalGroup].InnerText;
            }

            if (node[Schema.Description] != null)
            {
                Description = node[Schema.Description].InnerText;
            }

            if (node[Schema.ManualInputSelection] != null)
            {
                // bool.Parse reads the True or False text that bool.ToString writes in Save; any
                // other text throws FormatException.
                ManualInputSelection = bool.Parse(node[Schema.ManualInputSelection].InnerText);
            }

            if (node[Schema.EnableSamplingRateFilter] != null)
            {
                EnableSamplingRateFilter = bool.Parse(node[Schema.EnableSamplingRateFilter].InnerText);
            }

            if (node[Schema.LowSamplingRate] != null)
            {
                LowSamplingRate = DoubleUtils.DoubleStringToValue(node[Schema.LowSamplingRate].InnerText);
            }

            if (node[Schema.HighSamplingRate] != null)
            {
                HighSamplingRate = DoubleUtils.DoubleStringToValue(node[Schema.HighSamplingRate].InnerText);
            }

            if (node[Schema.SessionConstraints] != null)
            {
                Constraints = (SessionConstraints) int.Parse(node[Schema.SessionConstraints].InnerText);
            }

            if (node[Schema.RequiredInput] != null)
            {
                RequiredInput = bool.Parse(node[Schema.RequiredInput].InnerText);
            }

            if (node[Schema.UseInput] != null)
            {
                UseInput = bool.Parse(node[Schema.UseInput].InnerText);
            }
        }

        bool IPersistsXML.IsDirty
        {
            // Reports true unconditionally, whatever has changed.
            get { return true; }
        }

        #region Schema

        /// <summary>
        /// Save and Load share these element names, so renaming one changes the XML format for both
        /// directions.
        /// </summary>
        private static class Schema
        {
            #region Constants

            internal const string Name = "Name";
            internal const string SignalType = "SignalType";
            internal const string SignalGroup = "SignalGroup";
            internal const string Description = "Description";
            internal const string ManualInputSelection = "ManualInputSelection";
            internal const string EnableSamplingRateFilter = "EnableSamplingRateFilter";
            internal const string LowSamplingRate = "LowSamplingRate";
            internal const string HighSamplingRate = "HighSamplingRate";
            internal const string SessionConstraints = "SessionConstraints";
            internal const string RequiredInput = "RequiredInput";
            internal const string UseInput = "UseInput";

            #endregion
        }

        #endregion
    }
}
