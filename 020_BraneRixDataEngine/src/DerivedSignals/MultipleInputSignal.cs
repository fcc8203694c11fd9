using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Base class for all signals that takes several signals as input and acts like one signal.
    /// </summary>
    public abstract class MultipleInputSignal : DerivedSignalBase, ISignalsProvider
    {
        #region Abstract members

        protected abstract bool OnInitialize();
        protected abstract bool OnSetSignals(ISignals signals);
        protected abstract ISession CreateSession(ISession[] sessions);

        #endregion

        #region Sources
        public override bool Initialize()
        {
            // Initialization needs at least one source. Subclasses check the exact count in
            // OnSetSignals.
            if (Sources.Length < 1)
            {
                return false;
            }

            if (!this.OnInitialize())
            {
                return false;
            }

            this.UpdateSessions();
            return true;
        }

        public virtual void UpdateSessions()
        {
            this.InternalUpdateSessions();
        }

        protected void InternalUpdateSessions()
        {
            // Starting from the full range, the loop intersects each source's covered periods to
            // find the times every source covers. Each source's periods are extended by 1 s first.
            Periods periods = new Periods(Period.Any);

            int sourcesCount = Sources.Length;
            if (sourcesCount > 0)
            {
                foreach (var source in Sources)
                {
                    Periods sr = source.ToExtendedPeriods(TimeSpan.FromSeconds(1));
                    periods &= sr;
                }

                // Above 200 common periods the update is skipped completely and no sessions are
                // created.
                if (periods.Count > 200)
                {
                    _logger.Info($"Not updating sessions for {Info.Label}, period count over 200");
                    return;
                }

                foreach (Period period in periods)
                {
                    var nextIndex = period.From;
                    var stopIndex = period.To;
                    while (nextIndex < stopIndex)
                    {
                        List<ISession> sessions = new List<ISession>();
                        foreach (var source in Sources)
                        {
                            // Only the first session overlapping the remaining range is used for
                            // each source.
                            var session = source.Sessions.FromTimeRange(nextIndex, stopIndex, true).FirstOrDefault();
                            if (session != null)
                            {
                                sessions.Add(session);
                            }
                            else if (source is IWritableSignal sig && sig.ActiveSession != null &&
                                     ((ISession) sig.ActiveSession).StartTime <= nextIndex)
                            {
                                {
                                    _logger.Debug($"Session adding active session {source.Info.Label}");
                                    sessions.Add((ISession)sig.ActiveSession);
                                }
                            }
                            else
                            {
                                _logger.Debug($"Session not found for period in signal {source.Info.Label}");
                                // This means that there is a session missing for this period, so we can't create any more sessions for this signal, but may be able to with another period from one of the other signals
                                break;
                            }
                        }

                        // A session is created only when every source supplied a session.
                        if (sessions.Count == sourcesCount)
                        {
                            // An existing identical combination ends this period, because later
                            // steps would only find the same sessions again.
                            if (this.ContainsSession(sessions.ToArray()))
                            {
                                // This particular combination of sessions is already created so we can avoid looping for the rest of the period
                                break;
                            }
                            else
                            {
                                _logger.Debug($"Creating multipleinput sessions for {Info.Label}");
                                var createdSession = this.CreateSession(sessions.ToArray());
                                if (createdSession == null)
                                {
                                    break;
                                }
                                // The next search begins just after the new session's stop. The 1
                                // ms step keeps the next lookup from finding the same sessions
                                // again.
                                nextIndex = createdSession.StopTime;
                                if (nextIndex < System.DateTime.MaxValue)// + next index is already MaxValue, don't increment anymore to avoid overflow
                                {
                                    nextIndex = nextIndex.AddMilliseconds(1);
                                    // Add a millisecond so that the next create session doesn't cut it below the limit of the session (it gave an error earlier so this is a fix for that)
                                }
                                this.Sessions.Add(createdSession);
                                this.RaiseSessionCreatedEvent(createdSession);
                            }
                        }
                        else
                        {
                            _logger.Debug($"Session count does not match sources sessions.Count : {sessions.Count}, sourcesCount :{sourcesCount}");
                            break;
                        }
                    }
                }
            }
        }

        protected override void OnSourceSignalSessionCreated(ISignal signal)
        {
            // Each new session on any source triggers a full rescan of the periods.
            // ContainsSession prevents duplicates.
            this.UpdateSessions();
        }

        protected override void OnSourceSignalOnlineStatusChanged()
        {
            this.UpdateSessions();
        }

        public bool SetSignals(ISignals signals)
        {
            return this.OnSetSignals(signals);
        }

        protected bool ContainsSession(ISession[] sourceSessions)
        {
            return this.Sessions.Items.Any(session =>
            {
                // This cast assumes every stored session is a MultipleInputSession. Any other type
                // throws here.
                return session != null && ((MultipleInputSession) session).ContainsSession(sourceSessions);
            });
        }
        #endregion

        #region Implementation of IDerivedSignal

        public override string GetSignalID() => string.Empty;

        #endregion

        private static readonly log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(MultipleInputSignal));
    }
}
