/*
 * Carries a port number, a byte buffer and a separately passed size to event handlers; the buffer
 * is stored by reference.
 */
using System;

namespace BraneRix.Devices.MiddleWareInterface
{
	public class AmplifierSerialArgs : EventArgs
	{
		public AmplifierSerialArgs(int portNumber, byte[] dataBuffer, int datasize)
		{
			PortNumber = portNumber;
			DataBuffer = dataBuffer;
			DataSize = datasize;
		}
		
		public int PortNumber {get; private set;}
		public byte[] DataBuffer {get; private set;}
		public int DataSize {get; private set;}	
	}
}
