/*
 * Extension helpers that turn stored rule arguments into filter expressions, marker types and time
 * spans, widen periods by a rule's window, build relabelled marker copies, and turn the arousal
 * tool's switches into a list of rules.
 */
using Associations.Core.Models;
using Associations.Core.Rules;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.ParameterLibrary.Core;
using Lorvitor.ParameterLibrary.Models;
using System;
using System.Collections.Generic;

namespace Associations.Core
{
    public static class Extensions
    {
        /// <summary>
        /// Builds a type filter from every value of the argument, renders it as a filter definition
        /// and parses that back into an Expression; returns null when the argument is absent, which
        /// AssociatedRule treats as having no period filter.
        /// </summary>
        public static Expression GetExpression(this MethodArguments arguments, string id)
        {
            var tb = new TypeBasedFilter();
            var arg = arguments[arguments.OwnerUid, id];
            if (arg != null)
            {
                tb.By(arg.Values);
                string filterDef = tb.AsFilterDefinition();
                return TypeBasedFilter.ToExpression(filterDef);
            }

            return null;
        }

        /// <summary>
        /// Only the first value is read, and the argument must be present.
        /// </summary>
        public static MarkerType GetMarkerType(this MethodArguments arguments, string id)
        {
            var arg = arguments[arguments.OwnerUid, id];
            return MarkerType.FromFilterDef(arg.Values[0]);
        }

        public static TimeSpan GetTimeSpan(this MethodArguments arguments, string id)
        {
            return TimeSpan.Parse(arguments[arguments.OwnerUid, id].Values[0]);
        }

        /// <summary>
        /// Rules other than AssociatedRule leave the period unchanged; for example, a 10–20 s
        /// period with a 5 s duration becomes 5–25 s.
        /// </summary>
        public static Period ExtendPeriod(this IMarkerRule rule, Period p)
        {
            if (!(rule is AssociatedRule ar)) return p;
            return new Period(p.From - ar.Duration, p.To + ar.Duration);
        }

        public static Marker MarkerAssociatedWith(this Marker marker, string associator)
        {
            var newMarker = marker.Copy();
            newMarker.Properties.Add(new MarkerProperty(Strings.AssosicatedWith, associator));
            if (marker.CreatedByAutomaticScorer)
            {
                newMarker.Properties.Add(new MarkerProperty(Strings.OriginallyScoredBy, marker.CreatedBy));
            }
            return newMarker;
        }

        /// <summary>
        /// Rules come out in the fixed order respiratory, PLM, limb movement, spontaneous, and the
        /// configured durations are taken as seconds.
        /// </summary>
        public static List<IMarkerRule> ToRules(this ArousalToolConfiguration config)
        {
            List<IMarkerRule> rules = new List<IMarkerRule>();
            if (config.ApplyRespiratoryArousal)
            {
                rules.Add(AssociatedRule.RespiratoryArousalAssociatedRule(config.RespiratoryArousalDuration));
            }
            if (config.ApplyPLMArousal)
            {
                rules.Add(AssociatedRule.PLMArousalAssociatedRule(config.PLMArousalDuration));
            }
            if (config.ApplyLMArousal)
            {
                rules.Add(AssociatedRule.LMArousalAssociatedRule(config.LMArousalDuration));
            }
            if (config.ApplySpontaneousArousal)
            {
                rules.Add(ChangeEventRule.SpontaneousArousalChangeEventRule);
            }

            return rules;
        }
    }
}
