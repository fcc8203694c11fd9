/*
 * Defines a period method model with a DateTime result, built on the period To builder that
 * MarkerPeriodTo also uses. It sets no marker types. When p1 is present, it turns on marker-filter
 * boundary trimming and names the reference period from p1's first value. The parameterless
 * constructor hands its argument set directly to the base class. Clone wraps cloned arguments in a
 * new instance.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class PeriodStopTime : MethodModel
    {
        public PeriodStopTime() :
            base(new MethodArguments("0E398E9C-C4B7-4EF9-BEDD-D092A0550C23"))
        {
        }

        public PeriodStopTime(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new PeriodStopTime(Arguments.Clone());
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
            get { return Strings.ParameterMethodPeriodStopTimeLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodPeriodStopTimeExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodPeriodStopTime; }
        }

        /// <summary>
        /// Trimming and the reference period are set together, and only when p1 exists. Extra p1
        /// values beyond the first are ignored.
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
            return MethodDefBuilder.Period.To();
        }

    }
}
