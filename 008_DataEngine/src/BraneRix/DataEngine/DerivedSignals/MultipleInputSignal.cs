/*
 * Builds the sessions of a signal derived from several inputs. It intersects the time periods
 * covered by all input signals and, for each shared period, takes one session from every input and
 * hands that set to a subclass's CreateSession. Initialize refuses a signal with no inputs,
 * refreshes sessions and then runs the subclass's OnInitialize. Sessions are rebuilt whenever an
 * input creates a session or the online status changes. ContainsSession keeps the same combination
 * from being added twice.
 */
using System;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.SignalProcessing;

namespace BraneRix.DataEngine.DerivedSignals
{
    public abstract class MultipleInputSignal : DerivedSignalBase, ISignalsProvider
    {
        protected MultipleInputSignal()
        {
        }

        protected abstract bool OnInitialize();

        protected abstract bool OnSetSignals(ISignals signals);

        public override bool Initialize()
        {
            if (Sources.Length < 1)
                return false;

            UpdateSessions();

            return OnInitialize();
        }

        public void UpdateSessions()
        {
            // Starting from Period.Any and intersecting each source's periods, widened by one
            // second, leaves only the times where every input has data.
            Periods periods = new Periods(Period.Any);

            int count = Sources.Length;
            if (count > 0)
            {
                foreach (ISignal signal in Sources)
                {
                    Periods extPeriod = signal.ToExtendedPeriods(TimeSpan.FromSeconds(1));

                    periods &= extPeriod;
                }

                // More than 200 shared periods aborts the rebuild, so no sessions at all are added
                // in that case.
                if (periods.Count > 200)
                    return;

                foreach (Period period in periods)
                {
                    // collect sessions of valid period
                    System.Collections.Generic.List<ISession> newSessions = new System.Collections.Generic.List<ISession>();
                    foreach (ISignal signal in Sources)
                    {
                        ISession[] sessions = signal.Sessions.FromTimeRange(period.From, period.To, true);
                        // A source without a session in this period stops the collection, and the
                        // count check below then skips the period.
                        if (sessions.Length < 1)
                            break;

                        newSessions.Add(sessions[0]);
                    }
                    // add session
                    if (newSessions.Count == count && !ContainsSession(newSessions.ToArray()))
                    {
                        Sessions.Add(CreateSession(newSessions.ToArray()));
                        RaiseSessionCreatedEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Create a new session.
        /// </summary>
        /// <param name="sessions">A list of sessions to merge into the new session.</param>
        protected abstract ISession CreateSession(ISession[] sessions);

        protected override void OnSessionCreated(ISignal signal)
        {
            UpdateSessions();
        }

        protected override void OnOnlineStatusChanged()
        {
            UpdateSessions();
        }

        public bool SetSignals(ISignals signals)
        {
            return OnSetSignals(signals);
        }

        protected bool ContainsSession(ISession[] sessions)
        {
            // Matches an existing session that has the same number of sources and contains every
            // given session, in any order.
            return Sessions.Items.Any(item => item.Sources.Length == sessions.Length && item.Sources.Intersect(sessions).Count() == sessions.Length);
        }

        public override string GetSignalID()
        {
            return string.Empty;
        }

        protected override void PopulateProperties(PropertyBag properties)
        {
        }

        protected override void ApplyProperties(PropertyBag properties)
        {
        }
    }
}
