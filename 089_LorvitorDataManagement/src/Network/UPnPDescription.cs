/*
 * Builds a UPnP device description from an XML string. The private constructor means instances
 * exist only through Parse. Parse requires two child elements under the root, one for the spec
 * version and one for the device. It then copies the child values of each into properties through
 * GetValue, which falls back to a default when a child element is absent.
 */
using Lorvitor.ComponentModel;
using SystemUtilities;
using System;
using System.Net;
using System.Xml;

namespace Lorvitor.DataManagement.Network
{
    public class UPnPDescription : IUPnPDescription
    {
        private UPnPDescription()
        {
        }

        public Version SpecVersion { get; set; }
        public string DeviceType { get; set; }
        public string DeviceFriendlyName { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceManufacturerURL { get; set; }
        public string DeviceModelDescription { get; set; }
        public string DeviceModelName { get; set; }
        public string DeviceModelNumber { get; set; }
        public string DeviceModelURL { get; set; }
        public string DeviceSerialNumber { get; set; }
        public string DeviceUDN { get; set; }
        public string DeviceUPC { get; set; }
        public Uri PresentationUrl { get; set; }
        public IPAddress IPAddress { get; set; }

        public static IUPnPDescription Parse(string description)
        {
            var upnpXml = new XmlDocument();
            // With no resolver, loading the XML does not fetch external DTDs or entities.
            upnpXml.XmlResolver = null;
            upnpXml.LoadXml(description);

            // A description lacking either required section produces null rather than a partly
            // filled object.
            if (upnpXml.DocumentElement[StringLookup.Get(-1875508826)] == null || upnpXml.DocumentElement[StringLookup.Get(-1875508816)] == null)
                return null; // nothing to parse

            var upnp = new UPnPDescription();

            if (upnpXml.DocumentElement[StringLookup.Get(-1875508826)] != null)
            {
                var specVersionElem = upnpXml.DocumentElement[StringLookup.Get(-1875508826)];
                // The version text is the two child values joined by a looked-up separator, with a
                // looked-up default for any missing part. Version.Parse throws if the result is
                // not a valid version.
                upnp.SpecVersion = Version.Parse(GetValue(specVersionElem, StringLookup.Get(-1875508923), StringLookup.Get(-1875502266))
                                                 + StringLookup.Get(-1875501628) + GetValue(specVersionElem, StringLookup.Get(-1875508903), StringLookup.Get(-1875502266)));
            }


            if (upnpXml.DocumentElement[StringLookup.Get(-1875508816)] != null)
            {
                var deviceElem = upnpXml.DocumentElement[StringLookup.Get(-1875508816)];
                upnp.DeviceType = GetValue(deviceElem, StringLookup.Get(-1875508883), string.Empty);
                upnp.DeviceFriendlyName = GetValue(deviceElem, StringLookup.Get(-1875508866), string.Empty);
                upnp.DeviceManufacturer = GetValue(deviceElem, StringLookup.Get(-1875508983), string.Empty);
                upnp.DeviceManufacturerURL = GetValue(deviceElem, StringLookup.Get(-1875508972), string.Empty);
                upnp.DeviceModelDescription = GetValue(deviceElem, StringLookup.Get(-1875508958), string.Empty);
                upnp.DeviceModelName = GetValue(deviceElem, StringLookup.Get(-1875509047), string.Empty);
                upnp.DeviceModelNumber = GetValue(deviceElem, StringLookup.Get(-1875509031), string.Empty);
                upnp.DeviceModelURL = GetValue(deviceElem, StringLookup.Get(-1875509013), string.Empty);
                upnp.DeviceSerialNumber = GetValue(deviceElem, StringLookup.Get(-1875508998), string.Empty);
                // The raw UDN text goes through ParseUUID, which returns it unchanged when its
                // markers are absent.
                upnp.DeviceUDN = NetworkUtilities.ParseUUID(GetValue(deviceElem, StringLookup.Get(-1875509115), string.Empty));
                upnp.DeviceUPC = GetValue(deviceElem, StringLookup.Get(-1875509089), string.Empty);

                var presUrl = GetValue(deviceElem, StringLookup.Get(-1875509103), string.Empty);

                // PresentationUrl stays null unless the value is non-empty and forms an absolute
                // URI.
                if (presUrl.Length > 0 && Uri.TryCreate(presUrl, UriKind.Absolute, out var presUrlUrl))
                {
                    upnp.PresentationUrl = presUrlUrl;
                }
            }

            return upnp;
        }

        /// <summary>
        /// The XmlElement indexer returns the first child element with that name. The default is
        /// used when the element or that child is missing.
        /// </summary>
        private static string GetValue(XmlElement element, string name, string defaultValue)
        {
            return element == null || element[name] == null ? defaultValue : element[name].InnerText;
        }
    }
}
