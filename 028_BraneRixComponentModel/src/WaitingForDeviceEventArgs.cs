/*
 * Event data describing a wait on an online device: the device plus two time spans. All are fixed
 * at construction through private setters.
 */
namespace BraneRix.ComponentModel
{
	using System;

	public class WaitingForDeviceEventArgs : EventArgs
	{
		// Fields
		private IOnlineDevice _device;
		private TimeSpan _waitingTime;
		private TimeSpan _timeoutTime;

		// Methods
		public WaitingForDeviceEventArgs(IOnlineDevice device, TimeSpan timeoutTime, TimeSpan waitingTime)
		{
			// The constructor takes the timeout before the waiting time, the reverse of the
			// property order, so positional callers must match it.
			this.Device = device;
			this.WaitingTime = waitingTime;
			this.TimeoutTime = timeoutTime;
		}


		// Properties
		public IOnlineDevice Device
		{
			get { return this._device; }
			private set { this._device = value; }
		}

		public TimeSpan WaitingTime
		{
			get { return this._waitingTime; }
			private set { this._waitingTime = value; }
		}

		public TimeSpan TimeoutTime
		{
			get { return this._timeoutTime; }
			private set { this._timeoutTime = value; }
		}
	}
}
