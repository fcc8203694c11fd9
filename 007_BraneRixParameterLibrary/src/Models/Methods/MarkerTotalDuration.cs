/*
 * Defines a marker method model that yields a duration, built on the period TotalDuration builder.
 * Like MarkerDurationPercentage, it sets the marker filter to the Overlaps relation with
 * TrimAtBoundaries on, in addition to the m1 types. The reference period comes from p1's first
 * value. Clone creates a new instance around cloned arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class MarkerTotalDuration : MethodModel
    {
        public MarkerTotalDuration() :
            this(new MethodArguments("BBBAD59E-8376-4AB7-9E13-05C03783885F"))
        {
        }

        public MarkerTotalDuration(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerTotalDuration(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Duration; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Marker; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodTotalDurationOfEventsLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodTotalDurationOfEventsExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodTotalDurationOfEventsDefinitionFormat; }
        }

        /// <summary>
        /// Both arguments must exist before anything is set, including the trim flag and the
        /// Overlaps relation. Here the filter is configured before the reference period, the
        /// reverse of MarkerDurationPercentage. Only p1's first value is read, so p1 = {Night, Day}
        /// references Night.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var periodArgument = Arguments[Uid, "p1"];
            if (markerArgument == null || periodArgument == null)
                return;

            Method.Filter.Marker.Types.By(markerArgument.Values);
            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Filter.Marker.PeriodRelation = MarkerBasedFilter.Relation.Overlaps;
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.TotalDuration();
        }

    }
}
