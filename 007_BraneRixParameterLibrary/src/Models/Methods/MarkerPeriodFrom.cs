/*
 * Defines a marker method model with a DateTime result, built on the period From builder. When
 * both arguments exist, it filters markers by the m1 types and references the period named by p1's
 * first value. Clone creates a new instance around a clone of the arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class MarkerPeriodFrom : MethodModel
    {
        public MarkerPeriodFrom() :
            this(new MethodArguments("DAF15728-E536-4819-8302-5CCDF0688A6F"))
        {
        }

        public MarkerPeriodFrom(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new MarkerPeriodFrom(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.DateTime; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Marker; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodPeriodFromLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodPeriodFromExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodPeriodFromDefinitionFormat; }
        }

        /// <summary>
        /// Nothing is applied unless both m1 and p1 exist. PeriodStartTime uses the same From
        /// builder, but it sets no marker types and turns on boundary trimming instead. Only the
        /// first p1 value is read.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var markerArgument = Arguments[Uid, "m1"];
            var periodArgument = Arguments[Uid, "p1"];
            if (markerArgument == null || periodArgument == null)
                return;

            Method.Filter.Marker.Types.By(markerArgument.Values);
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.From();
        }

    }
}
