/*
 * Holds the recording settings for one side's device and turns them into channel description lines
 * and back. ToString writes one line per enabled channel, using a side-specific name prefix and
 * signal type, a fixed sample rate, and the Bluetooth serial and ID. ApplyConfigLine reads lines
 * already split into fields and sets the flags, serial and ID. The two FormatBluetoothID overloads
 * convert the ID between its 6-byte form and the hex text used in those lines.
 */
using System;
using System.Text;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    [Serializable]
    public class LMConfiguration
    {
        #region Enumerations

        /// <summary>
        /// Any value other than Left gets the right-side prefix and signal type.
        /// </summary>
        public enum LMLocation : int
        {
            Left = 0,
            Right = 1,
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The location is fixed here; the flags and Bluetooth details are set afterwards, through
        /// the properties or ApplyConfigLine.
        /// </summary>
        public LMConfiguration(LMConfiguration.LMLocation location)
        {
            _location = location;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes three lines when RecordGravity is set, one more when RecordEMG is set, and an
        /// empty string when neither is; RecordLM is not used here. Each line is the prefixed
        /// channel name, '=', a label, ';', the side's signal type, ';', the rate (10 for the
        /// gravity channels, 200 for EMG) followed by a table string, the serial, ';' and the hex
        /// ID.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            if (this.RecordGravity)
            {
                builder.Append(GetHeaderString(LorvitorDataChannelNames.LM_RR));
                builder.Append('=');
                builder.Append(StringTable.GetString(-1347863392));
                builder.Append(';');
                builder.Append(GetSignalTypeBeltString(StringTable.GetString(-1347876327)));
                builder.Append(';');
                builder.Append(10);
                builder.Append(StringTable.GetString(-1347863382));
                builder.Append(_bluetoothSerial);
                builder.Append(';');
                builder.Append(FormatBluetoothID(_bluetoothID));
                builder.AppendLine();

                builder.Append(GetHeaderString(LorvitorDataChannelNames.LM_XACCEL));
                builder.Append('=');
                builder.Append(StringTable.GetString(-1347863396));
                builder.Append(';');
                builder.Append(GetSignalTypeBeltString(StringTable.GetString(-1347876106)));
                builder.Append(';');
                builder.Append(10);
                builder.Append(StringTable.GetString(-1347863382));
                builder.Append(_bluetoothSerial);
                builder.Append(';');
                builder.Append(FormatBluetoothID(_bluetoothID));
                builder.AppendLine();

                builder.Append(GetHeaderString(LorvitorDataChannelNames.LM_YACCEL));
                builder.Append('=');
                builder.Append(StringTable.GetString(-1347863410));
                builder.Append(';');
                builder.Append(GetSignalTypeBeltString(StringTable.GetString(-1347876122)));
                builder.Append(';');
                builder.Append(10);
                builder.Append(StringTable.GetString(-1347863382));
                builder.Append(_bluetoothSerial);
                builder.Append(';');
                builder.Append(FormatBluetoothID(_bluetoothID));
                builder.AppendLine();
            }

            if (this.RecordEMG)
            {
                builder.Append(GetHeaderString(LorvitorDataChannelNames.LM_EMG));
                builder.Append('=');
                builder.Append(Strings.Label_EMGTibialis);
                builder.Append(';');
                builder.Append(GetSignalTypeBeltString(StringTable.GetString(-1347863198)));
                builder.Append(';');
                builder.Append(200);
                builder.Append(StringTable.GetString(-1347863211));
                builder.Append(_bluetoothSerial);
                builder.Append(';');
                builder.Append(FormatBluetoothID(_bluetoothID));
                builder.AppendLine();
            }

            return builder.ToString();
        }

        static string FormatBluetoothID(byte[] bytes)
        {
            StringBuilder builder = new StringBuilder();
            // Only a 6-byte ID is formatted, as 12 uppercase hex digits; for example, 00 1A FF 02
            // 03 04 becomes 001AFF020304. A null ID or any other length gives an empty string.
            if ((bytes != null) && (bytes.Length == 6))
            {
                foreach (byte b in bytes) builder.Append(String.Format("{0:X2}", b));
            }
            return builder.ToString();
        }

        static byte[] FormatBluetoothID(string bytes)
        {
            // Each pair of hex digits becomes one byte, so 001AFF becomes 00 1A FF. An odd last
            // digit is ignored, and a pair that is not hex makes byte.Parse throw FormatException.
            byte[] buffer = new byte[bytes.Length / 2];
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = byte.Parse(bytes.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return buffer;
        }

        private string GetSignalTypeBeltString(string signal)
        {
            // Parses the signal together with a side-specific table string and returns the parsed
            // value as text.
            if (this._location == LMLocation.Left)
            {
                return SignalType.Parse(signal, StringTable.GetString(-1347863220)).ToString();
            }
            else
            {
                return SignalType.Parse(signal, StringTable.GetString(-1347863237)).ToString();
            }
        }

        private string GetHeaderString(string signal)
        {
            string result = String.Empty;

            if (this._location == LMLocation.Left)
            {
                result += LorvitorDataChannelNames.LEFT_PREFIX + signal;
            }
            else
            {
                result += LorvitorDataChannelNames.RIGHT_PREFIX + signal;
            }

            return result;
        }

        internal static void ApplyConfigLine(string[] lm, LMConfiguration configuration)
        {
            // Field 0 names the channel and is matched by substring; a line with only one field is
            // ignored.
            if (lm.Length > 1)
            {
                // Only if we are not recording Gravity yet, or for an EMG line
                if (!configuration.RecordGravity || lm[0].Contains(LorvitorDataChannelNames.LM_EMG))
                {
                    // After one gravity line has been applied, later gravity lines are skipped, so
                    // the serial and ID come from the first such line. An EMG line is still
                    // applied and can overwrite them. Gravity names are checked first, so a field
                    // 0 containing both kinds of name counts as gravity.
                    if (lm[0].Contains(LorvitorDataChannelNames.LM_RR) ||
                        lm[0].Contains(LorvitorDataChannelNames.LM_XACCEL) ||
                        lm[0].Contains(LorvitorDataChannelNames.LM_YACCEL))
                    {
                        // Any one of the three gravity channels turns on all three lines in
                        // ToString.
                        configuration.RecordLM = true;
                        configuration.RecordGravity = true;

                        // if we have more we will have the bluetooth name and mac address as well
                        if (lm.Length > 5)
                        {
                            // Field 5 is the serial and field 6 the hex ID. Each is read only when
                            // the line has that many fields; otherwise the earlier value is kept.
                            configuration.BluetoothSerial = lm[5];
                        }
                        if (lm.Length > 6)
                        {
                            configuration.BluetoothID = FormatBluetoothID(lm[6]);
                        }
                    }
                    else if (lm[0].Contains(LorvitorDataChannelNames.LM_EMG))
                    {
                        configuration.RecordLM = true;
                        configuration.RecordEMG = true;

                        // if we have more we will have the bluetooth name and mac address as well
                        if (lm.Length > 5)
                        {
                            configuration.BluetoothSerial = lm[5];
                        }
                        if (lm.Length > 6)
                        {
                            configuration.BluetoothID = FormatBluetoothID(lm[6]);
                        }
                    }
                }
            }
        }

        #endregion

        #region Properties

        public bool RecordLM
        {
            get { return _recordLM; }
            set { _recordLM = value; }
        }

        public bool RecordGravity
        {
            get { return _recordGravity; }
            set { _recordGravity = value; }
        }

        public bool RecordEMG
        {
            get { return _recordEMG; }
            set { _recordEMG = value; }
        }

        public string BluetoothSerial
        {
            get { return _bluetoothSerial; }
            set { _bluetoothSerial = value; }
        }

        public byte[] BluetoothID
        {
            get { return _bluetoothID; }
            set { _bluetoothID = value; }
        }

        #endregion

        #region Fields

        LMLocation _location;
        bool _recordGravity;
        bool _recordEMG;
        bool _recordLM;
        byte[] _bluetoothID;
        /// <summary>
        /// Starts empty, so ToString writes an empty serial when none was set; a null _bluetoothID
        /// gives an empty ID field.
        /// </summary>
        string _bluetoothSerial = string.Empty;

        #endregion
    }
}
