/*
 * Carries an autorun notification's drive path, content type, label and serial number to handlers,
 * which can set the Cancel flag inherited from CancelEventArgs. The constructor fixes all the
 * values and they are read-only afterwards.
 */
using System.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.UI;

namespace BraneRix.PelmeRel
{
	public class AutorunEventArgs : CancelEventArgs
	{
		private string _drivePath;
		private AutorunContent _contentType;
		private string _label;
		private int _serialNumber;

		public string DrivePath
		{
			get
			{
				return _drivePath;
			}
		}

		public AutorunContent ContentType
		{
			get
			{
				return _contentType;
			}
		}

		public string Label
		{
			get
			{
				return _label;
			}
		}

		public int SerialNumber
		{
			get
			{
				return _serialNumber;
			}
		}

		public AutorunEventArgs(string drivePath, AutorunContent contentType, string label, int serial)
		{
			_contentType = contentType;
			_drivePath = drivePath;
			_label = label;
			_serialNumber = serial;
		}
	}
}
