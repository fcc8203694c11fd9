using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Carries the device that stopped recording together with a message, which handlers may
	/// replace.
	/// </summary>
	public class OnlineRecordingStoppedEventArgs : EventArgs
	{
		#region Construction

		public OnlineRecordingStoppedEventArgs(IDevice device, string message)
		{
			InitDevice(device);
			Message = message;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Device that stopped recording.
		/// </summary>
		public IDevice Device
		{
			get { return _device; }
		}

		/// <summary>
		/// Device that stopped recording
		/// </summary>
		private void InitDevice(IDevice value)
		{
			_device = value;
		}

		/// <summary>
		/// Message.
		/// </summary>
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		#endregion

		#region Private Members

		private IDevice _device;
		private string _message;

		#endregion
	}
}
