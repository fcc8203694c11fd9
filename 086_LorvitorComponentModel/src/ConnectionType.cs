namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// The connection type to a device
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Values are explicit and 6 is not used, so new members must not reuse existing numbers.
        /// </summary>
        Lan = 0,
        LanWithPort = 1,
        
		/// <summary>
		/// Bluetooth; Rid-A expansion
		/// For all newer devices that talk BT and not via Rid-A.
		/// </summary>
		Bluetooth = 2,
        
		/// <summary>
		/// Bluetooth; using Rid-A connected through USB
		/// For all old devices with no BT chip inside.
		/// </summary>
		Bluetooth_Via_A1 = 3,
        Serial = 4,
        ADC = 5,
        PinNumber = 7,
        USB_Via_C1 = 8,
        Wireless = 9,
        /// <summary>
        /// Unknown is -1, so it is not the default value; an unset field reads as Lan (0).
        /// </summary>
        Unknown = -1,
        VirtualDevice = 10,
        PublicHub = 11,
        LocalSubnet = 12,
        Discovered = 13,
        Other = 15,
        Network = 16,
        WiFi = Wireless,
        Original = 14
    }
}
