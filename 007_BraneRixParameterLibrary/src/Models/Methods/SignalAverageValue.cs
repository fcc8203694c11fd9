/*
 * Defines a signal method model with a floating-point result, built on the signal Average builder.
 * Its arguments name a signal group through s1 and a reference period through p1, each by its
 * first value. When both are present, marker-filter boundary trimming is also enabled. Clone
 * creates a new instance around a clone of the current arguments.
 */
using BraneRix.CommonStrings;
using BraneRix.ParameterLibrary.Core;

namespace BraneRix.ParameterLibrary.Models.Methods
{
    public class SignalAverageValue : MethodModel
    {
        public SignalAverageValue() : 
            this(new MethodArguments("F66B84B8-F431-4015-9114-29A2B122AC8F"))
        {
        }

        public SignalAverageValue(MethodArguments arguments) : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalAverageValue(Arguments.Clone());
        }

        public override MethodOutputType OutputType
        {
            get { return MethodOutputType.FloatingValue; }
        }

        public override MethodModelType Type
        {
            get { return MethodModelType.Signal; }
        }

        public override string Label
        {
            get { return Strings.ParameterMethodSignalAverageValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalAverageValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalAverageValueDefinitionFormat; }
        }

        /// <summary>
        /// s1 is checked first and p1 second; if either is absent, the method returns before any
        /// setting is made. Each argument contributes only its first value. For example, s1 = {G1,
        /// G2} and p1 = {Night} set the signal location group to G1 and the reference period to
        /// Night.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var signalArgument = Arguments[Uid, "s1"];
            if (signalArgument == null)
                return;

            var periodArgument = Arguments[Uid, "p1"];
            if (periodArgument == null)
                return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArgument.Values[0]);
            Method.Filter.Signal.Location.GroupName = signalArgument.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Signal.Average();
        }

    }
}
