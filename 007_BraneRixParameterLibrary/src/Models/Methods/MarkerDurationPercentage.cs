/*
 * Defines a marker method model with a percentage result, built on the period duration-percentage
 * builder. Besides setting the marker types and the reference period, it switches the marker
 * filter to the Overlaps period relation and turns on TrimAtBoundaries. Those settings are made
 * only when both m1 and p1 are supplied. Clone creates a new instance around cloned arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class MarkerDurationPercentage : MethodModel
    {
        public MarkerDurationPercentage() :
            this(new MethodArguments("CD1F9737-7C1C-4C57-81D4-B76E1EF1611A"))
        {
        }

        public MarkerDurationPercentage(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerDurationPercentage(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Percentage; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Marker; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodEventDurationPercentageLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodEventDurationPercentageExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodEventDurationPercentageDefinitionFormat; }
        }

        /// <summary>
        /// The reference period is set first from p1's first value, then the filter is configured.
        /// The trim flag and the Overlaps relation sit after the null check, so a model missing
        /// either argument leaves both settings as the builder made them. MarkerTotalDuration
        /// applies the same pair of settings.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var periodArgument = Arguments[Uid, "p1"];
            if (markerArgument == null || periodArgument == null)
                return;

            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
            Method.Filter.Marker.Types.By(markerArgument.Values);
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Filter.Marker.PeriodRelation = MarkerBasedFilter.Relation.Overlaps;
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.DurationPercentage();
        }

    }
}
