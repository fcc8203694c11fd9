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
        Wireless = 9, // 020's device delays name it (Wi-Fi devices); a new number
        /// <summary>
        /// Unknown is -1, so it is not the default value; an unset field reads as Lan (0).
        /// </summary>
        Unknown = -1,
        VirtualDevice = 10, // 020's serial-decoding virtual devices; a new number
        PublicHub = 11, // 090's RoomAndDeviceManager labels a device reached through the public hub; a new number
        LocalSubnet = 12, // 090: a device found on the local subnet; a new number
        Discovered = 13, // 090: a device found by a scan; a new number
        Other = 15, // 098's device listener: an A1 found by UPnP; a new number
        Network = 16, // 157's generic video listener: an IP camera found by UPnP; a new number
        WiFi = Wireless, // 096's R40 amplifier (its Wi-Fi link)
        Original = 14 // 055's RoomCreator: a device on its own connection to the PC (a room's tree root: C1 access point, A1 online); a new number
    }
}
