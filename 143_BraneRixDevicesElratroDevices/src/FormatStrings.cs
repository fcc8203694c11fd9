namespace BraneRix.Devices.ElratroDevices
{
    /// <summary>
    /// Written from its caller (Elratro3150OximeterBLEDevice): the names of the BLE
    /// oximeter's two data formats, which it picks its decoders by. Chosen: each is its own name.
    /// </summary>
    internal static class FormatStrings
    {
        internal const string ELRATRO3150BLESPO2PULSERATE = "ELRATRO3150BLESPO2PULSERATE";
        internal const string ELRATRO3150BLEPLETH = "ELRATRO3150BLEPLETH";
    }
}
