using System;
using System.Xml;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.Network
{
    /// <summary>
    /// This representes a UPnPDescription Response
    /// </summary>
    // Also the newer base's IUPnPDescription, which the camera listeners take (the newer parser reads its element
    // names through hidden strings); PresentationUrl and IPAddress are the two members only the newer one has.
    public class UPnPDescription : IUPnPDescription, Lorvitor.ComponentModel.IUPnPDescription
    {
        #region Variables

        private Version _specVersion;
        private string _deviceType;
        private string _deviceFriendlyName;
        private string _deviceManufacturer;
        private string _deviceManufacturerURL;
        private string _deviceModelDescription;
        private string _deviceModelName;
        private string _deviceModelNumber;
        private string _deviceModelURL;
        private string _deviceSerialNumber;
        private string _deviceUDN;
        private string _deviceUPC;

        #endregion

        #region Constructor

        private UPnPDescription()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// DescriptiON Specification Version
        /// </summary>
        public Version SpecVersion
        {
            get { return _specVersion; }
            set { _specVersion = value; }
        }

        /// <summary>
        /// DescriptiON DeviceType
        /// </summary>
        public string DeviceType
        {
            get { return _deviceType; }
            set { _deviceType = value; }
        }

        /// <summary>
        /// DescriptiON DeviceFriendlyName
        /// </summary>
        public string DeviceFriendlyName
        {
            get { return _deviceFriendlyName; }
            set { _deviceFriendlyName = value; }
        }

        /// <summary>
        /// DescriptiON DeviceManufacturer
        /// </summary>
        public string DeviceManufacturer
        {
            get { return _deviceManufacturer; }
            set { _deviceManufacturer = value; }
        }

        /// <summary>
        /// DescriptiON DeviceManufacturerURL
        /// </summary>
        public string DeviceManufacturerURL
        {
            get { return _deviceManufacturerURL; }
            set { _deviceManufacturerURL = value; }
        }

        /// <summary>
        /// DescriptiON DeviceModelDescription
        /// </summary>
        public string DeviceModelDescription
        {
            get { return _deviceModelDescription; }
            set { _deviceModelDescription = value; }
        }

        /// <summary>
        /// DescriptiON DeviceModelName
        /// </summary>
        public string DeviceModelName
        {
            get { return _deviceModelName; }
            set { _deviceModelName = value; }
        }

        /// <summary>
        /// DescriptiON DeviceModelNumber
        /// </summary>
        public string DeviceModelNumber
        {
            get { return _deviceModelNumber; }
            set { _deviceModelNumber = value; }
        }

        /// <summary>
        /// DescriptiON DeviceModelURL
        /// </summary>
        public string DeviceModelURL
        {
            get { return _deviceModelURL; }
            set { _deviceModelURL = value; }
        }
        
        /// <summary>
        /// DescriptiON DeviceSerialNumber
        /// </summary>
        public string DeviceSerialNumber
        {
            get { return _deviceSerialNumber; }
            set { _deviceSerialNumber = value; }
        }

        /// <summary>
        /// DescriptiON DeviceUDN
        /// </summary>
        public string DeviceUDN
        {
            get { return _deviceUDN; }
            set { _deviceUDN = value; }
        }

        /// <summary>
        /// DescriptiON DeviceUPC
        /// </summary>
        public string DeviceUPC
        {
            get { return _deviceUPC; }
            set { _deviceUPC = value; }
        }

        #endregion

        #region Methods

        public Uri PresentationUrl { get; set; }

        public System.Net.IPAddress IPAddress { get; set; }

        /// <summary>Parses a raw UPnPDescription response string.</summary>
        /// <param name="description">The raw Response received from the device.</param>
        /// <returns>IUPnPDescription Instance</returns>
        public static IUPnPDescription Parse(string description)
        {
            // Disabling the resolver keeps LoadXml from fetching external DTDs or entities named
            // in device-supplied XML. Malformed XML still throws.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(description);

            // Only a document with both specVersion and device under its root is accepted;
            // otherwise the result is null.
            if (xmlDoc.DocumentElement["specVersion"] == null || xmlDoc.DocumentElement["device"] == null)
                return null;

            UPnPDescription desc = new UPnPDescription();
            
            if (xmlDoc.DocumentElement["specVersion"] != null)
            {
                XmlElement specChildElement = xmlDoc.DocumentElement["specVersion"];

                // Builds "major.minor" from the child elements named major and minor, or version
                // where minor is missing. A missing child inserts Names.UnknownString, and
                // Version.Parse throws if the result is not a valid version.
                desc.SpecVersion = Version.Parse(GetStringFromXmlElement(specChildElement, "major", Names.UnknownString) + "." + GetStringFromXmlElement(specChildElement, "minor", GetStringFromXmlElement(specChildElement, "version", Names.UnknownString)));
            }
            
            if (xmlDoc.DocumentElement["device"] != null)
            {
                XmlElement deviceChildElement = xmlDoc.DocumentElement["device"];

                // A missing device child element leaves that property as an empty string rather
                // than null.
                desc.DeviceType = GetStringFromXmlElement(deviceChildElement, "deviceType", string.Empty);
                desc.DeviceFriendlyName = GetStringFromXmlElement(deviceChildElement, "friendlyName", string.Empty);
                desc.DeviceManufacturer = GetStringFromXmlElement(deviceChildElement, "manufacturer", string.Empty);
                desc.DeviceManufacturerURL = GetStringFromXmlElement(deviceChildElement, "manufacturerURL", string.Empty);
                desc.DeviceModelDescription = GetStringFromXmlElement(deviceChildElement, "modelDescription", string.Empty);
                desc.DeviceModelName = GetStringFromXmlElement(deviceChildElement, "modelName", string.Empty);
                desc.DeviceModelNumber = GetStringFromXmlElement(deviceChildElement, "modelNumber", string.Empty);
                desc.DeviceModelURL = GetStringFromXmlElement(deviceChildElement, "modelURL", string.Empty);
                desc.DeviceSerialNumber = GetStringFromXmlElement(deviceChildElement, "serialNumber", string.Empty);
                desc.DeviceUDN = NetworkUtilities.ParseUUID(GetStringFromXmlElement(deviceChildElement, "UDN", string.Empty));
                desc.DeviceUPC = GetStringFromXmlElement(deviceChildElement, "UPC", string.Empty);                
            }
            return desc;
        }

        /// <summary>Gets the inner text from an xml element using the child element name, returns a default value if it fails</summary>
        /// <param name="root">The xml element that contains the elment to get</param>
        /// <param name="childElementName">The name of the child element</param>
        /// <param name="defaultValue">A default string to return if the parsing fails</param>
        /// <returns>Returns the inner text of the given xml element or a default value</returns>
        private static string GetStringFromXmlElement(XmlElement root, string childElementName, string defaultValue)
        {
            // root[name] finds only the first direct child element with that exact name, and the
            // lookup is case-sensitive.
            if(root == null || root[childElementName] == null)
            {
                return defaultValue;
            }
            return root[childElementName].InnerText;
        }
        #endregion
    }
}
