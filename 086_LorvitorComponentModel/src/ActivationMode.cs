/*
 * Enumerates activation modes; Unknown and ActivationUnknown equal NotSet (0) and SerialWireless
 * equals BluetoothMode (4), so each alias is indistinguishable from its target at runtime.
 */
namespace Lorvitor.ComponentModel
{
    public enum ActivationMode
    {
        NotSet = 0,
        SensorMode = 1,
        ProgrammedMode = 2,
        SpotCheckMode = 3,
        BluetoothMode = 4,
        Unknown = NotSet, ActivationUnknown = NotSet,
        EitherWrist = 5,
        SerialWireless = BluetoothMode
    }
}
