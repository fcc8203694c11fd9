/*
 * Writable session. Set its start time, write samples as raw bytes (the whole buffer, with a
 * timestamp, or a slice by offset and size) or as doubles, update its header, and Close it. Each
 * Write reports success as a bool.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public interface IWritableSession : ISession
	{
		public bool CanWrite { get; }
		public void SetStartTime(DateTime startTime);
		public void UpdateSessionHeader();
		public bool Write(byte[] samples);
		public bool Write(byte[] samples, DateTime timeStamp);
		public bool Write(byte[] samples, int size);
		public bool Write(byte[] samples, int offset, int size);
		public bool Write(double[] samples);
		public void Close();
		DateTime UpdateTimeStamp(DateTime timeStamp);
	}
}
