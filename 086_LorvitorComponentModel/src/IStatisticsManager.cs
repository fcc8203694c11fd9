using System;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Statistics are reached through RecordingStats for the whole recording, through Active, or
	/// through In for a chosen period.
	/// </summary>
	public interface IStatisticsManager : IDisposable //IDisposable is required to ensure the result cache is deleted before moving on to another recording (see Dispose in manager class) because several threads may be reading the cache.
	{
		IStatistics RecordingStats { get; }
		IStatsInPeriod Active { get; } // NOTE: might be null if there is no active period

		/// <summary>
		/// Binds the manager to one recording. getSignal maps each SignalLocation to the signal
		/// that its statistics are computed from.
		/// </summary>
		void Initialize(IRecording recording, Func<SignalLocation, ISignal> getSignal);
		IStatsInPeriod In(Period period);
		IStatsInPeriod In(PeriodInfo period);
	}
}
