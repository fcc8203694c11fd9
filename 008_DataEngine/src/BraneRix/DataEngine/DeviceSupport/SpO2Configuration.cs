/*
 * Holds the oximetry recording options and turns them into setup lines and signal type names.
 * ToString writes one line per enabled signal, in the form "Ox,<label>;<signal
 * type>;<number>;ChanA6;<serial>". GetSignalTypeNames lists the same signals in the same order.
 * ApplyArguments reads parsed tokens into an existing configuration. RecordOximetry is not
 * consulted by ToString or GetSignalTypeNames; only the SpO2, pulse and pleth flags decide their
 * output.
 */
using System;
using System.Text;
using Lorvitor.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.DataEngine.DeviceSupport
{    
    [Serializable]
    public class SpO2Configuration
    {
        /// <summary>
        /// A new configuration has SpO2, pulse and pleth on and oximetry off, with an empty
        /// Bluetooth serial.
        /// </summary>
        bool _recordOximetry = false;
        bool _recordSpO2 = true;
        bool _recordPulse = true;
        bool _recordPleth = true;
        string _bluetoothSerial = string.Empty;

        public bool RecordOximetry
        {
            get
            {
                return _recordOximetry;
            }
            set
            {
                _recordOximetry = value;
            }
        }
        public bool RecordSpO2
        {
            get
            {
                return _recordSpO2;
            }
            set
            {
                _recordSpO2 = value;
            }
        }
        public bool RecordPulse
        {
            get
            {
                return _recordPulse;
            }
            set
            {
                _recordPulse = value;
            }
        }
        public bool RecordPleth
        {
            get
            {
                return _recordPleth;
            }
            set
            {
                _recordPleth = value;
            }
        }

        public string BluetoothSerial
        {
            get
            {
                return _bluetoothSerial;
            }
            set
            {
                _bluetoothSerial = value;
            }
        }

        byte[] _bluetoothID = null;
        public byte[] BluetoothID
        {
            get
            {
                return _bluetoothID;
            }
            set
            {
                _bluetoothID = value;
            }
        }

        public SpO2Configuration()
        {
        }

        /// <summary>
        /// Signals come out in a fixed order: SpO2, SpO2 BB, pulse, pleth. Every line ends with the
        /// Bluetooth serial and a line break.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();

            if (RecordSpO2)
            {
                SignalType sensorSpO2 = SignalType.Parse(SignalTypeList.SpO2_AMP, SignalTypeList.OXIMETRY_CATEGORY);
                sb.Append("Ox,");
                sb.Append(Strings.Label_SpO2);
                sb.Append(";");
                sb.Append(sensorSpO2);
                sb.Append(";");
                sb.Append(3 /* uint16 */ );
                sb.Append(";ChanA6;");
                sb.Append(BluetoothSerial);
                sb.AppendLine();
            }

            // This block tests the same RecordSpO2 flag, so enabling SpO2 always emits two lines:
            // the SpO2 line and the SpO2 BB line.
            if (RecordSpO2)
            {
                SignalType sensorSpO2BB = SignalType.Parse(SignalTypeList.SpO2_BB_AMP, SignalTypeList.OXIMETRY_CATEGORY);
                sb.Append("Ox,");
                sb.Append(Strings.Label_SpO2BB);
                sb.Append(";");
                sb.Append(sensorSpO2BB);
                sb.Append(";");
                sb.Append(3 /* uint16 */ );
                sb.Append(";ChanA6;");
                sb.Append(BluetoothSerial);
                sb.AppendLine();
            }

            if (RecordPulse)
            {
                SignalType sensorPulse = SignalType.Parse(SignalTypeList.PULSE_BPM, SignalTypeList.OXIMETRY_CATEGORY);
                sb.Append("Ox,");
                sb.Append(Strings.Label_Pulse);
                sb.Append(";");
                sb.Append(sensorPulse);
                sb.Append(";");
                sb.Append(3 /* uint16 */ );
                sb.Append(";ChanA6;");                
                sb.Append(BluetoothSerial);
                sb.AppendLine();
            }

            if (RecordPleth)
            {
                // The pleth type is parsed without the oximetry category, unlike the other three.
                SignalType sensorPleth = SignalType.Parse(SignalTypeList.PLETHYSMOGRAPH);
                sb.Append("Ox,");
                sb.Append(Strings.Label_Pleth);
                sb.Append(";");
                sb.Append(sensorPleth);
                sb.Append(";");
                // The pleth line writes 75 in the field where the other lines write 3.
                sb.Append(75);
                sb.Append(";ChanA6;");                
                sb.Append(BluetoothSerial);
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// A token array of length zero or one changes nothing. Flags are only ever set to true,
        /// never cleared, so on a new configuration, where the three signal flags are already on, a
        /// matching first token in effect only turns RecordOximetry on. An unknown first token
        /// leaves all flags as they are.
        /// </summary>
        internal static void ApplyArguments(string[] tokens, SpO2Configuration configuration)
        {
            if (tokens.Length > 1)
            {
                switch (tokens[0])
                {
                    case (LorvitorDeviceConstants.OxConfig_SpO2Only):
                        configuration.RecordOximetry = true;
                        configuration.RecordSpO2 = true;
                        break;
                    case (LorvitorDeviceConstants.OxConfig_SpO2Pulse):
                        configuration.RecordOximetry = true;
                        configuration.RecordPulse = true;
                        break;
                    case (LorvitorDeviceConstants.OxConfig_All):
                        configuration.RecordOximetry = true;
                        configuration.RecordPleth = true;
                        break;
                }
            
                // The serial is taken from the sixth token and only when at least six tokens are
                // present. Otherwise the existing value is kept.
                if (tokens.Length > 5)
                    configuration.BluetoothSerial = tokens[5];
            }
        }

        /// <summary>
        /// Follows the same flags and order as ToString, so SpO2 again yields two names, SpO2 and
        /// SpO2 BB.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<string> GetSignalTypeNames()
        {
            var sensors = new System.Collections.Generic.List<string>();
            if (RecordSpO2)
            {
                sensors.Add(SignalType.Parse(SignalTypeList.SpO2_AMP, SignalTypeList.OXIMETRY_CATEGORY).ToString());
                sensors.Add(SignalType.Parse(SignalTypeList.SpO2_BB_AMP, SignalTypeList.OXIMETRY_CATEGORY).ToString());
            }

            if (RecordPulse)
            {
                sensors.Add(SignalType.Parse(SignalTypeList.PULSE_BPM, SignalTypeList.OXIMETRY_CATEGORY).ToString());
            }

            if (RecordPleth)
            {
                sensors.Add(SignalType.Parse(SignalTypeList.PLETHYSMOGRAPH).ToString());
            }

            return sensors.ToArray();
        }
    }
}
