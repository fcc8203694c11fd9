/*
 * File format that can create writable signals: a whole set from a RecordingTemplate, or one from
 * a ChannelTemplate, each optionally initialized and marked online. It also reports which signals
 * it supports and whether it is folder based.
 */
namespace Lorvitor.ComponentModel
{
	public interface IWriteableFileFormat
	{
		ISignals CreateSignals(string path, RecordingTemplate template, bool initialize, bool isOnline);
		IWritableSignal CreateSignal(string path, ChannelTemplate template, bool initialize, bool isOnline);

		public bool DeleteSignal(ISignal signal);

		public bool SupportsSignal(ISignal signal);

		public bool SupportsAdditionalChannels(ISignal signal);

		public bool IsFolderBased { get; }
	}
}
