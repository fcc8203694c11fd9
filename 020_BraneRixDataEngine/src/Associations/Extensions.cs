/*
 * Extension helpers for matching markers in time and for reading typed values from rule arguments.
 * FindAll and FindAll2 fetch every trigger and target marker matching two expressions, sort both
 * lists by start time and walk them together. They return each target that lies within a given
 * duration of a trigger under a comparison relation; both FindAll overloads go through
 * FindMarkers. The MethodArguments readers look up an argument by its owner's UID and an id, and
 * convert its values to an expression, a marker type, a time span or an integer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Core;
using Lorvitor.ParameterLibrary.Models;

namespace BraneRix.DataEngine.Associations
{
    public static class Extensions
    {

        /// <summary>
        /// Only the three listed relations have text; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string Describe(this Period.ComparisonRelation relation)
        {
            switch (relation)
            {
                case Period.ComparisonRelation.OnsetToOnset:
                    return Strings.Period_ComparisonRelation_OnsetToOnset;
                case Period.ComparisonRelation.AnyToOnset:
                    return Strings.Period_ComparisonRelation_AnyToOnset;
                case Period.ComparisonRelation.EndToOnset:
                    return Strings.Period_ComparisonRelation_EndToOnset;
                default:
                    throw new ArgumentOutOfRangeException(nameof(relation));
            }
        }

        /// <summary>
        /// Always uses AnyToOnset. Both indices only move forward, so the first pass checks each
        /// trigger once across all targets. A target that finds no match among triggers starting at
        /// or before it is then tested against the first trigger starting after its end. The result
        /// is empty when there are no triggers, and it keeps target start order.
        /// </summary>
        public static List<Marker> FindAll2(this IMarkers makers, TimeSpan duration, Expression triggerExpression, Expression targetExpression)
        {
            // A period from DateTime.MinValue to MaxValue makes the search cover all markers
            // matching the expression.
            var triggers = makers.Find(new Period(DateTime.MinValue, DateTime.MaxValue),
                Period.Relation.IsRelatedTo, triggerExpression).ToMarkers().ToList();

            var targets = makers.Find(new Period(DateTime.MinValue, DateTime.MaxValue), Period.Relation.IsRelatedTo,
                targetExpression).ToMarkers().ToList();

            triggers = triggers.OrderBy(a => a.Period.From).ToList();
            targets = targets.OrderBy(a => a.Period.From).ToList();

            var trigIndex = 0;
            var targetIndex = 0;
            var result = new List<Marker>();

            if (triggers.Count > 0)
            {
                for (var idx = 0; idx < targets.Count; idx++)
                {
                    var target = targets[idx];
                    var found = false;
                    // The increment still runs after a match, so trigIndex moves past the matched
                    // trigger and the next target starts with the following one.
                    for (; !found && trigIndex < triggers.Count && triggers[trigIndex].Period.From <= target.Period.From; trigIndex++)
                    {
                        if (Period.AreWithinDuration(triggers[trigIndex].Period, target.Period,
                            Period.ComparisonRelation.AnyToOnset, duration))
                        {
                            found = true;
                            result.Add(target);
                        }
                    }

                    if (!found)
                    {
                        // Find if any triggers fall within our target and pair them
                        for (; targetIndex < triggers.Count && triggers[targetIndex].Period.From <= target.Period.To; targetIndex++)
                        {
                        }

                        // Here the target is passed as the first period, reversing the roles used
                        // in the first pass.
                        if (targetIndex < triggers.Count && Period.AreWithinDuration(target.Period,
                            triggers[targetIndex].Period, Period.ComparisonRelation.AnyToOnset, duration))
                        {
                            result.Add(target);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// IsRelatedTo makes FindMarkers apply only the duration test.
        /// </summary>
        public static List<Marker> FindAll(this IMarkers makers, TimeSpan duration, Expression triggerExpression,
            Expression targetExpression, Period.ComparisonRelation comparison)
        {
            
            return FindMarkers(makers, duration, triggerExpression, targetExpression, comparison, Period.Relation.IsRelatedTo);
        }

        public static List<Marker> FindAll(this IMarkers makers, TimeSpan duration, Expression triggerExpression,
            Expression targetExpression, Period.ComparisonRelation comparison, Period.Relation relation)
        {
            return FindMarkers(makers, duration, triggerExpression, targetExpression, comparison, relation);
        }

        /// <summary>
        /// Returns null when the argument is absent. Otherwise all its values feed one type-based
        /// filter, which is turned into a single expression.
        /// </summary>
        public static Expression GetExpression(this MethodArguments arguments, string id)
        {
            var expressionFilter = new TypeBasedFilter();

            var arg = arguments[arguments.OwnerUid, id];
            if (arg == null)
                return null;
            expressionFilter.By(arg.Values);

            return TypeBasedFilter.ToExpression(expressionFilter.AsFilterDefinition());
        }

        /// <summary>
        /// These readers take only the first value and do not check for a missing argument.
        /// TimeSpan.Parse and int.Parse throw FormatException on text they cannot parse.
        /// </summary>
        public static MarkerType GetMarkerType(this MethodArguments arguments, string id)
        {
            new TypeBasedFilter();
            return MarkerType.FromFilterDef(arguments[arguments.OwnerUid, id].Values[0]);
        }

        public static TimeSpan GetTimeSpan(this MethodArguments arguments, string id)
        {
            return TimeSpan.Parse(arguments[arguments.OwnerUid, id].Values[0]);
        }

        public static int GetInt(this MethodArguments arguments, string id)
        {

            return int.Parse(arguments[arguments.OwnerUid, id].Values[0]);
        }

        /// <summary>
        /// Each target is added at most once. trigIndex is left at a target only when the scan
        /// breaks there, and every target examined without a break is skipped by all later
        /// triggers. Example: triggers at 10 s and 20 s, targets at 12 s and 30 s. If the 12 s
        /// target passes, it is added and trigIndex becomes 1. If the 30 s target fails, the scan
        /// breaks with trigIndex at 1, and the 20 s trigger resumes at that target.
        /// </summary>
        private static List<Marker> FindMarkers(IMarkers makers, TimeSpan duration, Expression triggerExpression, Expression targetExpression, Period.ComparisonRelation comparison, Period.Relation relation)
        {
            var triggers = makers.Find(new Period(DateTime.MinValue, DateTime.MaxValue),
                    Period.Relation.IsRelatedTo, triggerExpression).ToMarkers().ToList();

            var targets = makers.Find(new Period(DateTime.MinValue, DateTime.MaxValue), Period.Relation.IsRelatedTo,
                targetExpression).ToMarkers().ToList();

            triggers = triggers.OrderBy(a => a.Period.From).ToList();
            targets = targets.OrderBy(a => a.Period.From).ToList();

            var trigIndex = 0;
            var result = new List<Marker>();

            if (triggers.Count > 0)
            {
                foreach (var trigger in triggers)
                {
                    for (int idx = trigIndex; idx < targets.Count; ++idx)
                    {
                        trigIndex = idx;
                        Marker target = targets[idx];

                        if (relation == Period.Relation.IsRelatedTo)
                        {
                            var within = IsWithin(trigger.Period, target.Period, duration, comparison);

                            // A target that starts after the trigger and fails the test ends this
                            // trigger's scan. Failing targets that start at or before the trigger
                            // are passed over.
                            if (target.Period.From > trigger.Period.From && !within)
                                break;

                            if (within)
                                result.Add(target);
                        }
                        else
                        {
                            var isRelated = trigger.Period.IsRelatedTo(target.Period, relation);

                            var within = IsWithin(trigger.Period, target.Period, duration, comparison);

                            // With any other relation, a target starting after the trigger must
                            // pass both the relation and the duration test, or the scan stops.
                            if (target.Period.From > trigger.Period.From && (!isRelated || !within))
                                break;

                            if (isRelated && within)
                                result.Add(target);
                        }

                        trigIndex = idx + 1;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The trigger period goes first and the target second.
        /// </summary>
        private static bool IsWithin(Period a, Period b, TimeSpan duration,
            Period.ComparisonRelation comparison)
        {
            var isWithin = Period.AreWithinDuration(a, b, comparison, duration);
            return isWithin;
        }
    }
}
