/*
 * Keeps a list of conditions, each pairing a SignalLocation with a ValuesFilter, and writes them
 * out by joining each condition's own definition with Constants.FilterSeparator. ApplyDefinition
 * reads such text back: for every channel segment it indexes the markers by that segment's signal
 * and value predicate, one after another, and leaves the unread text in the ref argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using System.Text.RegularExpressions;

namespace Lorvitor.ParameterLibrary.Core
{
    /// <summary>
    /// Applies conditions to the signals
    /// </summary>
    public partial class SignalConditionsFilter : IFilterDef
    {
        private sealed partial class SignalCondition
        {
			SignalLocation signal;
			ValuesFilter valuesCondition;

            public SignalCondition(SignalLocation signal, ValuesFilter valuesCondition)
            {
                this.Signal = signal;
                this.ValuesCondition = valuesCondition;
            }
        }

        readonly List<SignalCondition> conditions;

        public SignalConditionsFilter()
        {
            this.conditions = new List<SignalCondition>();
        }

        public void Add(SignalLocation signal, ValuesFilter valuesCondition)
        {
            this.conditions.Add(new SignalCondition(signal, valuesCondition));
        }

        public string AsFilterDefinition()
        {
            return string.Join(Constants.FilterSeparator, conditions.Select(c => c.AsFilterDefinition()));
        }

        internal static IMarkerStatistics ApplyDefinition(IMarkerStatistics markers, ref string definition)
        {
            MatchCollection tokens = Regex.Matches(definition, Tokens.Channel);
            int consumed = 0;

            for (int i = 0; i < tokens.Count; i++)
            {
                Match match;
                // Token indexes point into the string as first passed, so consumed, the count of
                // characters already cut from the front, is subtracted; e.g. tokens at 0 and 20
                // and an 18-character first match put the next token at 2.
                if (i < tokens.Count - 1)
                    match = Regex.Match(definition.Substring(0, tokens[i + 1].Index - consumed), Patterns.SignalLocationAndMarkerValues);
                else
                    match = Regex.Match(definition, Patterns.SignalLocationAndMarkerValues);

                definition = definition.Substring(match.Length);
                consumed += match.Length;

                SignalCondition c = SignalCondition.Parse(match.Groups[Names.SignalLocation].Value);
                markers = markers[c.Signal, c.ValuesCondition.AsFunction()];
            }

			// Text left after the channel segments may name one more location; only when it parses
			// to one are the markers indexed by it as well.
			SignalLocation s = SignalLocation.FromFilterDefinition (definition);
			if (s != null)
				return markers [s];
            
			return markers;
        }
    }
}
