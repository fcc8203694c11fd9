/*
 * Builds and reads the bracketed filter parameters of a definition string. ToDefinition joins the
 * definitions of non-null filters with ", " and drops empty ones. ParseFrom finds the first
 * "[...]" group, passes its content to the expression and value parsers, and removes that group
 * from the caller's string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorvitor.ComponentModel;
using ValuesFilter = BraneRix.ParameterLibrary.Core.ValuesFilter;

namespace Lorvitor.ParameterLibrary.Core
{
  class FilterParameters
  {
    public static string ToDefinition(params IFilterDef[] filters)
    {
      return ToDefinition(filters
        .Where((filter) => filter != null)
        .Select((filter) => filter.AsFilterDefinition()));
    }

    public static string ToDefinition(IEnumerable<string> definitions)
    {
      return string.Join(", ", 
        definitions.Where((definition) => !string.IsNullOrEmpty(definition)));
    }

    public static FilterParameters ParseFrom(ref string definition)
    {
      FilterParameters parameters = null;

      // The match is not anchored, so the first bracket group anywhere in the string is used.
      var parameterMatch = Regex.Match(definition, @"\[(?<content>[^\]]+)\]\.?");

      if (parameterMatch.Success)
      {
        string content = parameterMatch.Groups["content"].Value;
        // The expression is extracted first, through ref, so ValuesFilter only sees the content
        // left over.
        parameters = new FilterParameters
        {
          FilterExpression = TypeBasedFilter.ExtractExpression(ref content),
          Condition = ValuesFilter.Parse(ref content)
        };
        // Everything up to and including the group and its optional dot is removed; "x[a].Mean"
        // becomes "Mean".
        definition = definition.Substring(parameterMatch.Index + parameterMatch.Length);
      }
      
      // Returns null when there is no bracket, and the definition is then left unchanged.
      return parameters;
    }

    public Expression FilterExpression { get; private set; }

    public Func<double, bool> Condition { get; private set; }
  }
}
