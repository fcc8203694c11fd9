/*
 * Converts between the client Period type and the two protobuf Period messages used by the
 * analysis-period and scoring services. The analysis form carries a start time and a duration, and
 * the scoring form carries a start and an end. Outgoing times are marked as UTC first, because
 * Timestamp.FromDateTime rejects DateTime values whose Kind is not Utc.
 */
using Google.Protobuf.WellKnownTypes;
using Lorvitor.ComponentModel;
using ServerPeriod = Lorvitor.Contracts.Rpc.Integration.Dalbevik.AnalysisPeriods.Period;
using ServerScoringPeriod = Lorvitor.Contracts.Rpc.Integration.Dalbevik.Scoring.Period;

namespace Lorvitor.RecordingServerCore;

internal static class PeriodExtensions
{
    public static Period ToClientPeriod(this ServerPeriod serverPeriod)
    {
        // The duration is passed through as is, so a 30-minute server period becomes a client
        // Period starting at Beginning and lasting 30 minutes.
        return new Period(serverPeriod.Beginning.ToDateTime(), serverPeriod.Duration.ToTimeSpan());
    }

    public static ServerPeriod ToServerAnalysisPeriod(this Period period)
    {
        return new ServerPeriod
               {
                   Beginning = Timestamp.FromDateTime(DateTime.SpecifyKind(period.From, DateTimeKind.Utc)),
                   Duration = Duration.FromTimeSpan(period.Duration)
               };
    }

    public static ServerScoringPeriod ToServerScoringPeriod(this Period period)
    {
        return new ServerScoringPeriod
               {
                   Beginning = Timestamp.FromDateTime(DateTime.SpecifyKind(period.From, DateTimeKind.Utc)),
                   End = Timestamp.FromDateTime(DateTime.SpecifyKind(period.To, DateTimeKind.Utc))
               };
    }
}
