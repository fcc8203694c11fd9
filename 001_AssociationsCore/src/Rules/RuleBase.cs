/*
 * Shared base for the rules. It holds the RuleDescription and passes the name, enabled flag and
 * template through to it. It reads m1 and m2 as target and trigger before the subclass's
 * Initialize runs, and it builds change proposals that copy a marker under a new type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Associations.Core.Models;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Associations.Core.Rules
{
    public abstract class RuleBase : IMarkerRule
    {
        protected RuleDescription Settings;

        public Expression TriggerExpression { get; internal set; }
        public Expression TargetExpression { get; internal set; }

        public string Name => this.Settings.Name;

        public bool Enabled
        {
            get => this.Settings.Enabled;
            set => this.Settings.Enabled = value;
        }

        /// <summary>
        /// Keeps s1 in the stored settings matched to the rule's current duration.
        /// </summary>
        protected void OnDurationChanged(TimeSpan duration)
        {
            this.Settings.SetDuration(duration);
        }

        public string DescriptionTemplate => this.Settings.DescriptionTemplate;

        public RuleDescription GetRuleSettings() => this.Settings;

        public abstract List<MarkerChangeByRule> BatchProcess(IStatistics statistics);

        public abstract void Initialize(RuleDescription description);

        public abstract string GetDescription();

        internal RuleBase(RuleDescription settings)
        {
            Settings = settings;

            this.TargetExpression = settings.Arguments.GetExpression("m1");
            this.TriggerExpression = settings.Arguments.GetExpression("m2");
        }

        /// <summary>
        /// The copy keeps the marker's location and gets the rule description as its owner; the old
        /// marker's Owner is also overwritten, so the input marker is changed as a side effect.
        /// </summary>
        internal MarkerChangeByRule GetMarkerChangeModel(Marker old, MarkerType type)
        {
            Marker newMarker = old.MarkerAssociatedWith(Strings.ArousalTool); 
            newMarker.Key = new MarkerKey(type, old.Key.Location);
            newMarker.Owner = this.GetDescription();
            old.Owner = this.GetDescription();

            return new MarkerChangeByRule(old.ID, this.Settings.OrderNumber, this.Name, old, newMarker);
        }

        /// <summary>
        /// Applies a change directly to the active scoring, but only when the marker's scoring key
        /// is among the scorings' keys; otherwise nothing happens.
        /// </summary>
        internal void InternalChangeMarkerInScoring(Marker oldMarker, MarkerType type, IScorings scorings)
        {
            var newMarker = this.GetMarkerChangeModel(oldMarker, type);

            if (!scorings.Keys.Contains(newMarker.OldMarker.Properties.ScoringKey))
            {
                return;
            }

            scorings.Active.Remove(newMarker.OldMarker);
            scorings.Active.Add(newMarker.NewMarker);
        }
    }
}
