/*
 * Mutable description of one analysis parameter bound to a column and an input number, from which
 * it derives a signal type and a channel ID.
 */
using System;

namespace BraneRix.DataEngine.GarrezoFileFormat
{
    public sealed class ParameterInfo
    {
        private int column;
        private int input;
        private string analysis;
        private string label;
        private string parameter;

        public ParameterInfo()
        {
            analysis = string.Empty;
            label = string.Empty;
            parameter = string.Empty;
        }

        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        public int Input
        {
            get { return input; }
            set { input = value; }
        }

        public string Analysis
        {
            get { return analysis; }
            // Null or empty input is ignored and the previous value is kept, which starts as
            // empty; any other value is stored trimmed, so " HR " becomes "HR".
            set { if (!string.IsNullOrEmpty(value)) analysis = value.Trim(); }
        }

        public string Label
        {
            get { return label; }
            set { if (!string.IsNullOrEmpty(value)) label = value.Trim(); }
        }

        public string Parameter
        {
            get { return parameter; }
            set { if (!string.IsNullOrEmpty(value)) parameter = value.Trim(); }
        }

        public BraneRix.ComponentModel.SignalType Type
        {
            // Recomputed from Label and Parameter on every read rather than stored.
            get { return ComponentModel.SignalType.Parse(Label, Parameter); }
        }

        public string ID
        {
            // For example, Input 3 with Parameter "HR" gives "CH3HR".
            get { return "CH" + Input.ToString() + Parameter; }
        }
    }
}
