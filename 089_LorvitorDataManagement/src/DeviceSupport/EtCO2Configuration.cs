using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Text;

namespace Lorvitor.DataManagement.DeviceSupport
{
	/// <summary>
	/// The Bluetooth EtCO2 monitor of a device setup, written from its callers. Like the oximeter's lines, one line per
	/// channel ends with the monitor's serial: "SetEtCO2Config={label};{signal type};{sampling rate};{serial}" for the
	/// end-tidal CO2 and its respiration rate.
	/// </summary>
	[Serializable]
	public class EtCO2Configuration
	{
		private bool _recordEtCO2;
		private string _bluetoothSerial = string.Empty;

		public bool RecordEtCO2
		{
			get { return _recordEtCO2; }
			set { _recordEtCO2 = value; }
		}

		public string BluetoothSerial
		{
			get { return _bluetoothSerial; }
			set { _bluetoothSerial = value; }
		}

		public IEnumerable<string> GetSignalTypes()
		{
			return new[] { SignalTypes.EtCO2.ToString(), SignalTypes.EtCO2_RR.ToString() };
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.AppendLine(string.Format("SetEtCO2Config={0};{1};1;{2}", Strings.Label_EtCO2, SignalTypes.EtCO2, BluetoothSerial));
			sb.AppendLine(string.Format("SetEtCO2Config={0};{1};1;{2}", Strings.Label_Resp_Rate, SignalTypes.EtCO2_RR, BluetoothSerial));
			return sb.ToString();
		}

		/// <summary>cmd is the line split on '=' and ';': the header, label, signal type, sampling rate, then the serial.</summary>
		public static void SetEtCO2Configuration(string[] cmd, EtCO2Configuration configuration)
		{
			configuration.RecordEtCO2 = true;
			if (cmd.Length > 4) configuration.BluetoothSerial = cmd[4];
		}
	}
}
