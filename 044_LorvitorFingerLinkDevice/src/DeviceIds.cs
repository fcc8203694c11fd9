namespace Lorvitor.FingerLinkDevice
{
    /// <summary>
    /// The FingerLink's device type ID (plugin ID and TypeID of its devices and channel templates).
    /// </summary>
    public static class DeviceIds
    {
        public const string LorvitorFingerLinkID = "LorvitorFingerLink";
    }

    /// <summary>
    /// The data formats of the packages the dock relays from the FingerLink (SerializedPackage.DataFormat);
    /// lower case, as CreateBLEDecoder matches them after ToLower.
    /// </summary>
    public static class PackageTypes
    {
        public const string PulseSpO2DataPackageDataFormat = "fingerlinkpulsespo2";
        public const string PlethDataPackageDataFormat = "fingerlinkpleth";
    }

    /// <summary>
    /// The property names of a device event marker.
    /// </summary>
    public static class DeviceMarkerProperties
    {
        public const string DeviceEventType = "DeviceEventType";
        public const string Description = "Description";
        public const string DeviceName = "DeviceName";
        public const string DeviceType = "DeviceType";
        public const string DeviceSerial = "DeviceSerial";
    }
}
