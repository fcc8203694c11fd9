/*
 * Builds a Periods collection from one root PapPeriod and forwards pressure, oxygen, name and
 * formatting queries to that root. Comparisons with another period delegate to the root's value
 * and oxygen checks, and Properties adds the total duration in minutes to the root's own
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using PapStrings = Lorvitor.CommonStrings.Strings;

namespace BraneRix.Statistics.PAP {
	using Periods = Lorvitor.ComponentModel.Periods;
	public class PapPeriods<T> : ParameterExport.IExportablePapPeriods where T : PapPeriod {
		protected readonly T Root;

		protected PapPeriods(T root) {
			Root = root;
			periods = new Periods(root.Period);
		}
		
		private readonly Periods periods;

		public Periods Periods => periods;
		public TimeSpan TotalDuration => periods.Duration;

		public bool HasTheSameValuesAs(T that) {
			return Root.HasTheSameValueAs(that);
		}

		public bool HasTheSameExtrasAs(T that) {
			return Root.HasTheSameExtrasAs(that);
		}

		public bool HasTheSameValuesAndExtrasAs(T that) {
			return HasTheSameValuesAs(that) && HasTheSameExtrasAs(that);
		}

		public bool HasPressure => Root.HasPressure;
		public Nullable<float> Oxygen => Root.Oxygen;
		public string ToFormattedValues(Func<double, string> format) => Root.ToFormattedValues(format);

		public string Name => Root.Name;

		public Dictionary<string, string> Properties {
			get {
				// Adds the duration entry to a copy rather than to the root's dictionary; Add
				// throws if the root's properties already hold a duration key.
				var props = new Dictionary<string, string>(Root.Properties);
				props.Add(PapStrings.Label_Duration, Periods.Duration.TotalMinutes.ToString(CultureInfo.CurrentCulture));
				return props;
			}
		}
	}
}
