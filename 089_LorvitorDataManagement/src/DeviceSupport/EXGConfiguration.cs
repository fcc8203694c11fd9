using Lorvitor.ComponentModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Lorvitor.DataManagement.DeviceSupport
{
	/// <summary>
	/// One EXG input (1 or 2) of a device setup, written from its callers. Its line is
	/// "EXG{number}={label};{signal type};{sampling rate}".
	/// </summary>
	[Serializable]
	public class EXGConfiguration
	{
		private readonly int _number;
		private bool _recordEXG;
		private string _label = string.Empty;
		private SignalType _signalType;
		private double _samplingRate;

		public EXGConfiguration(int number)
		{
			_number = number;
		}

		public int Number
		{
			get { return _number; }
		}

		public bool RecordEXG
		{
			get { return _recordEXG; }
			set { _recordEXG = value; }
		}

		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		public SignalType SignalType
		{
			get { return _signalType; }
			set { _signalType = value; }
		}

		public double SamplingRate
		{
			get { return _samplingRate; }
			set { _samplingRate = value; }
		}

		public IEnumerable<string> GetSignalTypes()
		{
			return new[] { SignalType.ToString() };
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "EXG{0}={1};{2};{3}", Number, Label, SignalType, SamplingRate) + Environment.NewLine;
		}

		/// <summary>cmd is the line split on '=' and ';': the header, then label, signal type and sampling rate.</summary>
		public static void SetEXGConfiguration(string[] cmd, EXGConfiguration configuration)
		{
			configuration.RecordEXG = true;
			if (cmd.Length > 1) configuration.Label = cmd[1];
			if (cmd.Length > 2) configuration.SignalType = SignalType.Parse(cmd[2]);
			if (cmd.Length > 3) configuration.SamplingRate = double.Parse(cmd[3], CultureInfo.InvariantCulture);
		}
	}
}
