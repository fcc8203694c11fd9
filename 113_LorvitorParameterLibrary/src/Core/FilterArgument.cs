/*
 * Encodes typed filter arguments as "keyword:value" strings and decodes them back. Link relations,
 * seconds and doubles each use their own keyword from StatsSchema.Keywords. Numbers are written
 * and read with the invariant culture, so a round trip does not depend on the current locale.
 * FromString returns a LinkRelation, a TimeSpan or a double, and returns null for an unknown
 * keyword or a badly shaped string.
 */
using System;
using System.Globalization;
using static Lorvitor.ComponentModel.Period;

namespace Lorvitor.ParameterLibrary.Core
{
  using StatsSchemaKeywords = StatsSchema.Keywords;

  static class FilterArgument
  {
    private static string Combine(string keyword, string value)
    {
      return string.Format("{0}:{1}", keyword, value);
    }

    private static string[] Split(string definition)
    {
      return definition.Split(':');
    }

    public static string StringFrom(LinkRelation relation)
    {
      return Combine(StatsSchemaKeywords.LinkRelation, relation.ToString());
    }

    public static string StringFromSeconds(double seconds)
    {
      return Combine(StatsSchemaKeywords.Seconds, Convert.ToString(seconds, CultureInfo.InvariantCulture));
    }

    public static string StringFromValue(object value)
    {
      // Only a boxed double is encoded; an int, a float or any other type yields an empty string.
      if (value is double)
      {
        return Combine(StatsSchemaKeywords.Floating, ((double)value).ToString(CultureInfo.InvariantCulture));
      }

      return string.Empty;
    }

    public static object FromString(string definition)
    {
      var components = Split(definition);

      // The split is on every colon, so a value that itself holds a colon gives more than two
      // parts and returns null; "Seconds:5" becomes TimeSpan of 5 seconds.
      if (components.Length != 2)
      {
        return null;
      }

      var keyword = components[0].Trim();
      var value = components[1].Trim();

      switch (keyword)
      {
        case StatsSchemaKeywords.LinkRelation:
          // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is not
          // a LinkRelation member.
          return (LinkRelation)Enum.Parse(typeof(LinkRelation), value);

        case StatsSchemaKeywords.Seconds:
          return TimeSpan.FromSeconds(double.Parse(value, CultureInfo.InvariantCulture));

        case StatsSchemaKeywords.Floating:
          return double.Parse(value, CultureInfo.InvariantCulture);
      }

      return null;
    }
  }
}
