using System;

namespace Lorvitor.ParameterLibrary.Core
{
	/// <summary>
	/// Filter that defines value, period and markers location constraints
	/// that should be satisfied by input signal markers
	/// </summary>
	/// <inheritdoc cref="PeriodBasedFilter"/>
	public class SignalBasedFilter
	{
        /// <summary>
        /// Left unset by the constructor, so Epoch is null until assigned.
        /// </summary>
        private EpochBasedFilter epoch;

		internal SignalBasedFilter()
		{
			this.Period = new PeriodBasedFilter();
			this.MarkerTypes = new TypeBasedFilter();
            this.Location = new Lorvitor.ComponentModel.SignalLocation ();
			this.Values = new FilterContainer<ValuesFilter>();
		}

		internal static SignalBasedFilter ForGroupName(string groupName)
		{
			// The nested initializer sets GroupName on the Location the constructor created
			// instead of replacing it, so the private setter is enough.
			return new SignalBasedFilter()
			{
				Location =
				{
					GroupName = groupName
				}
			};
		}

		internal static SignalBasedFilter ForTypeName(string typeName)
		{
			return new SignalBasedFilter()
			{
				Location =
				{
					TypeName = typeName
				}
			};
		}

		/// <inheritdoc cref="PeriodBasedFilter"/>
		public PeriodBasedFilter Period { get; private set; }

		/// <summary>
        /// Filter that defines type(s) of marker
		/// </summary>
		public TypeBasedFilter MarkerTypes { get; private set; }

		/// <summary>
		/// The collection of value constraints that should be simultaneously satisfied by signal markers
		/// </summary>
		public FilterContainer<ValuesFilter> Values { get; private set; }

        /// <inheritdoc cref="EpochBasedFilter"/>
        public EpochBasedFilter Epoch { get => epoch; set => epoch = value; }

        /// <summary>
        /// Filter that defines source signal
        /// </summary>
        public Lorvitor.ComponentModel.SignalLocation Location { get; private set; }

        /// <summary>
		/// true if filter defines a source signal (type or group)
		/// </summary>
		public bool IsSet
        {
            get
            {
                // Only the source signal counts; period, types, values and epoch play no part.
                return Location.TypeName != null || Location.GroupName != null;
            }
        }

        internal string BuildDefinition()
        {
            // Doubled braces are literal, so period text P and location text L give "P (OR
            // {CHANNEL L})".
            string definition = String.Format("{0} (OR {{{1} {2}}})", ((Lorvitor.ComponentModel.IFilterDef)Period).AsFilterDefinition(), "CHANNEL", Location.AsFilterDefinition());
            string secondPart = AsFilterDefinition();
            // The "AND THAT HAS" clause is added only when the component part is non-empty; Period
            // is written in both parts.
            if (!string.IsNullOrEmpty(secondPart))
            {
                definition = string.Format("{0} AND THAT HAS {1}", definition, secondPart);
            }
            return definition;
        }

        public string AsFilterDefinition()
        {
            System.Collections.Generic.List<Lorvitor.ComponentModel.IFilterDef> components = new System.Collections.Generic.List<Lorvitor.ComponentModel.IFilterDef> { MarkerTypes };
            components.AddRange(Values);
            components.Add(Epoch);
            components.Add(Period);
            return FilterParameters.ToDefinition(components.ToArray());
        }
	}
}
