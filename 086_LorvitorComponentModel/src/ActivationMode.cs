namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Explicit values; NotSet (0) is the default for an uninitialised field.
    /// </summary>
    public enum ActivationMode
    {
        NotSet = 0,
        SensorMode = 1,
        ProgrammedMode = 2,
        SpotCheckMode = 3,
        BluetoothMode = 4,
        Unknown = NotSet, ActivationUnknown = NotSet, // 098's download devices: no oximeter mode read
        EitherWrist = 5, // 098's LorvitorDownloadDevice; a new number
        SerialWireless = BluetoothMode // 061's name: the oximeter sends over its wireless (Bluetooth) link
    }
}
