/*
 * Defines a band's name and frequency bounds, the fixed standard bands, an ordering of bands and
 * the XML round trip of band arrays. ToXml writes each band's name, bounds and color as child
 * elements; FromXml reads through DataDescription's reader and copies the same four values into
 * new bands, so name, bounds and color survive the round trip.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using Lorvitor.SystemUtilities;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// The standard bands and their stored XML form (the "Powerbands" setting, as DataDescription stores it).
    /// </summary>
    public partial class PowerbandDescription
    {
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// A band made without initializers spans 0.5 to 1.0 with an empty name.
        /// </summary>
        public double LowerBounds { get; set; } = 0.5;
        public double UpperBounds { get; set; } = 1.0;

        /// <summary>"Name (low-high unit)".</summary>
        public string ToString(string unit) => string.Format("{0} ({1}-{2} {3})", Name, LowerBounds, UpperBounds, unit);

        /// <summary>
        /// Each getter builds a new object, so a caller that changes a returned band leaves later
        /// reads of Delta and the others untouched.
        /// </summary>
        public static PowerbandDescription Delta => new PowerbandDescription { Name = "Delta", LowerBounds = 0.5, UpperBounds = 4.0, ForeColor = Color.Red };
        public static PowerbandDescription Delta1 => new PowerbandDescription { Name = "Delta1", LowerBounds = 0.5, UpperBounds = 2.0, ForeColor = Color.Maroon };
        public static PowerbandDescription Delta2 => new PowerbandDescription { Name = "Delta2", LowerBounds = 2.0, UpperBounds = 4.0, ForeColor = Color.LightCoral };
        public static PowerbandDescription Theta => new PowerbandDescription { Name = "Theta", LowerBounds = 4, UpperBounds = 8, ForeColor = Color.Blue };
        public static PowerbandDescription Alpha => new PowerbandDescription { Name = "Alpha", LowerBounds = 8, UpperBounds = 12, ForeColor = Color.Green };
        public static PowerbandDescription Sigma => new PowerbandDescription { Name = "Sigma", LowerBounds = 12, UpperBounds = 16, ForeColor = Color.Purple };
        public static PowerbandDescription Beta => new PowerbandDescription { Name = "Beta", LowerBounds = 16, UpperBounds = 24, ForeColor = Color.Orange };

        /// <summary>
        /// Delta1 and Delta2 split Delta and are left out; the five here cover 0.5 to 24 without
        /// gaps.
        /// </summary>
        public static PowerbandDescription[] StandardBands => new[] { Delta, Theta, Alpha, Sigma, Beta };

        /// <summary>The name ignoring case, then the bounds within 0.001 Hz.</summary>
        public int CompareTo(PowerbandDescription other)
        {
            // Names are compared other-first, so under this ordering Beta sorts before Alpha; a
            // null other throws NullReferenceException.
            int result = string.Compare(other.Name, Name, System.StringComparison.CurrentCultureIgnoreCase);
            if (result != 0) return result;
            // Lower bounds ascend, and differences up to 0.001 count as equal: 4.0 against 4.0005
            // gives a weight of 0.0005 and falls through, while 4.0 against 8.0 gives 4.0 and
            // returns -1.
            double weight = other.LowerBounds - LowerBounds;
            if (weight > 0.001) return -1;
            if (weight < -0.001) return 1;
            // Upper bounds then order the other way: this at 12 against other at 16 gives 4 and
            // returns 1, so the wider band comes first.
            weight = other.UpperBounds - UpperBounds;
            if (weight > 0.001) return 1;
            if (weight < -0.001) return -1;
            return 0;
        }

        /// <summary>A "Powerbands" element with one "PowerBand" per band; null entries are skipped.</summary>
        public static string ToXml(PowerbandDescription[] descriptions)
        {
            var str = new StringWriter();
            // WriteStartDocument is never called, so the string starts at the Powerbands element
            // with no XML declaration.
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
                // Flushes before reading the StringWriter so all buffered output is in the
                // returned string.
                writer.Flush();
                return str.ToString();
            }
        }

        /// <summary>The bands of the root's PowerBand children, read as DataDescription reads them.</summary>
        public static PowerbandDescription[] FromXml(string xml)
        {
            // Only Name, both bounds and ForeColor are taken from each entry DataDescription
            // reads.
            return BraneRix.ComponentModel.DataDescription.FromXml(xml).Select(d => new PowerbandDescription { Name = d.Name, LowerBounds = d.LowerBounds, UpperBounds = d.UpperBounds, ForeColor = d.ForeColor }).ToArray();
        }
    }
}
