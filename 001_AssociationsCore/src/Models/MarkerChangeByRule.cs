/*
 * Records one proposed relabeling: the rule that made it, that rule's order, and the marker before
 * and after the change.
 */
using System;
using Lorvitor.ComponentModel;

namespace Associations.Core.Models
{
    public class MarkerChangeByRule
    {
        public MarkerChangeByRule(string id, int ruleOrder, string ruleName, Marker oldMarker, Marker newMarker)
        {
            ID = id;
            RuleOrder = ruleOrder;
            RuleName = ruleName;
            OldMarker = oldMarker;
            NewMarker = newMarker;
        }

        public string ID { get; }
        public int RuleOrder { get; }
        public string RuleName { get; }
        public Marker OldMarker { get; }
        public Marker NewMarker { get; }

        /// <summary>
        /// False when Matches reports the old type as matching the new one.
        /// </summary>
        public bool IsDifferent => !OldMarker.Key.Type.Matches(NewMarker.Key.Type);
    }
}
