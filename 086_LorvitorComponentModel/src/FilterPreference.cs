/*
 * Describes a named frequency filter whose low and high cut-offs use NaN (and, in most checks, 0)
 * to mean no cut-off. Equality, a display label and the range checks are all built on that rule.
 * Through IDbSerializable it maps the name, both frequencies and the powerline flag to a
 * configuration table; Id and IsGlobal are not part of that mapping.
 */
using System;
using Lorvitor.CommonStrings;


namespace Lorvitor.ComponentModel
{
   public class FilterPreference : IDbSerializable
   {
      private static class Schema
      {
         internal const string FilterPreferences = "FilterPreferences";
         internal const string FilterPreference = "FilterPreference";
         internal const string Name = "Name";
         internal const string Low = "Low";
         internal const string High = "High";
      }

      public FilterPreference()
      {
         // NaN marks an unset cut-off; Label and the validity checks treat it the same as 0.
         LowFrequency = double.NaN;
         HighFrequency = double.NaN;
      }

      public FilterPreference(int id, string name, double? lowFrequency, double? highFrequency, bool isPowerlineFilter)
      {
         Id = id;
         Name = name;
         // Null frequencies become NaN, so an absent bound is never stored as null.
         LowFrequency = lowFrequency ?? double.NaN;
         HighFrequency = highFrequency ?? double.NaN;
         Powerline = isPowerlineFilter;
      }

      public int Id { get; set; }
      public string Name { get; set; }
      public double LowFrequency { get; set; }
      public double HighFrequency { get; set; }
      public bool Powerline { get; set; }
      public bool IsGlobal { get; set; }

      public override bool Equals(object obj)
      {
         var filterPreference = obj as FilterPreference;

         if (filterPreference == null)
         {
            return false;
         }

         // Id and IsGlobal are ignored, and names match ignoring case. double.Equals treats NaN as
         // equal to NaN, so two filters with both bounds unset compare equal. GetHashCode hashes
         // the same four values so it stays consistent with this.
         return string.Equals(Name, filterPreference.Name, StringComparison.OrdinalIgnoreCase)
            && LowFrequency.Equals(filterPreference.LowFrequency)
            && HighFrequency.Equals(filterPreference.HighFrequency)
            && Powerline == filterPreference.Powerline;
      }

      public override int GetHashCode()
      {
         return StringComparer.OrdinalIgnoreCase.GetHashCode(Name ?? string.Empty) ^ LowFrequency.GetHashCode() ^ HighFrequency.GetHashCode() ^ Powerline.GetHashCode();
      }

      public string Label
      {
         get
         {
            var labelPrefix = Name;

            var hasLow = false;
            var hasHigh = false;
            // A bound counts only if it is neither NaN nor 0. For example, Low 0 with High 35
            // takes the RemoveFrequencyAbove branch, and with both bounds absent the result is
            // Name followed by " ()".
            hasLow = !double.IsNaN(LowFrequency) && LowFrequency != 0;
            hasHigh = !double.IsNaN(HighFrequency) && HighFrequency != 0;

            var filterString = string.Empty;

            if (hasHigh && hasLow)
            {
               filterString = string.Format(Strings.RemoveFrequencyAboveAndBelow, LowFrequency, HighFrequency);
            }
            else if (hasHigh)
            {
               filterString = string.Format(Strings.RemoveFrequencyAbove, HighFrequency);
            }
            else if (hasLow)
            {
               filterString = string.Format(Strings.RemoveFrequencyBelow, LowFrequency);
            }

            return labelPrefix + " (" + filterString + ")";
         }
      }

      public bool IsValidForSamplingRate(double samplingRate)
      {
         if (double.IsNaN(LowFrequency) || LowFrequency == 0)
         {
            if (double.IsNaN(HighFrequency) || HighFrequency == 0)
            {
               return true;
            }
         }

         // Each bound that is set must be positive and below 0.45 of the sampling rate. At 256 the
         // limit is 115.2, so High 120 fails and High 100 passes.
         var retVal1 = (LowFrequency > 0 && LowFrequency < 0.45 * samplingRate) || double.IsNaN(LowFrequency) || LowFrequency == 0;
         var retVal2 = (HighFrequency > 0 && HighFrequency < 0.45 * samplingRate) || double.IsNaN(HighFrequency) || HighFrequency == 0;

         return retVal1 && retVal2;
      }

      public bool IsValidForFrequencies(double LFF, double HFF)
      {
         // Only exact matches count, except that an argument of 0 also matches an unset (NaN)
         // bound. A NaN argument never matches, since NaN == NaN is false.
         bool retVal1 = (LFF == LowFrequency) || ((LFF == 0) && double.IsNaN(LowFrequency));
         bool retVal2 = (HFF == HighFrequency) || ((HFF == 0) && double.IsNaN(HighFrequency));

         return retVal1 && retVal2;
      }

      public DbSchema GetSchema()
      {
         var schema = new DbSchema("configuration", "filterpreferences");
         schema.AddField("name", FieldType.Text, true);
         schema.AddField("highfrequency", FieldType.Double);
         schema.AddField("lowfrequency", FieldType.Double);
         schema.AddField("powerline", FieldType.Bool);

         return schema;
      }

      public void WriteTo(Record record)
      {
         record["name"] = Name;
         record["highfrequency"] = HighFrequency;
         record["lowfrequency"] = LowFrequency;
         record["powerline"] = Powerline;
      }

      public void ReadFrom(Record record)
      {
         Name = (string)record["name"];
         HighFrequency = (double)record["highfrequency"];
         LowFrequency = (double)record["lowfrequency"];
         // The store returns the flag as a long, which is read back as nonzero. These unboxing
         // casts need exactly a string, a double and a long.
         Powerline = (long)record["powerline"] != 0;
      }
   }
}
