using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// The rest of 086's PowerbandDescription that 155's settings call: the standard bands and their
    /// stored XML form. Written for this build after the old API's DataDescription (021), which
    /// stores the same "Powerbands" setting.
    /// </summary>
    public partial class PowerbandDescription
    {
        public string Name { get; set; } = string.Empty;
        public double LowerBounds { get; set; } = 0.5;
        public double UpperBounds { get; set; } = 1.0;

        /// <summary>"Name (low-high unit)", as 151's Signal3DView lists the bands.</summary>
        public string ToString(string unit) => string.Format("{0} ({1}-{2} {3})", Name, LowerBounds, UpperBounds, unit);

        public static PowerbandDescription Delta => new PowerbandDescription { Name = "Delta", LowerBounds = 0.5, UpperBounds = 4.0, ForeColor = Color.Red };
        public static PowerbandDescription Delta1 => new PowerbandDescription { Name = "Delta1", LowerBounds = 0.5, UpperBounds = 2.0, ForeColor = Color.Maroon }; // 021's DataDescription values; 043 names them
        public static PowerbandDescription Delta2 => new PowerbandDescription { Name = "Delta2", LowerBounds = 2.0, UpperBounds = 4.0, ForeColor = Color.LightCoral };
        public static PowerbandDescription Theta => new PowerbandDescription { Name = "Theta", LowerBounds = 4, UpperBounds = 8, ForeColor = Color.Blue };
        public static PowerbandDescription Alpha => new PowerbandDescription { Name = "Alpha", LowerBounds = 8, UpperBounds = 12, ForeColor = Color.Green };
        public static PowerbandDescription Sigma => new PowerbandDescription { Name = "Sigma", LowerBounds = 12, UpperBounds = 16, ForeColor = Color.Purple };
        public static PowerbandDescription Beta => new PowerbandDescription { Name = "Beta", LowerBounds = 16, UpperBounds = 24, ForeColor = Color.Orange };

        public static PowerbandDescription[] StandardBands => new[] { Delta, Theta, Alpha, Sigma, Beta };

        /// <summary>A "Powerbands" element with one "PowerBand" per band; null entries are skipped.</summary>
        /// <summary>As 021's DataDescription.CompareTo (043's editors find a band by it): the name ignoring case, then the bounds within 0.001 Hz.</summary>
        public int CompareTo(PowerbandDescription other)
        {
            int result = string.Compare(other.Name, Name, System.StringComparison.CurrentCultureIgnoreCase);
            if (result != 0) return result;
            double weight = other.LowerBounds - LowerBounds;
            if (weight > 0.001) return -1;
            if (weight < -0.001) return 1;
            weight = other.UpperBounds - UpperBounds;
            if (weight > 0.001) return 1;
            if (weight < -0.001) return -1;
            return 0;
        }

        public static string ToXml(PowerbandDescription[] descriptions)
        {
            var str = new StringWriter();
            using (var writer = new XmlTextWriter(str))
            {
                writer.WriteStartElement("Powerbands");
                foreach (var d in descriptions)
                {
                    if (d == null)
                        continue;
                    writer.WriteStartElement("PowerBand");
                    writer.WriteElementString("Name", d.Name);
                    writer.WriteElementString("LowerBounds", DoubleUtils.DoubleValueToString(d.LowerBounds));
                    writer.WriteElementString("UpperBounds", DoubleUtils.DoubleValueToString(d.UpperBounds));
                    writer.WriteElementString("ForeColor", ColorTranslator.ToHtml(d.ForeColor));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.Flush();
                return str.ToString();
            }
        }

        /// <summary>The bands of the root's PowerBand children; empty, malformed or unreadable text gives the bands read so far.</summary>
        public static PowerbandDescription[] FromXml(string xml)
        {
            var descriptions = new List<PowerbandDescription>();
            if (string.IsNullOrEmpty(xml))
                return descriptions.ToArray();
            try
            {
                var document = new XmlDocument { XmlResolver = null };
                document.LoadXml(xml);
                foreach (XmlNode node in document.DocumentElement.SelectNodes("./PowerBand"))
                {
                    var d = new PowerbandDescription { ForeColor = Color.Black };
                    if (node["Name"] != null) d.Name = node["Name"].InnerText;
                    if (node["LowerBounds"] != null) d.LowerBounds = DoubleUtils.DoubleStringToValue(node["LowerBounds"].InnerText);
                    if (node["UpperBounds"] != null) d.UpperBounds = DoubleUtils.DoubleStringToValue(node["UpperBounds"].InnerText);
                    if (node["ForeColor"] != null) d.ForeColor = ColorTranslator.FromHtml(node["ForeColor"].InnerText);
                    descriptions.Add(d);
                }
            }
            catch { }
            return descriptions.ToArray();
        }
    }
}
