/*
 * Mutable event data holding a device action and a volume string, plus a CancelAutoPlay flag that
 * starts false and can be set by handlers.
 */
using System;

namespace BraneRix.ComponentModel
{
	public sealed class DeviceVolumeEventArgs : EventArgs
	{
		private string _volume;
		private DeviceAction _action;
		private bool _cancelAutoPlay;

		public DeviceVolumeEventArgs(DeviceAction action, string volume)
		{
			_action = action;
			_volume = volume;
			_cancelAutoPlay = false;
		}

		public string Volume
		{
			get { return _volume; }
			set { _volume = value; }
		}

		public DeviceAction Action
		{
			get { return _action; }
			set { _action = value; }
		}

		/// <summary>
		/// Settable, so the code that raised the event can read a handler's choice back from the
		/// same instance.
		/// </summary>
		public bool CancelAutoPlay
		{
			get { return _cancelAutoPlay; }
			set { _cancelAutoPlay = value; }
		}
	}
}
