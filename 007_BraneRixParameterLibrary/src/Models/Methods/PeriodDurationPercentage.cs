/*
 * Defines a period method model with a percentage result, built on the period duration-percentage
 * builder. It reads only the p1 argument and sets the reference period name from that argument's
 * first value. Unlike MarkerDurationPercentage, which uses the same builder, it sets no marker
 * types, relation or trimming. Clone creates a new instance around a clone of the arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class PeriodDurationPercentage : MethodModel
    {
        public PeriodDurationPercentage() :
            this(new MethodArguments("274B81D3-D636-4D70-8E35-36E24ABB2937"))
        {
        }

        public PeriodDurationPercentage(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new PeriodDurationPercentage(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.Percentage; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Period; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodDurationPercentageLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodDurationPercentageExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodDurationPercentageDefinitionFormat; }
        }

        /// <summary>
        /// With p1 absent, the method is left as built. Otherwise only the first value is used as
        /// the reference period name; for example, p1 = {Sleep, Wake} references Sleep.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var periodArgument = Arguments[Uid, "p1"];
            if (periodArgument == null)    
                return;

            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Period.DurationPercentage();
        }

    }
}
