/*
 * Carries a device, a message and a trials count to handlers of a status change. Device and
 * message are fixed at construction, while TrialsCount can still be changed afterwards.
 */
using System;


namespace BraneRix.ComponentModel
{
	/// <summary>
	/// EventArgs for IOnlineStatus.StatusChange
	/// </summary>
	public class OnlineStatusChangeEventArgs : EventArgs
	{
		#region Construction

		/// <summary>
		/// trialsCount is -1 when the caller omits it, so any value of zero or more was passed
		/// explicitly.
		/// </summary>
		public OnlineStatusChangeEventArgs(IOnlineDevice device, string message, int trialsCount = -1)
		{
			InitDevice(device);
			InitMessage(message);
			TrialsCount = trialsCount;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Device.
		/// </summary>
		public IOnlineDevice Device
		{
			get { return _device; }
		}

		/// <summary>
		/// Device.
		/// </summary>
		private void InitDevice(IOnlineDevice value)
		{
			_device = value;
		}

		/// <summary>
		/// Message.
		/// </summary>
		public string Message
		{
			get { return _message; }
		}

		/// <summary>
		/// Message.
		/// </summary>
		private void InitMessage(string value)
		{
			_message = value;
		}

		public int TrialsCount
		{
			get { return _TrialsCount; }
			set { _TrialsCount = value; }
		}

		#endregion

		#region Private Members

		private IOnlineDevice _device;
		private string _message;

		private int _TrialsCount;

		#endregion
	}
}
