// Written from its callers (the parameter parsers): SignalMaximumValue over the engine like the other methods.
using Lorvitor.CommonStrings;

using ReferenceMethod = BraneRix.ParameterLibrary.Core.ReferenceMethod;
using MethodDefBuilder = BraneRix.ParameterLibrary.Core.MethodDefBuilder;
using EpochBased = BraneRix.ParameterLibrary.Core.EpochBased;

namespace Lorvitor.ParameterLibrary.Models.Methods
{
    /// <summary>
    /// Configures the maximum signal value for one group within one named period, trimmed at the
    /// period boundaries.
    /// </summary>
    public class SignalMaximumValue : MethodModel
    {
        public SignalMaximumValue() : this(new MethodArguments("BA6ECA59-071A-4EC3-81EC-6883C5AC9875")) { }

        public SignalMaximumValue(MethodArguments arguments)
            : base(arguments)
        {
        }

        public override MethodModel Clone()
        {
            return new SignalMaximumValue(this.Arguments.Clone());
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
            get { return Strings.ParameterMethodSignalMaximumValueLabel; }
        }

        public override string Example
        {
            get { return Strings.ParameterMethodSignalMaximumValueExample; }
        }

        protected override string BaseDescription
        {
            get { return Strings.ParameterMethodSignalMaximumValueDefinitionFormat; }
        }

        /// <summary>
        /// Only a group and a period are needed here. If either is missing, Method is left
        /// untouched.
        /// </summary>
        protected override void ApplyMethodArguments()
        {
            var groupArg = Arguments[Uid, "s1"];
            if (groupArg == null) return;

            var periodArg = Arguments[Uid, "p1"];
            if (periodArg == null) return;

            Method.Filter.Marker.TrimAtBoundaries = true;
            Method.Reference.Periods.Names.By(periodArg.Values[0]);
            Method.Filter.Signal.Location.GroupName = groupArg.Values[0];
        }

        protected override ReferenceMethod CreateBaseMethod()
        {
            return MethodDefBuilder.Signal.MaxValue();
        }
    }
}
