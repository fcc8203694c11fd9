using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Lorvitor.DataManagement.DeviceSupport
{
    /// <summary>
    /// One EXG input (1 or 2) of a device setup. Written for this build (the class stands in no part) from its callers:
    /// ASDBConfiguration writes the line when RecordEXG is set, gives its signal type, and hands a line headed "EXG1"/"EXG2"
    /// back to SetEXGConfiguration; 127's /configure task sets label, signal type and sampling rate from a Channel node.
    /// The line is "EXG{number}={label};{signal type};{sampling rate}".
    /// </summary>
    [Serializable]
    public class EXGConfiguration
    {
        public EXGConfiguration(int number)
        {
            Number = number;
        }

        public int Number { get; }
        public bool RecordEXG { get; set; }
        public string Label { get; set; } = string.Empty;
        public SignalType SignalType { get; set; }
        public double SamplingRate { get; set; }

        public IEnumerable<string> GetSignalTypes()
        {
            return new[] { SignalType.ToString() };
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "EXG{0}={1};{2};{3}", Number, Label, SignalType, SamplingRate) + Environment.NewLine;
        }

        /// <summary>cmd is the line split on '=' and ';': the header, then label, signal type and sampling rate.</summary>
        public static void SetEXGConfiguration(string[] cmd, EXGConfiguration configuration)
        {
            configuration.RecordEXG = true;
            if (cmd.Length > 1) configuration.Label = cmd[1];
            if (cmd.Length > 2) configuration.SignalType = SignalType.Parse(cmd[2]);
            if (cmd.Length > 3) configuration.SamplingRate = double.Parse(cmd[3], CultureInfo.InvariantCulture);
        }
    }
}
