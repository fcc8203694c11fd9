/*
 * Holds a machine fingerprint made of a CPU ID, a hard drive serial and a MAC address list, and
 * moves it to and from XML. ExportTo writes each value as an attribute on its own child element
 * under one container, and LoadFrom queries those same element and attribute names back. LoadFrom
 * returns null if any of the three is missing. Matches compares two fingerprints field by field.
 */
using System;
using System.Linq;
using System.Management;
using System.Xml;

namespace BraneRix.Licensing
{
    public class HardwareInfo
    {
        private readonly string hardDriveSerial;
        private readonly string cpuId;
        private readonly MacAddresses macAddresses;

        internal HardwareInfo(string cpuId, string hardDriveSerial, MacAddresses macAddresses)
        {
            this.macAddresses = macAddresses;
            this.cpuId = cpuId;
            this.hardDriveSerial = hardDriveSerial;
        }

        public static HardwareInfo LoadFrom(XmlNode root)
        {
            // Each nested check returns null as soon as one of the three values is absent, so a
            // partial fingerprint is never built.
            XmlNode displayInformationNode = root.SelectSingleNode(StringDecoder.ResolveString(-1565764464));
            if (displayInformationNode != null)
            {
                // Each query combines an element name with an attribute name, the same pairs
                // ExportTo writes, and .Value then takes the matched node's text.
                XmlNode macAddresses = displayInformationNode.SelectSingleNode(string.Format(StringDecoder.ResolveString(-1565764471), StringDecoder.ResolveString(-1565764360), StringDecoder.ResolveString(-1565764370)));
                if (macAddresses != null)
                {
                    XmlNode cpuId = displayInformationNode.SelectSingleNode(string.Format(StringDecoder.ResolveString(-1565764471), StringDecoder.ResolveString(-1565764384), StringDecoder.ResolveString(-1565764117)));
                    if (cpuId != null)
                    {
                        XmlNode hardDriveSerialNumber = displayInformationNode.SelectSingleNode(string.Format(StringDecoder.ResolveString(-1565764471), StringDecoder.ResolveString(-1565764394), StringDecoder.ResolveString(-1565764409)));
                        if (hardDriveSerialNumber != null)
                        {
                            // The MAC list is rebuilt from its stored string form by
                            // MacAddresses.ParseList.
                            return new HardwareInfo(cpuId.Value, hardDriveSerialNumber.Value, MacAddresses.ParseList(macAddresses.Value));
                        }
                    }
                }
            }
            return null;
        }

        public static HardwareInfo LoadFrom(string xml)
        {
            var document = new XmlDocument();
            // LoadXml throws XmlException on malformed text; a well-formed document without the
            // expected nodes yields null instead.
            document.LoadXml(xml);
            return LoadFrom(document);
        }

        public string ToXml()
        {
            XmlDocument document, localDocument = new XmlDocument { PreserveWhitespace = true };
            document = localDocument;
            // The document itself is passed as parent, so the container element becomes the
            // document's root.
            ExportTo(document, document);

            return LicenseWriter.FormattedXml(document);
        }

        /// <summary>
        /// Exports the information contained in this instance to an XmlDocument.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="parent">The parent.</param>
        public void ExportTo(XmlDocument document, XmlNode parent)
        {
            XmlElement display = document.CreateElement(StringDecoder.ResolveString(-1565764464));
            parent.AppendChild(display);
            XmlElement macs = document.CreateElement(StringDecoder.ResolveString(-1565764360));
            display.AppendChild(macs);
            XmlAttribute macValue = document.CreateAttribute(StringDecoder.ResolveString(-1565764370));
            // The array holds a single element, so no separator is inserted and the value is the
            // ToString output of macAddresses, or empty if it is null.
            macValue.Value = string.Join(StringDecoder.ResolveString(-1565764552), new object[] { macAddresses });
            macs.Attributes.Append(macValue);
            XmlElement cpu = document.CreateElement(StringDecoder.ResolveString(-1565764384));
            display.AppendChild(cpu);
            XmlAttribute cpuIdValue = document.CreateAttribute(StringDecoder.ResolveString(-1565764117));
            cpuIdValue.Value = cpuId;
            cpu.Attributes.Append(cpuIdValue);
            XmlElement hd = document.CreateElement(StringDecoder.ResolveString(-1565764394));
            display.AppendChild(hd);
            XmlAttribute hdValue = document.CreateAttribute(StringDecoder.ResolveString(-1565764409));
            hdValue.Value = hardDriveSerial;
            hd.Attributes.Append(hdValue);            
        }

        public string HardDriveSerial
        {
            get { return hardDriveSerial; }
        }

        public string CpuId
        {
            get { return cpuId; }
        }

        public MacAddresses MacAddresses
        {
            get { return macAddresses; }
        }

        /// <summary>
        /// Checks run MAC addresses, then CPU ID, then drive serial, and stop at the first
        /// mismatch; string.CompareTo is culture-sensitive, and a null cpuId or serial on this
        /// instance throws NullReferenceException.
        /// </summary>
        public bool Matches(HardwareInfo other)
        {
            bool match = macAddresses.Matches(other.macAddresses);
            if (match)
            {
                match = cpuId.CompareTo(other.cpuId) == 0;
                if (match)
                {
                    match = hardDriveSerial.CompareTo(other.hardDriveSerial) == 0;
                }
            }
            return match;
        }
    }
}
