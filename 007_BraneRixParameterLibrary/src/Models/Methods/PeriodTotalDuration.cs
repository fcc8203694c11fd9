/*
 * Defines a period method model that yields a duration, built on the period TotalDuration builder
 * that MarkerTotalDuration also uses. It sets no marker types or relation. When p1 is present, it
 * turns on boundary trimming and references the period named by p1's first value. Clone creates a
 * new instance around a clone of the arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class PeriodTotalDuration : MethodModel
    {
        public PeriodTotalDuration() :
            this(new MethodArguments("EEF8D5F6-A56A-4BDC-9FA2-C749FFB73292"))
        {
        }

        public PeriodTotalDuration(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new PeriodTotalDuration(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Duration; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Period; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodTotalDurationLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodTotalDurationExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodTotalDurationDefinitionFormat; }
        }

        /// <summary>
        /// A missing p1 leaves the method exactly as built. Otherwise trimming is switched on
        /// before the reference period is named, and for p1 = {Night, Day} only Night is used.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var periodArgument = Arguments[Uid, "p1"];
            if (periodArgument == null)
                return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.TotalDuration();
        }

    }
}
