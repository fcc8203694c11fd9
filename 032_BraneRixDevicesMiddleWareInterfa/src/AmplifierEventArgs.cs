/*
 * Wraps the raw arguments of the native global event callback for managed handlers; the event type
 * int is cast to the enum with no range check.
 */
using System;

namespace BraneRix.Devices.MiddleWareInterface
{
	public class AmplifierEventArgs : EventArgs
	{
		public AmplifierEventArgs(int eventType, int data, IntPtr ptr)
		{
			EventType = (MiddleWareDefs.DeviceEventType)eventType;
			Data = data;
			Pointer = ptr;
		}
		
		public MiddleWareDefs.DeviceEventType EventType { get; private set; }
		public int Data { get; private set; }
		public IntPtr Pointer { get; private set; }
	}
}
