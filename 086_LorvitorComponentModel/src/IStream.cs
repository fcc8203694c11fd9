/*
 * Read view of one signal as a stream of double samples. Position, Length and Seek(long) work on
 * sample indexes, and PositionToTime and TimeToPosition convert between an index and a time at
 * SamplingRate. Seek(DateTime) moves by time, and the two filter methods change how samples are
 * produced. StartSession and EndSession use SessionStateEventHandler.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public interface IStream
	{
		// properties about the stream
		public bool CanRead { get; }
		public bool CanSeek { get; }
		public double SamplingRate { get; }
		public long Position { get; }
		public long Length { get; }
		public SignalType Type { get; }

		// functions for manipulating the stream
		public DateTime PositionToTime(long position);

		public long TimeToPosition(DateTime time);
		public double[] Read();
		public double[] Read(int size);
		public void Seek(DateTime time);
		public void Seek(long index);
		public bool IsAtEnd { get; }
		public void SkipToEnd();

		public event SessionStateEventHandler StartSession;

		public event SessionStateEventHandler EndSession;

		public ISignal Source { get; }

		public bool CanSeekTo(DateTime currentStartTime);

		public void ApplyButterworthFilter(double? low, double? high, bool applyPowerlineFilter);

		public void ApplyEcgArtifactFilter();
	}
}
