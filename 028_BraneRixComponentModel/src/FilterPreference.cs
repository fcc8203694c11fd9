/*
 * A named filter with low and high cut-off frequencies and a powerline flag, stored as a database
 * record through IDbSerializable. NaN and zero both mean no cut-off, and the constructor starts
 * both frequencies at NaN. Load merges global and local preferences, and Save writes back only the
 * non-global ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
	public class FilterPreference : IDbSerializable
	{
		public FilterPreference()
		{
			// default
			LowFrequency = double.NaN;
			HighFrequency = double.NaN;
		}

		public string Name { get; set; }
		public double LowFrequency { get; set; }
		public double HighFrequency { get; set; }
		public bool Powerline { get; set; }

		public bool IsGlobal { get; set; }

		/// <summary>
		/// The frequency text is appended in parentheses; with no cut-off set, " ()" is still
		/// appended, e.g. "Alpha ()".
		/// </summary>
		public string Label
		{
			get
			{
				var label = Name;

				bool bFreqFilter = false, tFreqFilter = false;

				bFreqFilter = !(double.IsNaN(LowFrequency) || (LowFrequency == 0));
				tFreqFilter = !(double.IsNaN(HighFrequency) || (HighFrequency == 0));

				string frequencies = string.Empty;
				if (tFreqFilter && bFreqFilter)
					frequencies = string.Format(Strings.RemoveFrequencyAboveAndBelow, LowFrequency, HighFrequency);
				else if (tFreqFilter)
					frequencies = string.Format(Strings.RemoveFrequencyAbove, HighFrequency);
				else if (bFreqFilter)
					frequencies = string.Format(Strings.RemoveFrequencyBelow, LowFrequency);

				label = label + " (" + frequencies + ")";

				return label;
			}
		}

		/// <summary>
		/// Each cut-off that is set must be positive and below 45% of the sampling rate; e.g. at
		/// 256 Hz the limit is 115.2 Hz, so a 120 Hz high cut-off fails, as does any negative
		/// value.
		/// </summary>
		public bool IsValidForSamplingRate(double samplingRate)
		{

			if ((double.IsNaN(LowFrequency) || (LowFrequency == 0)) &&
				(double.IsNaN(HighFrequency) || (HighFrequency == 0)))
				return true;
			else
			{
				bool bFreqFilter = LowFrequency > 0D && LowFrequency < 0.45 * samplingRate || double.IsNaN(LowFrequency) || (LowFrequency == 0);
				bool tFreqFilter = HighFrequency > 0D && HighFrequency < 0.45 * samplingRate || double.IsNaN(HighFrequency) || (HighFrequency == 0);

				if ((bFreqFilter) && (tFreqFilter))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Uses exact double comparison. A zero argument also matches an unset (NaN) cut-off, but a
		/// NaN argument never matches, since NaN equals nothing.
		/// </summary>
		public bool IsValidForFrequencies(double LFF, double HFF)
		{
			var lowMatch = LFF == LowFrequency || LFF == 0 && double.IsNaN(LowFrequency);
			var highMatch = HFF == HighFrequency || HFF == 0 && double.IsNaN(HighFrequency);

			if (lowMatch && highMatch)
				return true;
			else
				return false;
		}

		#region Load / Save

		/// <summary>
		/// Either store may be null. Globals come first and are flagged IsGlobal, and a local whose
		/// name matches any earlier entry, global or local, is dropped, so globals win name
		/// clashes.
		/// </summary>
		public static FilterPreference[] Load(IData localData, IData globalData)
		{
			var result = new List<FilterPreference>();

			if (globalData != null)
			{
				var global = globalData.All<FilterPreference>().ConvertTo<FilterPreference>();
				foreach (var item in global)
				{
					item.IsGlobal = true;
				}
				result.AddRange(global);
			}

			if (localData != null)
			{
				var local = localData.All<FilterPreference>().ConvertTo<FilterPreference>();
				foreach (var p in local)
				{
					var existingWithSameName = result.Find(p1 => p1.Name == p.Name);
					if (existingWithSameName == null)
						result.Add(p);
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// Replaces every stored local record with the non-global entries; a null store does
		/// nothing.
		/// </summary>
		public static void Save(IData localData, FilterPreference[] preferences)
		{
			if (localData == null)
				return;

			var locals = preferences.Where(p => p.IsGlobal == false).ToList();
			localData.DeleteAll<FilterPreference>();
			localData.Write(locals);
		}

		#endregion

		#region IDbSerializable Members

		/// <summary>
		/// These field names must match the keys used in WriteTo and ReadFrom.
		/// </summary>
		public DbSchema GetSchema()
		{
			var schema = new DbSchema("Preference", "Preferences");
			schema.AddField("Name", FieldType.Text, true);
			schema.AddField("HighFreq", FieldType.Double);
			schema.AddField("LowFreq", FieldType.Double);
			schema.AddField("Powerline", FieldType.Bool);
			return schema;
		}

		public void WriteTo(Record record)
		{
			record["Name"] = Name;
			record["HighFreq"] = HighFrequency;
			record["LowFreq"] = LowFrequency;
			record["Powerline"] = Powerline;
		}

		public void ReadFrom(Record record)
		{
			Name = (string) record["Name"];
			HighFrequency = (double) record["HighFreq"];
			LowFrequency = (double) record["LowFreq"];
			Powerline = (bool) record["Powerline"];
		}

		#endregion

	}
}
