using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.DataManagement.DeviceSupport;

namespace BraneRix.Devices.SentecDevices
{
    /// <summary>
    /// Registers the network listener under the ID "SentecOnline"; each CreateListener call returns
    /// a new listener and ignores the manager.
    /// </summary>
    public class SendecOnlineDeviceListenerPlugin : DeviceListenerPlugin
    {
        public SendecOnlineDeviceListenerPlugin()
        {
        }
        public override IDeviceListener CreateListener(IRoomAndDeviceManager manager)
        {
            return new SentecDeviceListener();
        }
        public override string ID => "SentecOnline";
        public override string Name => "Sentec Online";
    }

    /// <summary>
    /// Class for use by the Online Sentec Device Driver
    /// </summary>
    public class SentecMonitorInfo
    {
        private Version smbVersion;

        /// <summary>
        /// Gets or sets the SerialNumber.
        /// </summary>
        /// <value>The SerialNumber.</value>
        public string SerialNumber { get; set; } = null;
        /// <summary>
        /// Gets or sets the MPB version.
        /// </summary>
        /// <value>The MPB version.</value>
        public string MPBVersion { get; set; } = null;
        /// <summary>
        /// Gets or sets the SMB version.
        /// </summary>
        /// <value>The SMB version.</value>
        public string SMBVersion { get; set; } = null;
        /// <summary>
        /// Gets or sets the DS version.
        /// </summary>
        /// <value>The DS version.</value>
        public string DSVersion { get; set; } = null;
        /// <summary>
        /// Gets or sets the Barometric Pressure.
        /// </summary>
        /// <value>The Barometric Pressure.</value>
        public string BarometricPressure { get; set; } = null;
        /// <summary>
        /// Gets or sets the CO2 Measure Unit.
        /// </summary>
        /// <value>The CO2 Measure Unit.</value>
        public string CO2MeasureUnit { get; set; } = null;
        /// <summary>
        /// Gets or sets the Spo2 Average.
        /// </summary>
        /// <value>The Spo2 Average.</value>
        public string SpO2Average { get; set; } = null;
        /// <summary>
        /// Gets or sets the IVC Correction Offset.
        /// </summary>
        /// <value>The IVC Correction Offset.</value>
        public string IVCCorrectionOffset { get; set; } = null;

        /// <summary>
        /// Lazily parses SMBVersion on the first call with a non-empty string and caches it, so
        /// later changes to SMBVersion are not re-read. Returns false when the version is empty or
        /// unparsable; the comparison is strictly greater, so an equal major gives false.
        /// </summary>
        public bool SMBMajorVersionGreater(int major)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(this.SMBVersion) && smbVersion == null)
            {
                smbVersion = SentecVersionFromString(this.SMBVersion);
            }
            if (smbVersion != null)
            {
                if (smbVersion.Major > major)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Strips every ASCII letter before parsing, so "V2.1a" becomes "2.1". Any parse failure,
        /// including an empty result or one part only, yields null instead of throwing.
        /// </summary>
        private Version SentecVersionFromString(string s)
        {
            Version version = null;
            try
            {
                System.Text.RegularExpressions.Regex digitRegex = new System.Text.RegularExpressions.Regex(@"[a-zA-Z]");
                version = new Version(digitRegex.Replace(s, string.Empty));
            }
            catch { }
            return version;
        }
    }

    public partial class SentecHeaderInfo
    {

        /// <summary>
        /// Keyed by channel name; the dictionary is created once in the constructor and exposed
        /// without copying, so callers edit the same instance.
        /// </summary>
        private Dictionary<string, ChannelInfo> _channels;
        public string DateTimeFormat { get; set; }
        public bool StatusIsUsed { get; set; }
        public Dictionary<string, ChannelInfo> Channels => _channels;
        public SentecHeaderInfo()
        {
            this._channels = new Dictionary<string, ChannelInfo>();
        }

        /// <summary>
        /// True only when the barometric pressure channel exists and its unit equals the configured
        /// unit; a missing channel gives false rather than an exception.
        /// </summary>
        public bool ConvertTo_mmHG()
        {
            return (this._channels.ContainsKey(Spo2BarometricPressureChannel) && this._channels[Spo2BarometricPressureChannel].Unit == Spo2BarometricPressureUnit);
        }

        public class ChannelInfo
        {
            public string Label { get; set; }
            public string Unit { get; set; }
            public double AlarmLow { get; set; }
            public double AlarmHigh { get; set; }
        }

    }
}
