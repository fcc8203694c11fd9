/*
 * Holds a signal's display settings (axis range, magnitude, decimals, label and unit) and fills
 * them either from constructor values or from a legacy XML node. The constructor scales the axis
 * values down by the given magnitude through AxisUtils. LoadLegacy instead stores the parsed
 * values as they are, without scaling.
 */
using System;
using Lorvitor.SystemUtilities;
using System.Xml;

namespace Lorvitor.ApplicationModel
{
	public class SignalTemplate
	{
		public SignalTemplate() { }

		public SignalTemplate(double axisMin, double axisMax, double axisLow, double axisHigh, Magnitude magnitude, bool autoMagnitude, bool autoDecimals, int decimalPlaces, string label, string unit)
		{
            AxisMin = axisMin;
            AxisMax = axisMax;
            // NaN bounds are kept as NaN rather than passed to ScaleValueDown. AxisLow and
            // AxisHigh are scaled with no such check.
            if (!double.IsNaN(AxisMin))
            {
                AxisMin = AxisUtils.ScaleValueDown(AxisMin, magnitude);
            }
            if (!double.IsNaN(AxisMax))
            {
                AxisMax = AxisUtils.ScaleValueDown(AxisMax, magnitude);
            }
			AxisLow = AxisUtils.ScaleValueDown(axisLow, magnitude);
			AxisHigh = AxisUtils.ScaleValueDown(axisHigh, magnitude);
			Magnitude = magnitude;
			AutoMagnitude = autoMagnitude;
			Label = label;
			Unit = unit;

			AutoDecimals = autoDecimals;
			DecimalPlaces = decimalPlaces;
		}

        public Magnitude Magnitude { get; private set; }
        public bool AutoMagnitude { get; private set; }
        public bool AutoDecimals { get; private set; }
        public int DecimalPlaces { get; private set; }
        public double AxisMin { get; private set; }
        public double AxisMax { get; private set; }
        public double AxisLow { get; private set; }
        public double AxisHigh { get; private set; }
        public string Label { get; private set; }
        public string Unit { get; private set; }

        /// <summary>
        /// Every element is optional, and a missing one leaves the current property value
        /// unchanged. Unit is never read from the node.
        /// </summary>
        public void LoadLegacy(XmlNode node)
        {
            if (node["AxisMin"] != null)
            {
                AxisMin = DoubleUtils.DoubleStringToValue(node["AxisMin"].InnerText);
            }
            if (node["AxisMax"] != null)
            {
                AxisMax = DoubleUtils.DoubleStringToValue(node["AxisMax"].InnerText);
            }
            if (node["AutoMagnitute"] != null)
            {
                AutoMagnitude = Convert.ToBoolean(node["AutoMagnitute"].InnerText);
            }
            if (node["Magnitute"] != null)
            {
                // Enum.Parse throws when the text names no Magnitude member.
                Magnitude = (Magnitude) Enum.Parse(typeof(Magnitude), node["Magnitute"].InnerText);
            }
            if (node["AxisLow"] != null)
            {
                AxisLow = DoubleUtils.DoubleStringToValue(node["AxisLow"].InnerText);
            }
            if (node["AxisHigh"] != null)
            {
                AxisHigh = DoubleUtils.DoubleStringToValue(node["AxisHigh"].InnerText);
            }
            if (node["Label"] != null)
            {
                Label = node["Label"].InnerText;
            }

            // Decimals are not taken from the node; every call resets them to automatic with 2
            // places, overwriting any earlier values.
            AutoDecimals = true;
            DecimalPlaces = 2;
        }
	}
}
