/*
 * Event data for a read or write on a stream. The constructor sets the stream and the operation
 * type, and the other public fields start at false or null for other code to set.
 */
using System;
using System.IO;

namespace BraneRix.Viewer.Dialogs
{
	public class IOEventArgs : EventArgs
	{
		public IOEventArgs(Stream fileStream, IOOperationType type)
			: base()
		{
			FileStream = fileStream;
			OperationType = type;
		}
		public bool Aborted;
		public string Caption;
		public Stream FileStream;
		public IOOperationType OperationType;
		public object Result;
		public bool Success;
	}
}
