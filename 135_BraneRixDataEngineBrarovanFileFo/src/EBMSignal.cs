/*
 * A signal that owns the reader its sessions share; the explicit Dispose closes that reader, as
 * LoadSignal does when it rejects a file.
 */
using System;
using System.IO;
using Lorvitor.ComponentModel;

namespace BraneRix.DataEngine.BrarovanFileFormat
{
	public class EBMSignal : Signal, IDisposable
	{
		private readonly BinaryReader reader;


		public EBMSignal(ChannelTemplate channel, BinaryReader reader)
			: base(channel)
		{
			this.reader = reader;
		}

		void IDisposable.Dispose()
		{
			reader.Close();
		}
	}
}
