namespace Lorvitor.ParameterLibrary.Core
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Text.RegularExpressions;
   using Lorvitor.ComponentModel;

   /// <summary>
   /// A filter on a given type for a <see cref="IStatistics"/> object.
   /// </summary>
   public class TypeBasedFilter : IFilterDef
   {
      private List<string[]> filterList;

      public TypeBasedFilter()
      {
         this.SetFilterList(new List<string[]>());
      }

      /// <summary>
      /// Gets the list of filter on the current type.
      /// </summary>
      /// <remarks>
      /// When two or more definitions are to be type filtered AND'd.
      /// When two or more definitions are to be statistics filtered OR'd.
      /// </remarks>
      public List<string[]> FilterList
      {
         get
         {
            return this.filterList;
         }
      }

      private void SetFilterList(List<string[]> list)
      {
         this.filterList = list;
      }

      /// <summary>
      /// Clear all type filters.
      /// </summary>
      public void Clear()
      {
         this.FilterList.Clear();
      }

      /// <summary>
      /// Limit to a type or a set of types.
      /// </summary>
      /// <param name="types">
      /// The set of types must accept each other to join the parenthesis filter.
      /// Only include one type to not join it with other filters. Other filters will be OR together.
      /// </param>
      /// <example>
      /// For these group "(MyCategoryA).Statistics(MyCategoryB).Statistics.By(Slow, Fast)"
      /// The category entry "Slow" and "Fast" will be OR together and applied on the common epoch.
      /// The results will be two categories "(MyCategoryA,MyCategoryB).Statistics.By(Slow).Custom.Method1.Statistics" and
      /// "(MyCategoryA,MyCategoryB).Statistics.By(Fast).Custom.Method1.Statistics"
      ///
      /// For these group "(MyCategoryA,MyCategoryB).Statistics.By(Slow).Custom.Method1"
      /// The categories "MyCategoryA" and "MyCategoryB" will be AND'd.
      /// The results will be one categories "(MyCategoryA,MyCategoryB).Statistics.By(Slow).Custom.Method1.Statistics".
      /// </example>
      public void By(IFilterDef[] types)
      {
         this.By(types.Select(type => type.AsFilterDefinition()).ToArray());
      }

      /// <summary>
      /// Limit to a type or a set of types.
      /// </summary>
      /// <param name="filterDefs">
      /// The set of types must accept each other to join the parenthesis filter.
      /// Only include one type to not join it with other filters. Other filters will be OR together.
      /// </param>
      /// <example>
      /// For these group "(MyCategoryA).Statistics(MyCategoryB).Statistics.By(Slow, Fast)"
      /// The category entry "Slow" and "Fast" will be OR together and applied on the common epoch.
      /// The results will be two categories "(MyCategoryA,MyCategoryB).Statistics.By(Slow).Custom.Method1.Statistics" and
      /// "(MyCategoryA,MyCategoryB).Statistics.By(Fast).Custom.Method1.Statistics"
      ///
      /// For these group "(MyCategoryA,MyCategoryB).Statistics.By(Slow).Custom.Method1"
      /// The categories "MyCategoryA" and "MyCategoryB" will be AND'd.
      /// The results will be one categories "(MyCategoryA,MyCategoryB).Statistics.By(Slow).Custom.Method1.Statistics".
      /// </example>
      public void By(string[] filterDefs)
      {
         // The array is kept as one set, so its entries are OR'd with each other and not merged
         // into other sets.
         this.FilterList.Add(filterDefs);
      }

      /// <summary>
      /// Limit outside types or a set of types.
      /// </summary>
      /// <param name="types">The types are to be OR'd on this definition.</param>
      public void OutsideOf(IFilterDef[] types)
      {
         this.OutsideOf(types.Select(type => type.AsFilterDefinition()).ToArray());
      }

      /// <summary>
      /// Limit outside types or a set of types.
      /// </summary>
      /// <param name="filterDefs">The types are to be OR'd on this definition.</param>
      public void OutsideOf(string[] filterDefs)
      {
         this.FilterList.Add(filterDefs.Select(Negate).ToArray());
      }

      private static string Negate(string filterDef)
      {
         return string.Format("!({0})", filterDef);
      }

      public static Expression ToExpression(string filterDef)
      {
         return TypeBasedFilter.ToExpression("Restrict", ref filterDef);
      }

      /// <summary>
      /// The type text goes into the regex pattern as it is, and the match is anchored at the
      /// start. On success only the matched prefix is removed from filterDef.
      /// </summary>
      public static Expression ToExpression(string type, ref string filterDef)
      {
         string pattern = string.Format("^{0}\\((?<MethodDefExpr>.*)\\)", type);
         Match match = Regex.Match(filterDef, pattern);
         if (match.Success)
         {
            filterDef = filterDef.Substring(match.Length);
            return match.Groups["MethodDefExpr"].Value.Split('|').Select(MethodDefBuilder.Compile).Aggregate((a, b) => a | b);
         }

         return null;
      }

      /// <summary>
      /// Applies leading Restrict(...) prefixes one after another until none is left. The loop ends
      /// because each hit shortens filterDef.
      /// </summary>
      internal static IStatistics ApplyExpressions(IStatistics stats, ref string filterDef)
      {
         IStatistics result = stats;
         while (true)
         {
            Expression expression = TypeBasedFilter.ToExpression("Restrict", ref filterDef);
            if (expression == null) break;
            result = result[expression];
         }

         return result;
      }

      /// <summary>
      /// Unlike ApplyExpressions, at most one leading restriction is applied.
      /// </summary>
      internal static IMarkerStatistics ApplyMarkerExpression(IMarkerStatistics stats, ref string filterDef)
      {
         IMarkerStatistics result = stats;
         Expression expression = TypeBasedFilter.ToExpression("Restrict", ref filterDef);
         if (expression != null) result = result[expression];
         return result;
      }

      /// <inheritdoc />
      public string AsFilterDefinition()
      {
         return TypeBasedFilter.AsFilterDefinition(this.FilterList);
      }

      /// <inheritdoc />
      public string[] AsFilterDefinitions()
      {
         return TypeBasedFilter.AsFilterDefinitions(this.FilterList);
      }

      public static string AsFilterDefinition(IEnumerable<string[]> filterSets)
      {
         return FilterParameters.ToDefinition(AsFilterDefinitions(filterSets));
      }

      public static string[] AsFilterDefinitions(IEnumerable<string[]> filterSets)
      {
         return filterSets.Select(ToRestriction).ToArray();
      }

      /// <summary>
      /// An empty set gives an empty string, never "Restrict()".
      /// </summary>
      private static string ToRestriction(IEnumerable<string> filterSet)
      {
         string joined = String.Join("|", filterSet);
         return !filterSet.Any() ? string.Empty : string.Format("{0}({1})",  "Restrict", joined);
      }

      /// <summary>
      /// Extract a restriction expression from the start of the filter definition.
      /// </summary>
      internal static Expression ExtractExpression(ref string filterDef)
      {
         return TypeBasedFilter.ExtractExpression(ref filterDef, "Restrict");
      }

      /// <summary>
      /// Removes the leading restriction together with one following "|" or "&amp;" separator, so
      /// the next restriction starts the remaining text.
      /// </summary>
      private static Expression ExtractExpression(ref string filterDef, string type)
      {
         Expression expression = null;
         string pattern = string.Format("^{0}\\((?<MethodDefExpr>.*)\\)[\\|&]?", type);
         Match match = Regex.Match(filterDef, pattern);
         if (match.Success)
         {
            filterDef = Regex.Replace(filterDef, pattern, string.Empty);
            string methodDefExpr = match.Value;
            expression = TypeBasedFilter.ToExpression(type, ref methodDefExpr);
         }

         return expression;
      }
   }
}
