/*
 * Holds the axis range, magnitude and decimal display settings for a signal. The full constructor
 * scales the given axis values down by the magnitude through AxisUtils. LoadLegacy reads values
 * from an XML node without scaling them, and leaves a property unchanged when its element is
 * missing. These are the only two ways the properties are set.
 */
using log4net;
using System;
using System.Xml;

namespace BraneRix.ComponentModel
{
    public class SignalTemplate
    {
        public SignalTemplate() { }

        public SignalTemplate(double axisMin, double axisMax, double axisLow, double axisHigh, Magnitude magnitute,
            bool autoMagnitute, bool autoDecimals, int decimalPlaces, string label, string unit)
        {
            AxisMin = axisMin;
            AxisMax = axisMax;

            // A NaN min or max is kept as it is instead of being scaled. AxisLow and AxisHigh get
            // no such check and are always scaled.
            if( !double.IsNaN( AxisMin ) )
                AxisMin = AxisUtils.ScaleValueDown(AxisMin, magnitute);

            if( ! double.IsNaN( AxisMax ))
                AxisMax = AxisUtils.ScaleValueDown(AxisMax, magnitute);

            AxisLow = AxisUtils.ScaleValueDown(axisLow, magnitute);
            AxisHigh = AxisUtils.ScaleValueDown(axisHigh, magnitute);
            Magnitute = magnitute;
            AutoMagnitute = autoMagnitute;
            Label = label;
            Unit = unit;
            AutoDecimals = autoDecimals;
            DecimalPlaces = decimalPlaces;
        }
        #region Properties

        public Magnitude Magnitute { get; private set; }
        public bool AutoMagnitute { get; private set; }
        public bool AutoDecimals { get; private set; }
        public int DecimalPlaces { get; private set; }
        public double AxisMin { get; private set; }
        public double AxisMax { get; private set; }
        public double AxisLow { get; private set; }
        public double AxisHigh { get; private set; }
        public string Label { get; private set; }
        public string Unit { get; private set; }

        #endregion


        /// <summary>
        /// Unlike the constructor, this applies no magnitude scaling and reads no Unit. A
        /// non-boolean AutoMagnitute text or an unknown Magnitute name throws from
        /// Convert.ToBoolean or Enum.Parse.
        /// </summary>
        public void LoadLegacy(XmlNode node)
        {
            if (node["AxisMin"] != null)
                AxisMin = Utilities.DoubleStringToValue(node["AxisMin"].InnerText);
            if (node["AxisMax"] != null)
                AxisMax = Utilities.DoubleStringToValue(node["AxisMax"].InnerText);
            if (node["AutoMagnitute"] != null)
                AutoMagnitute = Convert.ToBoolean(node["AutoMagnitute"].InnerText);
            if (node["Magnitute"] != null)
                Magnitute = (Magnitude) Enum.Parse(typeof (Magnitude), node["Magnitute"].InnerText);
            if (node["AxisLow"] != null)
                AxisLow = Utilities.DoubleStringToValue(node["AxisLow"].InnerText);
            if (node["AxisHigh"] != null)
                AxisHigh = Utilities.DoubleStringToValue(node["AxisHigh"].InnerText);
            if (node["Label"] != null)
                Label = node["Label"].InnerText;

            // The decimal settings are not read from the node: every legacy load sets automatic
            // decimals with two places.
            AutoDecimals = true;
            DecimalPlaces = 2;
        }
    }
}
