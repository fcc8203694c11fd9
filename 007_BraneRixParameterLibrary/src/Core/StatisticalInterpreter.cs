/*
 * Evaluates text definitions such as "stats.(day2+6).Periods.Count" against statistics. Interpret
 * first strips leading filter segments in a loop, and each one narrows the IStatistics taken from
 * the getter. It then classifies what is left as a marker, time or signal query. Each query ends
 * in a dotted chain of property reads and method calls that is resolved by reflection, and method
 * arguments are passed back through Interpret, so definitions can nest.
 * StatisticalInterpreterInput bundles statistics, recording and active period, and by default
 * takes the period from the recording's start and stop.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.ParameterLibrary.Core
{
    public class StatisticalInterpreter : IInterpreter
    {
        /// <summary>
        /// These getters are read on every Interpret call rather than captured once, so the
        /// interpreter follows whatever statistics and period they currently supply.
        /// </summary>
        private readonly Func<IStatistics> _getStats;
        private readonly Func<Period> _getPeriod;

        public StatisticalInterpreter(IStatistics stats) : this(() => stats, () => Period.Any)
        {
        }

        public StatisticalInterpreter(Func<IStatistics> statsGetter, Func<Period> periodGetter)
        {
            _getStats = statsGetter;
            _getPeriod = periodGetter;
        }

        public bool CanInterpret(object definition)
        {
            return CanInterpret(definition.ToString());
        }

        public bool CanInterpret(string definition)
        {
            // Only the leading stats keyword is checked, so a definition without that prefix is
            // rejected even though Interpret can evaluate it.
            return Regex.IsMatch(definition, StatsSchema.Patterns.Stats);
        }

        public object Interpret(object definition)
        {
            return Interpret(definition.ToString());
        }

        public object Interpret(string definition)
        {
            // Strips the filter prefixes from definition in place; for example,
            // "stats.AsReference().Periods" leaves "Periods" together with the reference
            // statistics.
            var baseStats = ParseAndFilter(_getStats(), ref definition);

            var type = Classify(definition);
            switch (type)
            {
                case DefinitionType.Marker:
                    return InterpretMarkerStatistics(baseStats, definition);
                case DefinitionType.Time:
                    return InterpretTimeStatistics(baseStats, definition);
                case DefinitionType.Signal:
                    return InterpretSignalStatistics(baseStats, definition);
            }

            // An unclassified definition, such as a plain "5", yields null, and
            // ExtractMethodAndParameters relies on that to try the other argument forms.
            return null;
        }

        private enum DefinitionType
        {
            Unknown,
            Marker,
            Signal,
            Time
        }

        private IStatistics ParseAndFilter(IStatistics baseStats, ref string definition)
        {
            var stats = baseStats;

            // All the work happens in the loop condition: each call consumes one recognised
            // prefix, and the loop ends when nothing matches at the start.
            do
            {
            } while (ParseAndFilter(ref definition, ref stats));

            return stats;
        }

        /// <summary>
        /// Tries the prefix kinds in a fixed order: stats keyword, AsReference(), period list,
        /// bracketed type filter, and finally a marker query that ends in AsReference(). Each
        /// branch cuts the matched length off the front of definition.
        /// </summary>
        private bool ParseAndFilter(ref string definition, ref IStatistics filtered)
        {
            var matchStats = Regex.Match(definition, StatsSchema.Patterns.Stats);
            if (matchStats.Success)
            {
                definition = definition.Substring(matchStats.Length);
                return true;
            }

            var matchReference = Regex.Match(definition, StatsSchema.Patterns.AsReference);
            if (matchReference.Success)
            {
                filtered = filtered.AsReference();
                definition = definition.Substring(matchReference.Length);
                return true;
            }

            var matchPeriodFilter = Regex.Match(definition, StatsSchema.Patterns.ByPeriodFilter);
            if (matchPeriodFilter.Success)
            {
                var byPeriod = matchPeriodFilter.Groups["byPeriod"].Value;

                // Named periods are applied first and the day or active-period restriction second,
                // so both narrowings stack.
                filtered = NamedPeriodsStatsFrom(byPeriod, filtered);

                var periods = PeriodsFrom(byPeriod);
                if (periods != null)
                {
                    filtered = filtered[periods];
                }
                definition = definition.Substring(matchPeriodFilter.Length);
                return true;
            }

            var matchTypeFilter = Regex.Match(definition, StatsSchema.Patterns.ByTypeFilter);
            if (matchTypeFilter.Success)
            {
                if (matchTypeFilter.Groups["byType"].Success)
                {
                    var byType = matchTypeFilter.Groups["byType"].Value;
                    filtered = TypeBasedFilter.ApplyDefinition(filtered, ref byType);
                }

                definition = definition.Substring(matchTypeFilter.Length);
                return true;
            }

            // A marker query such as "Markers.Count().AsReference()" used as a prefix is evaluated
            // against the current statistics, and its result, cast to IStatistics, replaces them.
            // If the captured text is not a marker query, nothing is consumed and the loop stops.
            var propertiesContainReferenceMatch = Regex.Match(definition, StatsSchema.Patterns.ContainingAsReference);
            if (propertiesContainReferenceMatch.Success)
            {
                var filter = propertiesContainReferenceMatch.Groups["filter"].Value;

                var matchMarkers = Regex.Match(filter, StatsSchema.Patterns.Markers);
                if (matchMarkers.Success)
                {
                    filtered = (IStatistics)InterpretMarkerStatistics(filtered, propertiesContainReferenceMatch.Groups["filter"].Value);
                    definition = definition.Substring(propertiesContainReferenceMatch.Length);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each comma-separated term is offered to FromPeriodsArg, and any term for which it
        /// returns null is skipped.
        /// </summary>
        private IStatistics NamedPeriodsStatsFrom(string periodsPart, IStatistics stats)
        {
            var periodDefinitions = periodsPart.Split(',');
            foreach (var periodDefinition in periodDefinitions)
            {
                var namedPeriod = Periods.NamedPeriods.FromPeriodsArg(periodDefinition);
                if (namedPeriod != null)
                {
                    stats = stats[namedPeriod];
                }
            }

            return stats;
        }

        /// <summary>
        /// Resolves the day term of a period list against the active period. "day2+6" gives
        /// _getPeriod().Day(2, 6), and "days+6" gives the periods of Days.Overlapping(activePeriod,
        /// 6). Only the first day term is used, and a list without one yields the whole active
        /// period.
        /// </summary>
        private ComponentModel.Periods PeriodsFrom(string periodsPart)
        {
            ComponentModel.Periods periods;

            var matchDays = Regex.Match(periodsPart, StatsSchema.Patterns.Day);
            if (matchDays.Success)
            {
                var hourOffsetGroup = matchDays.Groups["hourOffset"];
                var hourOffset = hourOffsetGroup.Success ? Convert.ToInt32(hourOffsetGroup.Value) : 0;

                var dayOffsetGroup = matchDays.Groups["dayOffset"];
                var withoutOffset = dayOffsetGroup.Value == "s";

                if (withoutOffset)
                {
                    periods = Days.Overlapping(_getPeriod(), hourOffset).Periods;
                }
                else
                {
                    var dayOffset = dayOffsetGroup.Success ? Convert.ToInt32(dayOffsetGroup.Value) : 0;
                    periods = new ComponentModel.Periods(_getPeriod().Day(dayOffset, hourOffset));
                }
            }
            else
            {
                periods = new ComponentModel.Periods(_getPeriod());
            }

            return periods;
        }

        private object InterpretSignalStatistics(IStatistics stats, string definition)
        {
            // The location is parsed from the text inside Signal(...). If it cannot be resolved,
            // or the statistics hold no such signal, the whole query returns null.
            var matchSignal = Regex.Match(definition, StatsSchema.Patterns.Signal);
            var signalDefinition = matchSignal.Groups["args"].Value;
            var signalLocation = SignalLocation.FromFilterDefinition(signalDefinition);
            if (signalLocation == null)
            {
                return null;
            }

            var signalStats = stats.Signal(signalLocation);
            if (signalStats == null)
            {
                return null;
            }

            // Everything up to the end of Signal(...) is dropped, so the filter parameters and the
            // method chain are read from what follows it.
            definition = definition.Substring(matchSignal.Index + matchSignal.Length);

            // ParseFrom may consume leading filter text, and a filter expression is applied before
            // a value condition.
            var filterParameters = FilterParameters.ParseFrom(ref definition);
            if (filterParameters != null)
            {
                if (filterParameters.FilterExpression != null)
                {
                    signalStats = signalStats[filterParameters.FilterExpression];
                }

                if (filterParameters.Condition != null)
                {
                    signalStats = signalStats[filterParameters.Condition];
                }
            }

            // Handlers are tried in order: epoch, then histogram, then signal methods. A null from
            // the signal methods means the chain was not handled, and plain reflection over the
            // signal statistics is the fallback.
            if (EpochBased.Matches(definition))
            {
                return EpochBased.InvokeMethod(definition, signalStats.Epochs);
            }

            if (HistogramSignalBased.Matches(definition))
            {
                return HistogramSignalBased.InvokeMethod(definition, signalStats);
            }

            var signalBased = SignalBased.InvokeMethod(definition, signalStats);
            if (signalBased != null)
            {
                return signalBased;
            }

            return TranslateAndInvoke(signalStats, definition);
        }

        private object InterpretTimeStatistics(IStatistics stats, string definition)
        {
            var matchTime = Regex.Match(definition, StatsSchema.Patterns.Time);
            // A bare "Periods" returns the period collection itself, while "Periods.Count" reads
            // Count from it by reflection.
            if (!matchTime.Groups["methodName"].Success)
            {
                return stats.Periods;
            }

            var method = matchTime.Groups["methodName"].Value;

            return TranslateAndInvoke(stats.Periods, method);
        }

        private object InterpretMarkerStatistics(IStatistics stats, string definition)
        {
            var matchMarkers = Regex.Match(definition, StatsSchema.Patterns.Markers);

            // When the definition has no bracketed filter, an empty string is passed as the filter
            // text.
            var markerStats = MarkerBasedFilter.ApplyFromDefinition(stats.Markers, FromLocation,
                matchMarkers.Groups["filter"].Value);
            
            var method = matchMarkers.Groups["methodName"].Value;

            return TranslateAndInvoke(markerStats, method);
        }

        private ISignal FromLocation(SignalLocation location)
        {
            if (string.IsNullOrEmpty(location.TypeName))
            {
                return null;
            }
            
            return null;
        }

        /// <summary>
        /// Walks a dotted chain one segment at a time, replacing the current object with each
        /// result; a null along the way stops the walk and is returned.
        /// </summary>
        private object TranslateAndInvoke(object owner, string method)
        {
            var @object = owner;

            while (!string.IsNullOrEmpty(method) && @object != null)
            {
                var methodPart = NextPart(ref method);

                if (IsMethod(methodPart))
                {
                    @object = InvokeMethod(@object, methodPart);
                    continue;
                }

                @object = InvokeProperty(@object, methodPart);
            }

            return @object;
        }

        /// <summary>
        /// Splits off the first segment of a chain. A plain name before a dot comes first
        /// ("Count.Value" gives "Count" and leaves "Value"). Otherwise a call up to the first ")."
        /// is taken ("Where(x).Count" gives "Where(x)" and leaves "Count"). Otherwise the whole
        /// remainder is returned, which empties method and ends the walk.
        /// </summary>
        private string NextPart(ref string method)
        {
            var afterReferenceMatch = Regex.Match(method, "^[^(\\(|\\.)]+\\.");
            if (afterReferenceMatch.Success)
            {
                var part = afterReferenceMatch.Value.Substring(0, afterReferenceMatch.Value.Length - 1);
                method = method.Substring(afterReferenceMatch.Value.Length);
                return part;
            }

            var split = Regex.Split(method, "(?<=\\)\\.)");
            if (split.Any())
            {
                var firstPart = split.First();
                var firstPartClean = firstPart.TrimEnd('.');

                if (firstPartClean.EndsWith(")"))
                {
                    method = method.Substring(firstPart.Length);
                    return firstPartClean;
                }
            }

            var last = method;
            method = string.Empty;
            return last;
        }

        private object InvokeMethod(object methodOwner, string definition)
        {
            var invocation = ExtractMethodAndParameters(definition);
            return Invoker.InvokeMethod(methodOwner, invocation);
        }

        /// <summary>
        /// Parses "Name(a,b)" into a name and argument objects. Arguments are split at every comma,
        /// regardless of nesting. Each argument is tried as a nested definition, then as a
        /// Types(...) expression, then as a FilterArgument, and it is dropped if all three yield
        /// null. Text not of the Name(...) form yields an empty name and no arguments.
        /// </summary>
        private MethodAndParameters ExtractMethodAndParameters(string definition)
        {
            var methodAndParameters = new MethodAndParameters(null);

            var matchMethod = Regex.Match(definition, @"^(?<method>[^\(]+)\((?<params>.*)\)$");
            methodAndParameters.Name = matchMethod.Groups["method"].Value;

            if (matchMethod.Groups["params"].Success)
            {
                var parameters = matchMethod.Groups["params"].Value;

                foreach (var parameter in parameters.Split(','))
                {
                    var @object = ToObjectArgument(parameter) 
                        ?? TypeBasedFilter.ToExpression(parameter) as object 
                        ?? FilterArgument.FromString(parameter);

                    if (@object != null)
                    {
                        methodAndParameters.Parameters.Add(@object);
                    }
                }
            }

            return methodAndParameters;
        }

        private object ToObjectArgument(string parameter)
        {
            // A nested definition starts again from the getter's statistics, not from the outer
            // filtered set, and an empty or blank argument yields null.
            var def = parameter.Trim();
            if (def != string.Empty)
            {
                return Interpret(def);
            }

            return null;
        }

        private static object InvokeProperty(object methodOwner, string property)
        {
            // GetProperty returns null for a name with no public property, and the chained
            // GetGetMethod call then throws.
            var getter = methodOwner.GetType().GetProperty(property).GetGetMethod();
            return getter.Invoke(methodOwner, null);
        }

        private static bool IsMethod(string definition)
        {
            return Regex.IsMatch(definition, ".+\\)$");
        }

        private DefinitionType Classify(string definition)
        {
            // The order matters: Markers is tested before Periods and Signal, and each of these
            // patterns is anchored at the start.
            if (Regex.IsMatch(definition, StatsSchema.Patterns.Markers))
            {
                return DefinitionType.Marker;
            }

            if (Regex.IsMatch(definition, StatsSchema.Patterns.Time))
            {
                return DefinitionType.Time;
            }

            if (Regex.IsMatch(definition, StatsSchema.Patterns.Signal))
            {
                return DefinitionType.Signal;
            }

            return DefinitionType.Unknown;
        }
    }

    public class StatisticalInterpreterInput
    {
        public IStatistics Stats { get; private set; }

        public IRecording Recording { get; private set; }

        public Period ActivePeriod { get; private set; }

        public StatisticalInterpreterInput(IStatistics stats, IRecording recording, Period activePeriod = null)
        {
            Stats = stats;
            Recording = recording;
            // Recording must be non-null when no period is given, because its start and stop times
            // form the default period.
            ActivePeriod = activePeriod ?? new Period(Recording.StartTime, Recording.StopTime);
        }
    }
}
