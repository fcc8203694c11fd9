/*
 * Signal that can be written. After Initialize, CreateSession opens a session at a start time, and
 * ActiveSession (nullable) exposes it for writing. NeedsNewSession checks a start time and sample
 * count, and a preview mode has a maximum preview duration.
 */
using System;

namespace Lorvitor.ComponentModel
{
	public interface IWritableSignal : ISignal, IDisposable
	{
		bool Initialize();

		public string Path { get; }

		public bool CanWrite { get; }

		public bool IsOnlineRecording { get; set; }
		public int BytesPerSample { get; }

		public IWritableSession? ActiveSession { get; }

		public void CreateSession(DateTime startTime);

		public TimeSpan MaximumPreviewDuration { get; set; }

		public bool PreviewMode { get; set; }

		public void UpdateSamplingRate(double samplingRate);

		public void UpdateSessionStartTime(ISession session, TimeSpan offset);

		public bool NeedsNewSession(DateTime startTime, int count);

		public void UpdateSessions();
	}
}
