/*
 * Defines a period method model with a DateTime result, built on the period From builder that
 * MarkerPeriodFrom also uses. It sets no marker types. When p1 is present, it turns on
 * marker-filter boundary trimming and names the reference period from p1's first value. The
 * parameterless constructor passes its argument set straight to the base class. Clone wraps cloned
 * arguments in a new instance.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class PeriodStartTime : MethodModel
    {
        public PeriodStartTime() :
            base(new MethodArguments("4EC3CB78-8664-4F12-8E43-DC2832F85D50"))
        {
        }

        public PeriodStartTime(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new PeriodStartTime(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.DateTime; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Period; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodPeriodStartTimeLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodPeriodStartTimeExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodPeriodStartTime; }
        }

        /// <summary>
        /// Trimming is enabled only when p1 exists, together with the reference period name. Any p1
        /// values after the first are ignored.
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
            return MethodDefBuilder.Period.From();
        }

    }
}
