/*
 * Collects the desaturation and artifact periods used when linking breathing events to oxygen
 * drops, and hands them out through iterators. Artifacts have to be added before desaturations,
 * because AddDesat drops a desaturation when a stored artifact relates to it by LiesWithin.
 * DesatsAndArousalsIterator merges the desaturations with arousal periods read from the marker
 * query, and caches the result on first use. Missing, SpO2Type and LinkedHypopneas are plain
 * storage with no logic here. Setting SpO2Missing only forwards the value to SpO2MissingValueSet
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.DetectorLibrary.Phases
{
    public class XpneaLinkManager
    {
        #region Initialization
        /// <summary>
        /// A null marker query is accepted, and DesatsAndArousalsIterator then uses no arousals.
        /// </summary>
        public XpneaLinkManager(IMarkerQuery active)
        {
            desats = new Periods();
            activeMarkers = active;
            Missing = new Periods();
            Artifacts = new Periods();
            LinkedHypopneas = new Queue<XpneaLink>();
        }
        #endregion

        #region MaxDurationFromEndToLink
        public readonly TimeSpan MaxDurationFromEndToLink = TimeSpan.FromSeconds(15.0);
        #endregion

        #region MinDurationFromStartToLink
        public readonly TimeSpan MinDurationFromStartToLink = TimeSpan.FromSeconds(3.0);
        #endregion

        #region SpO2MissingValueSet
        public event EventHandler<EventArgs<bool>> SpO2MissingValueSet;
        #endregion

        #region SpO2Type
        private string spO2Type;
        public string SpO2Type
        {
            get { return spO2Type; }
            set { spO2Type = value; }
        }
        #endregion
        
        #region Missing
        private Periods missing;
        public Periods Missing
        {
            get { return missing; }
            set { missing = value; }
        }
        #endregion
        
        #region Artifacts
        private Periods artifacts;
        public Periods Artifacts
        {
            get { return artifacts; }
            private set { artifacts = value; }
        }
        #endregion

        #region LinkedHypopneas
        private Queue<XpneaLink> linkedHypopneas;
        public Queue<XpneaLink> LinkedHypopneas
        {
            get { return linkedHypopneas; }
            private set { linkedHypopneas = value; }
        }
        #endregion
        
        #region SpO2Missing
        /// <summary>
        /// This property is write-only. The value is not stored but raised through
        /// SpO2MissingValueSet, so with no subscribers the assignment has no effect.
        /// </summary>
        public bool SpO2Missing
        {
            set
            {
                if (SpO2MissingValueSet != null)
                    SpO2MissingValueSet(this, new EventArgs<bool>(value));
            }
        }
        #endregion

        public void AddArtifact(Period period)
        {
            Artifacts.Add(period);
        }

        /// <summary>
        /// Returns true and keeps the period when no artifact matches; otherwise returns false and
        /// discards it. Artifacts added later do not remove desaturations already kept.
        /// </summary>
        public bool AddDesat(Period period)
        {
            bool not_in_artifact = !Artifacts.AnyIsRelatedTo(Period.Relation.LiesWithin, period);
            if (not_in_artifact)
                desats.Add(period);
            return not_in_artifact;
        }

        /// <summary>
        /// Each access creates a fresh iterator over the live desaturation set, so periods added
        /// since the last access are included.
        /// </summary>
        public PeriodsIterator DesatsIterator
        {
            get { return new PeriodsIterator(desats); }
        }

        #region DesatsAndArousalsIterator
        public PeriodsIterator DesatsAndArousalsIterator
        {
            get
            {
                // The merged set is built once and then reused. Desaturations added after that are
                // missing from it, although DesatsIterator still sees them.
                if (desatsAndArousals == null)
                {
                    // Period.Any with Overlaps selects every arousal marker in the query, and only
                    // their periods are kept.
                    var arousal_periods = activeMarkers != null ? new Periods(from arousal in activeMarkers.Find(Period.Any, Period.Relation.Overlaps, Types.Arousal).ToMarkers() select arousal.Period) : new Periods();
                    desatsAndArousals = arousal_periods | desats;
                }
                return new PeriodsIterator(desatsAndArousals);
            }
        }
        #endregion

        /// <summary>
        /// Holds three periods with no checks, and any of them may be left null.
        /// </summary>
        public class XpneaLink
        {
            #region Desat
            private Period desat;
            public Period Desat
            {
                get { return desat; }
                set { desat = value; }
            }
            #endregion

            #region Apnea
            private Period apnea;
            public Period Apnea
            {
                get { return apnea; }
                set { apnea = value; }
            }
            #endregion

            #region Hypopnea
            private Period hypopnea;
            public Period Hypopnea
            {
                get { return hypopnea; }
                set { hypopnea = value; }
            }
            #endregion
        }

        #region Fields
        private Periods desatsAndArousals;
        private readonly Periods desats;
        private readonly IMarkerQuery activeMarkers;
        #endregion
    }
}
