#region

using Lorvitor.CommonStrings;

#endregion

namespace BraneRix.Devices.ResMedDevices
{
    /// <summary>
    /// ResMed constants
    /// </summary>
    internal static class ResMedConstants
    {
        /// <summary>
        /// Flow Generator Type (ResMed)
        /// </summary>
        internal const string FlowGeneratorType = "Flow Generator Type";

        /// <summary>
        /// Product Code (ResMed)
        /// </summary>
        internal const string ProductCode = "Product Code";

        /// <summary>
        /// Product Name (ResMed)
        /// </summary>
        internal const string ProductName = "Product Name";

        /// <summary>
        /// Software Id (ResMed)
        /// </summary>
        internal const string SoftwareId = "SoftwareId";

        /// <summary>
        /// Serial Number (ResMed)
        /// </summary>
        internal const string SerialNumber = "Serial Number";

        /// <summary>
        /// Operating Mode (ResMed)
        /// </summary>
        internal const string OperatingMode = "Operating Mode";

        /// <summary>
        /// Running Mode (ResMed)
        /// </summary>
        internal const string RunningMode = "Running Mode";

        /// <summary>
        /// Mask Type (ResMed)
        /// </summary>
        internal const string MaskType = "Mask Type";

        /// <summary>
        /// Fast Sampling Rate of 25 Hz
        /// </summary>
        internal const double FastSamplingRate = 25.0;

        /// <summary>
        /// Fast minimum interval of 5 seconds
        /// </summary>
        internal const double FastMinimumInterval = 5.0;

        /// <summary>
        /// slow minimum interval of 5 seconds
        /// </summary>
        internal const double SlowMinimumInterval = 5.0;

        /// <summary>
        /// Breath sampling rate of 5 Hz
        /// </summary>
        internal const double BreathSamplingRate = 5.0;

        /// <summary>
        /// Breath minimum interval of 20 seconds
        /// </summary>
        internal const double BreathMinimumInterval = 20.0;

        /// <summary>
        /// Breath append interval of 1 second
        /// </summary>
        internal const double BreathApendInterval = 1.0;

        /// <summary>
        /// Seconds in a minute
        /// </summary>
        internal const int SECONDS_IN_MINUTE = 60;

        /// <summary>
        /// Channel info constants
        /// </summary>
        internal static class Channel
        {
            /// <summary>
            /// Flow (L)
            /// </summary>
            internal const string Flow = "Flow";

            /// <summary>
            /// Leak (L/s)
            /// </summary>
            internal const string Leak = "Leak";

            /// <summary>
            /// Mask Pressure (cmH2O)
            /// </summary>
            internal const string MaskPressure = "MaskPressure";

            /// <summary>
            /// Snore (arbitrary 0-1 amplitude)
            /// </summary>
            internal const string Snore = "Snore";

            /// <summary>
            /// Flow limitation metric
            /// </summary>
            internal const string FlowLimitation = "FlowLimitation";

            /// <summary>
            /// Flattening metric
            /// </summary>
            internal const string Flattening = "Flattening";

            /// <summary>
            /// Tidal volume (L)
            /// </summary>
            internal const string TidalVolume = "TidalVolume";

            /// <summary>
            /// Minute ventilation (L/s)
            /// </summary>
            internal const string MinuteVentilation = "MinuteVentilation";

            /// <summary>
            /// Pressure (Manual Mode) (cmH2O)
            /// </summary>
            internal const string PManual = "PManual";

            /// <summary>
            /// Pressure (Snore Mode) (cmH2O)
            /// </summary>
            internal const string PSnore = "PSnore";

            /// <summary>
            /// Pressure (Flattening Mode) (cmH2O)
            /// </summary>
            internal const string PFlattening = "PFlattening";

            /// <summary>
            /// Set pressure (cmH2O)
            /// </summary>
            internal const string SetPressure = "SetPressure";

            /// <summary>
            /// Respiratory rate (br/min)
            /// </summary>
            internal const string RespiratoryRate = "RespiratoryRate";

            /// <summary>
            /// Max pressure (cmH2O)
            /// </summary>
            internal const string MaxPressure = "MaxPressure";

            /// <summary>
            /// Min pressure (cmH2O)
            /// </summary>
            internal const string MinPressure = "MinPressure";

            /// <summary>
            /// Auto pressure (cmH2O)
            /// </summary>
            internal const string AutoPressure = "AutoPressure";
        }

        /// <summary>
        /// Data packet constants
        /// </summary>
        internal static class DataPacket
        {
            /// <summary>
            /// Minimum required bytes for breath data packet.  Does not include size of time stamp.
            /// </summary>
            internal const int BreathMinimumSize = 29; // 4 * 6 + 5

            /// <summary>
            /// Minimum required bytes for fast data packet.  Does not include size of time stamp.
            /// </summary>
            internal const int FastMinimumSize = 18; // 2 * 6 + 6

            /// <summary>
            /// Minimum required bytes for event data packet. Does not include size of time stamp and max size of EventCode.
            /// </summary>
            internal const int EventMinimumSize = 24; // 2 * 10 + DeviceDefinitions.CHOICE_FIXED_LENGTH.
        }

        /// <summary>
        /// Sensor gains
        /// </summary>
        internal static class Gain
        {
            /// <summary>
            /// Flow gain
            /// </summary>
            internal const double Flow = 0.01;

            /// <summary>
            /// Leak gain
            /// </summary>
            internal const double Leak = 0.02;

            /// <summary>
            /// Pressure gain
            /// </summary>
            internal const double Pressure = 0.2;

            /// <summary>
            /// Snore gain (arbitrary amplitude)
            /// </summary>
            internal const double Snore = 0.08;

            /// <summary>
            /// Flow limitation gain (arbitrary flow)
            /// </summary>
            internal const double Flattening = 0.002;

            /// <summary>
            /// Tidal volume gain
            /// </summary>
            internal const double TidalVolume = 0.05;
        }

        /// <summary>
        /// Property names
        /// </summary>
        internal static class Property
        {
            /// <summary>
            /// SetPressure property
            /// </summary>
            internal const string SetPressure = "SetPressure";

            /// <summary>
            /// PressureApnea property
            /// </summary>
            internal const string PApnea = "PApnea";
        }

        /// <summary>
        /// Units
        /// </summary>
        internal static class Units
        {
            /// <summary>
            /// Liters
            /// </summary>
            internal const string Liters = "L";

            /// <summary>
            /// Lites per minute, i.e. - L/m
            /// </summary>
            internal const string LitersPerMinute = "L/m";

            /// <summary>
            /// Lites per second, i.e. - L/s
            /// </summary>
            internal const string LitersPerSecond = "L/s";

            /// <summary>
            /// Respirations per minute, i.e. - rpm
            /// </summary>
            internal const string RespirationsPerMinute = "rpm";

            /// <summary>
            /// Centimeters H2O, i.e. - cmH2O
            /// </summary>
            internal const string CentimetersH2O = "cmH2O";

            /// <summary>
            /// No unit
            /// </summary>
            internal const string None = "";
        }
    }
}
