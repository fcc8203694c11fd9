/*
 * Evaluates text definitions of statistics against an IStatistics source that is fetched from a
 * getter on each call. Interpret first strips scope prefixes off the definition in a loop. Each
 * prefix can narrow the statistics: a reference view, named or numbered periods, type restrictions
 * or a marker arrangement. It then classifies what is left by regex and sends it to the marker,
 * periods or signal path. Where member text remains, those paths hand it to Evaluate, which walks
 * it token by token. Evaluate calls methods through Composer and reads properties by reflection,
 * and method arguments go back through Interpret, so definitions can nest.
 */
namespace Lorvitor.ParameterLibrary.Core
{
   using System;
   using System.Linq;
   using System.Text.RegularExpressions;
   using ComponentModel;
   using ComponentModel.Extensions;

   /// <summary>
   /// Interpret any statistical definition.
   /// </summary>
   /// <example>
   /// <para>
   ///   The following definition calculates the count of a too high speed fault in the next section:
   ///   <code>&lt;TooHighSpeed&gt;.Count</code>
   /// </para>
   /// <para>
   ///   The following definition calculates the total cost of too high speed fault, this year:
   ///   <code>&lt;TooHighSpeed&gt;.Cost.Total[ThisYear]</code>
   /// </para>
   /// <para>
   ///   The following definition calculates the average speed this week:
   ///   <code>cmp_speedAvg.Epoch.All[ThisWeek].Average</code>
   /// </para>
   /// </example>
   public partial class StatisticalInterpreter : IInterpreter
   {
      /// <summary>
      /// Called on every Interpret, so each evaluation starts from whatever statistics the getter
      /// supplies at that moment.
      /// </summary>
      private readonly Func<IStatistics> statsGetter;
      /// <summary>
      /// Read only when a periods scope is applied; it supplies the reference period that
      /// GetPeriods offsets or splits into days.
      /// </summary>
      private readonly Func<Period> periodGetter;

      public StatisticalInterpreter(IStatistics stats)
         : this(stats, Period.Any)
      {
      }

      public StatisticalInterpreter(Func<IStatistics> statsGetter, Func<Period> periodGetter)
      {
         this.statsGetter = statsGetter;
         this.periodGetter = periodGetter;
      }

      /// <summary>
      /// Check if the definition is a statistic expression handled by this interpreter.
      /// </summary>
      /// <param name="definition">The definition expression</param>
      /// <returns><code>true</code> if definition is accepted.</returns>
      public bool CanInterpret(object definition)
      {
         return this.CanInterpret(definition.ToString());
      }

      /// <summary>
      /// Check if the definition is a statistic expression handled by this interpreter.
      /// </summary>
      /// <param name="definition">The definition expression</param>
      /// <returns><code>true</code> if definition is accepted.</returns>
      public bool CanInterpret(string definition)
      {
         // Only the Filters pattern is tested here, so acceptance does not guarantee that
         // Interpret will find a known format.
         Match match = Regex.Match(definition, Patterns.Filters);
         return match.Success;
      }

      public object Interpret(object definition)
      {
         return this.Interpret(definition.ToString());
      }

      public object Interpret(string definition)
      {
         // Scopes rewrite the definition through ref before the format is chosen, so GetFormat
         // sees only the text left after every prefix is consumed.
         IStatistics stats = this.ApplyScopes(this.statsGetter(), ref definition);
         switch (this.GetFormat(definition))
         {
            case _DefinitionFormat.StatsByVariable:
               return this.InterpretMarkers(stats, definition);
            case _DefinitionFormat.MarkerBased:
               return this.InterpretPeriods(stats, definition);
            case _DefinitionFormat.SignalBased:
               return this.InterpretSignal(stats, definition);
            // An unrecognised remainder yields null rather than an exception.
            default:
               return null;
         }
      }

      private IStatistics ApplyScopes(IStatistics stats, ref string definition)
      {
         IStatistics scoped = stats;
         // The empty body is intended: TryApplyScope does all the work and the loop repeats while
         // any scope step reports that it consumed a prefix.
         do
         {
         } while (this.TryApplyScope(ref definition, ref scoped));

         return scoped;
      }

      private bool TryApplyScope(ref string definition, ref IStatistics stats)
      {
         Match restrictedMatch, markerMatch, periodsMatch;
         // The checks run in a fixed order and the first pattern that matches wins, so reordering
         // them changes which prefix is consumed.
         Match filtersMatch = Regex.Match(definition, Patterns.Filters);
         if (filtersMatch.Success)
         {
            // Drops as many leading characters as the match is long without changing the
            // statistics.
            definition = definition.Substring(filtersMatch.Length);
            return true;
         }

         Match referenceMatch = Regex.Match(definition, Patterns.FilterReference);
         if (referenceMatch.Success)
         {
            stats = stats.AsReference();
            definition = definition.Substring(referenceMatch.Length);
            return true;
         }

         periodsMatch = Regex.Match(definition, Patterns.Periods);
         if (periodsMatch.Success)
         {
            string periodsArg = periodsMatch.Groups["Periods"].Value;
            // Named periods from the comma list are applied first, then the numeric or current
            // period from GetPeriods narrows the result further.
            stats = this.ApplyNamedPeriods(periodsArg, stats);
            Periods periods = this.GetPeriods(periodsArg);
            if (periods != null)
               stats = stats[periods];
            definition = definition.Substring(periodsMatch.Length);
            return true;
         }

         restrictedMatch = Regex.Match(definition, Patterns.RestrictedTo);
         if (restrictedMatch.Success)
         {
            // When the group did not capture, the matched text is still removed but no restriction
            // is applied.
            if (restrictedMatch.Groups["RestrictedTo"].Success)
            {
               string restriction = restrictedMatch.Groups["RestrictedTo"].Value;
               // The restriction is a local copy, so any text ApplyExpressions leaves unparsed is
               // discarded together with the match.
               stats = TypeBasedFilter.ApplyExpressions(stats, ref restriction);
            }

            definition = definition.Substring(restrictedMatch.Length);
            return true;
         }

         markerMatch = Regex.Match(definition, Patterns.MarkerBased);
         // A marker prefix counts as a scope only when its captured text also matches
         // MarkerStatistics. The evaluated result is then cast to IStatistics, which throws
         // InvalidCastException if the chain ends on another non-null type.
         if (markerMatch.Success && Regex.Match(markerMatch.Groups["Marker"].Value, Patterns.MarkerStatistics).Success)
         {
            stats = (IStatistics) this.InterpretMarkers(stats, markerMatch.Groups["Marker"].Value);
            definition = definition.Substring(markerMatch.Length);
            return true;
         }

         return false;
      }

      private IStatistics ApplyNamedPeriods(string periodsArg, IStatistics stats)
      {
         string[] args = periodsArg.Split(new char[1] { ',' });
         foreach (string arg in args)
         {
            NamedPeriod namedPeriod = Lorvitor.ParameterLibrary.Periods.NamedPeriods.FromPeriodsArg(arg);
            if (namedPeriod != null) stats = stats[namedPeriod];
         }

         return stats;
      }

      private Periods GetPeriods(string periodsArg)
      {
         Periods periods;
         Match match = Regex.Match(periodsArg, Patterns.PeriodsWithMonthInfo);
         if (match.Success)
         {
            Group monthGroup;
            Group countGroup = match.Groups["Count"];
            // A missing Count group counts as 0.
            int count = countGroup.Success ? Convert.ToInt32(countGroup.Value) : 0;
            monthGroup = match.Groups["Month"];
            // The literal ExactMonth selects the day periods overlapping the current period, for
            // example Overlapping(current, 3) when Count is 3. Any other month text must be
            // numeric, or Convert.ToInt32 throws.
            if (monthGroup.Value == "ExactMonth")
            {
               periods = Days.Overlapping(this.periodGetter(), count).Periods;
            }
            else
            {
               int month = monthGroup.Success ? Convert.ToInt32(monthGroup.Value) : 0;
               periods = new Periods(this.periodGetter().Day(month, count));
            }
         }
         else periods = new Periods(this.periodGetter());

         return periods;
      }

      private object InterpretSignal(IStatistics stats, string definition)
      {
         Match match = Regex.Match(definition, Patterns.SignalBased);
         Lorvitor.ComponentModel.SignalLocation location = Lorvitor.ComponentModel.SignalLocation.FromFilterDefinition(match.Groups["Filter"].Value);
         // A filter that names no location, or a location with no statistics, ends evaluation with
         // null.
         if (location == null) return null;
         ISignalStatistics signal = stats.Signal(location);
         if (signal == null) return null;
         // Cuts off everything up to the end of the signal match, so ParseFrom sees only the
         // trailing filter text and removes what it consumes.
         definition = definition.Substring(match.Index + match.Length);
         FilterParameters filter = FilterParameters.ParseFrom(ref definition);
         if (filter != null)
         {
            if (filter.FilterExpression != null) signal = signal[filter.FilterExpression];
            if (filter.Condition != null) signal = signal[filter.Condition];
         }

         // The first specialised interpreter that recognises the remainder wins. Reflection-based
         // Evaluate runs only when SignalBased returns null.
         if (EpochBased.IsMatching(definition)) return EpochBased.FilterBy(definition, signal.Epochs);
         if (HistogramSignalBased.IsMatching(definition)) return HistogramSignalBased.FilterBy(definition, signal);
         object result = SignalBased.Interpret(definition, signal);
         if (result != null) return result;
         return this.Evaluate(signal, definition);
      }

      private object InterpretPeriods(IStatistics stats, string definition)
      {
         Match match = Regex.Match(definition, Patterns.PeriodsWithNoInstanceRestriction);
         // With no Marker group the Periods collection itself is the result. Otherwise the marker
         // text is evaluated as a member chain on it.
         return !match.Groups["Marker"].Success ? stats.Periods : this.Evaluate(stats.Periods, match.Groups["Marker"].Value);
      }

      private object InterpretMarkers(IStatistics stats, string definition)
      {
         Match match = Regex.Match(definition, Patterns.MarkerStatistics);
         IMarkerStatistics markers = MarkerBasedFilter.ApplyArrangement(stats.Markers, match.Groups["Marker"].Value);
         // Leading dots are trimmed so that the chain does not start with an empty token.
         string remainder = definition.Substring(match.Index + match.Length).TrimStart('.');
         return this.Evaluate(markers, remainder);
      }

      private object Evaluate(object target, string definition)
      {
         object current = target;
         // Stops as soon as the text is used up or a step yields null, so a null intermediate
         // value ends with null instead of throwing.
         while (!string.IsNullOrEmpty(definition) && current != null)
         {
            string token = this.NextToken(ref definition);
            if (IsMethodCall(token)) current = this.InvokeMethod(current, token);
            else
               current = GetPropertyValue(current, token);
         }

         return current;
      }

      /// <summary>
      /// Returns the next token and removes it from the definition. The lazy match runs to the
      /// first ")." in the text: "A(x).B(y).C" gives "A(x)" and leaves "B(y).C". "Total()" with no
      /// trailing dot is caught by the split branch. Anything else is returned whole and empties
      /// the definition.
      /// </summary>
      private string NextToken(ref string definition)
      {
         Match callMatch = Regex.Match(definition, "^[a-zA-Z0-9]+\\(.*?\\)\\.");
         if (callMatch.Success)
         {
            // Removes the trailing dot that the pattern required, keeping only the call text.
            string call = callMatch.Value.Substring(0, callMatch.Value.Length - 1);
            definition = definition.Substring(callMatch.Value.Length);
            return call;
         }

         string[] parts = Regex.Split(definition, "\\)\\.");
         if (ArrayUtil.HasItems(parts))
         {
            string first = parts.First();
            string trimmed = first.TrimEnd('.');
            if (trimmed.EndsWith("()"))
            {
               definition = definition.Substring(first.Length);
               return trimmed;
            }
         }

         string rest = definition;
         definition = string.Empty;
         return rest;
      }

      private object InvokeMethod(object target, string call)
      {
         LabeledItemList methodCall = this.ParseMethodCall(call);
         return Composer.Invoke(target, methodCall);
      }

      private LabeledItemList ParseMethodCall(string call)
      {
         LabeledItemList methodCall = new LabeledItemList(null);
         // The name is the text before the first parenthesis. Args is greedy and runs to the last
         // closing parenthesis, so "Total(ThisYear)" gives the label Total and the argument
         // ThisYear.
         Match match = Regex.Match(call, "(?<Name>.*?)(\\((?<Args>.*)\\))");
         methodCall.SetLabel(match.Groups["Name"].Value);
         if (match.Groups["Args"].Success)
         {
            // Every comma splits the arguments, including commas inside nested parentheses.
            string[] args = match.Groups["Args"].Value.Split(new char[1] { ',' });
            foreach (string arg in args)
            {
               // Each piece is tried first as a full nested definition, then as a Restrict(...)
               // expression, then through ExpressionFactory. Pieces that all three reject are left
               // out of the call.
               object value = this.TryInterpret(arg);
               if (value == null)
               {
                  value = TypeBasedFilter.ToExpression(arg);
                  if (value == null) value = ExpressionFactory.Create(arg);
               }

               if (value != null) methodCall.GetItems().Add(value);
            }
         }

         return methodCall;
      }

      private object TryInterpret(string arg)
      {
         string trimmed = arg.Trim();
         // A blank piece skips interpretation, but the untrimmed text is still offered to both
         // expression builders.
         return trimmed != string.Empty ? this.Interpret(trimmed) : null;
      }

      private static object GetPropertyValue(object target, string propertyName)
      {
         // Reads a public instance property through reflection. When no property has this name,
         // GetProperty returns null and the chained call throws.
         return target.GetType().GetProperty(propertyName).GetGetMethod().Invoke(target, null);
      }

      /// <summary>
      /// An opening parenthesis makes a token a method call. Only tokens with no parenthesis
      /// are read as properties.
      /// </summary>
      private static bool IsMethodCall(string token)
      {
         return Regex.IsMatch(token, "\\(");
      }

      /// <summary>The evaluation paths a definition can take.</summary>
      private enum _DefinitionFormat
      {
         Unknown,
         StatsByVariable,
         MarkerBased,
         SignalBased
      }

      private _DefinitionFormat GetFormat(string definition)
      {
         // StatsByVariable is tested before the periods pattern, so a definition that matches both
         // takes the marker path.
         if (Regex.IsMatch(definition, Patterns.MarkerStatistics)) return _DefinitionFormat.StatsByVariable;
         if (Regex.IsMatch(definition, Patterns.PeriodsWithNoInstanceRestriction)) return _DefinitionFormat.MarkerBased;
         return Regex.IsMatch(definition, Patterns.SignalBased) ? _DefinitionFormat.SignalBased : _DefinitionFormat.Unknown;
      }
   }
}
