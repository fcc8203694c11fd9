using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Raised when an online device loses its connection; a handler sets Handled to show it has
	/// dealt with the notification.
	/// </summary>
	public class OnlineConnectionLostEventArgs : EventArgs
	{
		#region Construction

		public OnlineConnectionLostEventArgs(IDevice device)
		{
			InitDevice(device);
			Handled = false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Device that lost connection.
		/// </summary>
		public IDevice Device
		{
			get { return _device; }
		}

		/// <summary>
		/// Device that lost connection.
		/// </summary>
		private void InitDevice(IDevice value)
		{
			_device = value;
		}

		/// <summary>
		/// Semaphore indicates that code handled notification.
		/// </summary>
		public bool Handled
		{
			get { return _handled; }
			set { _handled = value; }
		}

		#endregion

		#region Private Members

		private IDevice _device;
		private bool _handled;

		#endregion
	}
}
